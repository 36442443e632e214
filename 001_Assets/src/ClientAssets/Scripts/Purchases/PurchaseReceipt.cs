/*
 * Parses a purchase receipt string into its store, transaction id and payload, then parses the
 * payload's nested json and signature into a PurchasePayload. Parse is the only way to create one.
 * When the receipt carries no transaction id, one is derived from the parsed payload.
 */
using System;

using UnityEngine;

using LitJson;

namespace Purchases {
  public class PurchaseReceipt {
    public string Store { get; private set; }

    public string TransactionID { get; private set; }

    public string Payload { get; private set; }

    public PurchasePayload ParsedPayload { get; private set; }

    /// <summary>
    /// A JsonException is logged and the partly built result is returned. That result is null if
    /// the outer receipt did not parse; otherwise it is a receipt whose later fields may be unset.
    /// </summary>
    public static PurchaseReceipt Parse(string receipt) {
      PurchaseReceipt purchaseReceipt = null;

      try {
        purchaseReceipt = JsonMapper.ToObject<PurchaseReceipt>(receipt);

        JsonData jsonData = JsonMapper.ToObject(purchaseReceipt.Payload);
        string json = jsonData["json"].ToString();
        string signature = jsonData["signature"].ToString();

        purchaseReceipt.ParsedPayload = new PurchasePayload(json, signature);

        if(String.IsNullOrEmpty(purchaseReceipt.TransactionID)) {
          Debug.LogFormat("TransactionID is null. TransactionID={0}", purchaseReceipt.TransactionID);
          purchaseReceipt.FindTransactionID();
        } else {
          Debug.LogFormat("TransactionID is not null. TransactionID={0}", purchaseReceipt.TransactionID);
        }

      } catch(JsonException ex) {
        Debug.LogErrorFormat("Receipt parsing exception. Exception msg={0}, stacktrace={1}. Receipt={2}", ex.Message, ex.StackTrace, receipt);
      }

      return purchaseReceipt;
    }

    /// <summary>
    /// Uses the payload's orderId when it is present. Otherwise the id is the HashUtil.md5HexDigest
    /// result for purchaseToken followed by purchaseTime as decimal text; for example, token abc
    /// and time 1500 hash the string abc1500.
    /// </summary>
    private void FindTransactionID() {
      PayloadJSON payloadJSON = ParsedPayload.ParsedJson;
      string orderId = payloadJSON.orderId;
      string purchaseToken = payloadJSON.purchaseToken;
      string purchaseTime = payloadJSON.purchaseTime.ToString();

      if(String.IsNullOrEmpty(orderId)) {
        string hash = HashUtil.md5HexDigest(purchaseToken + purchaseTime);
        Debug.LogFormat(
            "OrderId is null. Use TransactionID as PurchaseToken+PurchaseTime MD5. PurchaseToken={0}, PurchaseTime={1}, MD5={2}",
            purchaseToken, purchaseTime, hash);
        TransactionID = hash;
      } else {
        Debug.LogFormat("OrderId is not null. Use TransactionID as OrderId. OrderId={0}", orderId);
        TransactionID = orderId;
      }
    }
  }
}
