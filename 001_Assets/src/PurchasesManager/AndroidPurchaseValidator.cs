/*
 * Checks purchases against a validation server using form POSTs: a ping before buying, and a buy
 * check that sends the store receipt and signature. Each request carries the protocol version,
 * user id, action and platform fields. The server answers with JSON holding either "ok" with a
 * hash, or "error" and "description". The "ok" hash must match an MD5 computed locally with the
 * shared salt. The handler gets an empty string on success, otherwise an error message. Init must
 * be called first, because requests run as coroutines on the owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Purchases
{  
  public class AndroidPurchaseValidator : IPurchaseValidator
  {
    /// <summary>
    /// Sent in the form and also mixed into both locally computed hashes, so the server must use
    /// the same value.
    /// </summary>
    private const string PAYMENT_MANAGER_PROTOCOL_VERSION = "0";
    private const string PING_ACTION = "ping";
    private const string BUY_ACTION = "buy";
    private const string PLATFORM_ID = "2";

    /// <summary>
    /// Set by Init; Ping and Validate start their coroutines on it.
    /// </summary>
    private MonoBehaviour _owner;

    public void Init(MonoBehaviour owner)
    {
      _owner = owner;
    }

    public void PingValidationServer(string userId, string callbackUrl, string salt, Action<string> resultHandler)
    {
      _owner.StartCoroutine(Ping(userId, callbackUrl, salt, resultHandler));
    }

    public void ValidatePurchaseOnServer(string userId, string callbackUrl, string salt, PurchaseReceipt receipt, Action<string> resultHandler)
    {
      _owner.StartCoroutine(Validate(userId, callbackUrl, salt, receipt, resultHandler));
    }

    private IEnumerator Ping(string userId, string callbackUrl, string salt, Action<string> resultHandler)
    {
      WWWForm form = new WWWForm();
      form.AddField("pv", PAYMENT_MANAGER_PROTOCOL_VERSION);
      form.AddField("id", userId);
      form.AddField("act", PING_ACTION);
      form.AddField("pl", PLATFORM_ID);
      
      WWW www = new WWW(callbackUrl, form);
      yield return www;

      if (string.IsNullOrEmpty(www.error))
      {
        Debug.Log("ping. server returned success: " + www.text);
        // Mapped to a string dictionary, so the server's JSON values are expected to be strings.
        Dictionary<string, string> res = JsonMapper.ToObject<Dictionary<string, string>>(www.text);
        
        if (res.ContainsKey("ok"))
        {
          string hash = res["ok"];
          if (IsPingHashValid(hash, userId, salt))
          {
            // An empty string signals success to the caller.
            resultHandler(string.Empty);
          }
          else
          {
            resultHandler("ping failed. error: hash validation failed");  
          }
        }
        else if (res.ContainsKey("error"))
        {
          resultHandler(string.Format("ping failed. server returned error: {0}, description: {1}", res["error"], res["description"]));
        }
        else
        {
          resultHandler("ping failed. error: undefined server response");
        }
      }
      else
      {
        resultHandler(string.Format("ping failed. communication error: {0}", www.error));
      }
    }

    private bool IsPingHashValid(string hash, string userId, string salt)
    {
      // The expected hash is MD5 of userId + salt + "0" + "ping". For userId "u1" and salt "s",
      // that is the MD5 of "u1s0ping".
      string localHash = HashUtil.md5HexDigest(userId + salt + PAYMENT_MANAGER_PROTOCOL_VERSION + PING_ACTION);
      return localHash == hash;
    }

    private IEnumerator Validate(string userId, string callbackUrl, string salt, PurchaseReceipt receipt, Action<string> resultHandler)
    {
      Debug.Log("----- TRY TO VALIDATE PURCHASE ON SERVER -----");
      Debug.LogFormat("Receipt={0}", receipt.ParsedPayload.Json);
      Debug.LogFormat("Signature={0}", receipt.ParsedPayload.Signature);
      Debug.LogFormat("UserId={0}, CallbackUrl={1}", userId, callbackUrl);
      Debug.LogFormat("PurchaseState={0}", receipt.ParsedPayload.ParsedJson.purchaseState);

      WWWForm form = new WWWForm();
      form.AddField("pv", PAYMENT_MANAGER_PROTOCOL_VERSION);
      form.AddField("id", userId);
      form.AddField("act", BUY_ACTION);
      form.AddField("receipt", receipt.ParsedPayload.Json);
      form.AddField("signature", receipt.ParsedPayload.Signature);
      // The device identifier is sent only with buy requests, not with pings.
      form.AddField("device", SystemInfo.deviceUniqueIdentifier);
      form.AddField("pl", PLATFORM_ID);

      WWW www = new WWW(callbackUrl, form);
      yield return www;

      if (string.IsNullOrEmpty(www.error))
      {
        string response = www.text;
        // Drops anything before the first '{'. For example, a response of "xx{\"ok\":\"h\"}" is
        // parsed as "{\"ok\":\"h\"}".
        int startIndex = response.IndexOf('{');
        if (startIndex != 0)
        {
          response = response.Substring(startIndex);
        }
        
        Debug.Log("validate. server returned success: " + response);
        Dictionary<string, string> res = JsonMapper.ToObject<Dictionary<string, string>>(response);
        
        if (res.ContainsKey("ok"))
        {
          string hash = res["ok"];
          if (IsVerificationHashValid(hash, userId, salt, receipt))
          {
            resultHandler(string.Empty);
          }
          else
          {
            resultHandler("verification failed. error: hash validation failed");  
          }
        }
        else if (res.ContainsKey("error"))
        {
          resultHandler(string.Format("verification failed. server returned error: {0}, description: {1}", res["error"], res["description"]));
        }
        else
        {
          resultHandler("verification failed. error: undefined server response");
        }
      }
      else
      {
        resultHandler(string.Format("verification failed. communication error: {0}", www.error));
      }
    }

    private bool IsVerificationHashValid(string hash, string userId, string salt, PurchaseReceipt receipt)
    {
      string productID = receipt.ParsedPayload.ParsedJson.productId;
      string transactionID = receipt.TransactionID;

      Debug.LogFormat("IsVerificationHashValid. productID={0}, transactionID={1}", productID, transactionID);
      
      // The concatenation order is productId, transactionId, "0", "buy", userId, salt. For product
      // "gem", transaction "T1", user "u1" and salt "s", the hashed string is "gemT10buyu1s".
      string localHash = HashUtil.md5HexDigest(productID + transactionID + PAYMENT_MANAGER_PROTOCOL_VERSION + BUY_ACTION + userId + salt);
      Debug.Log("localHash=" + localHash + ", hash=" + hash);
      
      return localHash == hash;
    }
  }
}
