/*
 * Validator that approves every ping and purchase without a network call. After a random 0.1 to
 * 0.5 second wait on the owner's coroutines, it calls the handler with null. PurchasesManager uses
 * it when callbackUrl or salt is empty. Init must be called before any request.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Purchases
{
  public class StubPurchaseValidator : IPurchaseValidator
  {
    private MonoBehaviour _owner;

    public void Init(MonoBehaviour owner)
    {
      _owner = owner;
    }

    public void PingValidationServer(string userId, string callbackUrl, string salt, Action<string> resultHandler)
    {
      _owner.StartCoroutine(callHandlerWithDelay(resultHandler));
    }

    public void ValidatePurchaseOnServer(string userId, string callbackUrl, string salt, PurchaseReceipt receipt, Action<string> resultHandler)
    {
      _owner.StartCoroutine(callHandlerWithDelay(resultHandler));
    }

    private IEnumerator callHandlerWithDelay(Action<string> resultHandler)
    {
      // Waits so that results arrive asynchronously, never within the calling frame.
      yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
      
      if (resultHandler != null)
      {
        resultHandler(null);
      }
    }
  }
}
