/*
 * Server purchase validation: Init takes a MonoBehaviour owner, and pinging the server or
 * validating a receipt reports back as a string to resultHandler.
 */
using System;
using UnityEngine;

namespace Purchases
{
  public interface IPurchaseValidator
  {
    void Init(MonoBehaviour owner);
    void PingValidationServer(string userId, string callbackUrl, string salt, Action<string> resultHandler);
    void ValidatePurchaseOnServer(string userId, string callbackUrl, string salt, PurchaseReceipt receipt, Action<string> resultHandler);
  }
}
