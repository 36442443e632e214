/*
 * Describes one purchasable product by its Unity id, per-store ids and product type, with value
 * equality over all four fields. Two instances are equal only when their runtime types match and
 * every field matches. The hash mixes the same four fields, so equal instances hash alike.
 */
using UnityEngine.Purchasing;

namespace Purchases
{
  public class ProductID
  {
    public string unityID;
    public string playMarketID;
    public string appStoreID;
    public ProductType type;

    public override bool Equals(object obj)
    {
      if (obj == null || GetType() != obj.GetType())
      {
        return false;
      }

      ProductID other = (ProductID)obj;

      return (unityID == other.unityID) && (playMarketID == other.playMarketID) && (appStoreID == other.appStoreID) && (type == other.type);
    }

    public override int GetHashCode()
    {
      int hashCode = 13;

      hashCode = (hashCode * 7) + unityID.GetHashCode();
      hashCode = (hashCode * 7) + playMarketID.GetHashCode();
      hashCode = (hashCode * 7) + appStoreID.GetHashCode();
      hashCode = (hashCode * 7) + (int)type;

      return hashCode;
    }
  }
}
