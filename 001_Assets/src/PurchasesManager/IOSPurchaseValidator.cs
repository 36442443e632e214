/*
 * iOS validator that sends no network request. Each call logs an error and, when a handler is
 * given, calls it at once with null, which callers that test IsNullOrEmpty read as success.
 */
using System;
using UnityEngine;

namespace Purchases
{
  public class IOSPurchaseValidator : IPurchaseValidator
  {
    private MonoBehaviour _owner;

    public void Init(MonoBehaviour owner)
    {
      _owner = owner;
    }

    public void PingValidationServer(string userId, string callbackUrl, string salt, Action<string> resultHandler)
    {
      // A null handler makes the call do nothing, including skipping the log.
      if (resultHandler != null)
      {
        Debug.LogError("IOSPaymentEventsListener.PingValidationServer does not implemented");
        resultHandler(null);
      }
    }

    public void ValidatePurchaseOnServer(string userId, string callbackUrl, string salt, PurchaseReceipt receipt, Action<string> resultHandler)
    {
      if (resultHandler != null)
      {
        Debug.LogError("IOSPaymentEventsListener.ValidatePurchaseOnServer does not implemented");
        resultHandler(null);
      }
    }
  }
}
