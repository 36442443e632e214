/*
 * Registers every Info.money entry with the purchases manager as a consumable product, in the same
 * order. Each uses its money id's string as the Unity id and its per-store ids as given.
 */
using UnityEngine.Purchasing;

public static class PurchasesInitializer {
  public static void init(Purchases.PurchasesManager purchasesManager, string userId) {
    Purchases.ProductID[] productIds = new Purchases.ProductID[Info.money.Length];
    for(int i = 0; i < Info.money.Length; i++) {
      var money = Info.money[i];
      productIds[i] = new Purchases.ProductID { unityID = money.id.ToString(), appStoreID = money.applePurchaseId, playMarketID = money.googlePurchaseId, type = ProductType.Consumable };
    }

    purchasesManager.init(userId, productIds);
  }
}
