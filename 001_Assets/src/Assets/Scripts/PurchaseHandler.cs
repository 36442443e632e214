/*
 * Runs one in-app purchase and reports its outcome to a callback. processPurchase finds the
 * scene's PurchasesManager and starts a coroutine on App.instance. The coroutine shows a waiting
 * hint, subscribes to the manager's success and failure events, calls Buy and polls until one of
 * them fires. On success the purchase is reported to SocialManager. Either way, the hint shows the
 * result for two seconds before onCompleted receives the success flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

using Purchases;

public static class PurchaseHandler {
  public static void processPurchase(string moneyId, Action<bool> onCompleted) {
    PurchasesManager purchaseManager = UnityEngine.Object.FindObjectOfType<PurchasesManager>();
    if(purchaseManager != null) {
      App.instance.StartCoroutine(processPurchase(moneyId, purchaseManager, onCompleted));
    } else {
      Debug.LogError("PurchasesManager not found");
      // Without a manager, the callback runs at once with false and no hint is shown.
      onCompleted(false);
    }
  }

  private static IEnumerator processPurchase(string moneyId, PurchasesManager purchaseManager, Action<bool> onCompleted) {
    Hint.instance.Show("WaitingPurchaseHint");
    WaitingPurchaseHint waitingPurchaseWindow = UnityEngine.Object.FindObjectOfType<WaitingPurchaseHint>();
    string errorDesc = string.Empty;
    bool isSuccess = false,
       isError = false;
    string orderId = string.Empty;

    // The listeners ignore purchaseId, so any purchase result the manager raises while waiting
    // ends this wait.
    UnityAction<string, string> successListener = (string purchaseId, string transactionId) => {
      isSuccess = true;
      orderId = transactionId;
    };

    UnityAction<string, string> failListener = (string purchaseId, string errordesc) => {
      isError = true;
      errorDesc = errordesc;
    };

    purchaseManager.onPurchaseSucceeded.AddListener(successListener);
    purchaseManager.onPurchaseFailed.AddListener(failListener);
    purchaseManager.Buy(moneyId);

    // Checked every half second; the loop ends only once one of the listeners has fired.
    while(!(isError || isSuccess)) {
      yield return new WaitForSeconds(0.5f);
    }

    // Unsubscribing keeps later purchase results from writing to this coroutine's captured flags.
    purchaseManager.onPurchaseSucceeded.RemoveListener(successListener);
    purchaseManager.onPurchaseFailed.RemoveListener(failListener);

    if(isSuccess) {
      waitingPurchaseWindow.setText(Strings.instance["WaitingPurchaseHintSuccess"]);
      reportPurchase(moneyId, orderId, purchaseManager);
    } else {
      Debug.LogErrorFormat("PURCHASE FAILED: id={0}, description={1}", moneyId, errorDesc);
      waitingPurchaseWindow.setText(string.Format(Strings.instance["WaitingPurchaseHintError"], errorDesc));
    }

    yield return new WaitForSeconds(2);

    Hint.instance.Hide();

    onCompleted(isSuccess);
  }

  private static void reportPurchase(string moneyId, string orderId, PurchasesManager purchaseManager) {
    UnityEngine.Purchasing.Product product = purchaseManager.GetProduct(moneyId);
    if(product != null) {
      SocialManager.instance.reportPurchase(orderId, product.metadata.isoCurrencyCode, product.metadata.localizedPrice.ToString());
    } else {
      UnityEngine.Debug.LogError("reportPurchase error: no product found for id=" + moneyId); 
    }
  }
}
