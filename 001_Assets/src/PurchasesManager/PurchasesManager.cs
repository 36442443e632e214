/*
 * Unity IAP wrapper. init records the user and product list and, when the list changed, starts
 * UnityPurchasing initialization with this object as the store listener. Buy first pings the
 * validation server and only then starts the store purchase. When the store delivers the purchase,
 * ProcessPurchase parses the receipt and sends it to the validator, and the outcome is raised
 * through onPurchaseSucceeded or onPurchaseFailed. The stub validator is used when callbackUrl or
 * salt is empty, otherwise the Android one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace Purchases
{
  public class PurchasesManager : MonoBehaviour, IStoreListener
  {
    /// <summary>
    /// A path relative to the CMS URL; init prepends connection.cmsUrl to build _validatorUrl.
    /// Leaving it empty selects the stub validator.
    /// </summary>
    [SerializeField]
    private string callbackUrl;
    [SerializeField]
    private string salt;

    /// <summary>
    /// Rebuilt on every init call, even when the product list is unchanged.
    /// </summary>
    private string _validatorUrl;
    
    private IStoreController _storeController;
    private IExtensionProvider _storeExtensionProvider;
    
    private string _userId;
    private IPurchaseValidator _purchaseValidator;

    /// <summary>
    /// FormerlySerializedAs keeps listeners saved in scenes under the old field names.
    /// </summary>
    [FormerlySerializedAs("onPurchaseSucceeded")]
    [SerializeField]
    private PurchaseProcessingEvent _onPurchaseSucceeded = new PurchaseProcessingEvent();
    
    [FormerlySerializedAs("onPurchaseFailed")]
    [SerializeField]
    private PurchaseProcessingEvent _onPurchaseFailed = new PurchaseProcessingEvent();  
    
    public PurchaseProcessingEvent onPurchaseSucceeded
    {
      get 
      {
        return _onPurchaseSucceeded;
      }
      set 
      {
        _onPurchaseSucceeded = value;
      }
    }

    public PurchaseProcessingEvent onPurchaseFailed
    {
      get 
      {
        return _onPurchaseFailed;
      }
      set 
      {
        _onPurchaseFailed = value;
      }
    }

    private List<ProductID> _productsIDs = new List<ProductID>();
    
    /// <summary>
    /// True only after OnInitialized has stored both objects. init resets them to null when the
    /// product list changes, so this stays false until the store answers again.
    /// </summary>
    public bool IsInit
    {
      get { return _storeController != null && _storeExtensionProvider != null; }
    }
    
    public string getCallbackUrl()
    {
      return callbackUrl;
    }

    /// <summary>
    /// If the IDs are the same set in any order, or productsIDs is null, only the user id and
    /// validator URL are updated and no reinitialization happens.
    /// </summary>
    public void init(string userId, ProductID[] productsIDs)
    {
      _userId = userId;
      _validatorUrl = NetworkConfigurationAccessPoint.connection.cmsUrl + callbackUrl;
      
      if (isProductsDifferentFromCurrent(productsIDs))
      {
        _productsIDs.Clear();
        _productsIDs.AddRange(productsIDs);

        _storeController = null;
        _storeExtensionProvider = null;
        _purchaseValidator = null;

        Init();
      }
    }

    /// <summary>
    /// Each product is registered under its playMarketID, both as the product id and as its
    /// GooglePlay store id. Initialization is asynchronous and ends in OnInitialized or
    /// OnInitializeFailed.
    /// </summary>
    private void Init()
    {
      if (!IsInit)
      {
        _purchaseValidator = CreatePurchaseValidator();
        _purchaseValidator.Init(this);
        
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		    for (int i = 0; i < _productsIDs.Count; ++i)
		    {
          ProductID product = _productsIDs[i];
			    builder.AddProduct(product.playMarketID, product.type, new IDs {
				    { product.playMarketID, "GooglePlay" }
			    });
		    }
        
        UnityPurchasing.Initialize(this, builder);
      }
    }

    /// <summary>
    /// When initialized, WithID can still return null for an unknown id.
    /// </summary>
    public Product GetProduct(string productID)
    {
      if (IsInit) 
      {
        return _storeController.products.WithID(productID);
      }
      else 
      {
        Debug.LogErrorFormat("Purchasing product was not found for id {0}", productID);
        return null;
      }
    }

    /// <summary>
    /// The product lookup runs inside the ping callback, after the server answers. The purchase
    /// result arrives later in ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    public void Buy(string productID)
    {
      if (IsInit)
      {
        PingValidationServer((string error) =>
        {
          if (!string.IsNullOrEmpty(error))
          {
            TransactionFailed(productID, error);
          }
          else
          {
            Product product = _storeController.products.WithID(productID);
            if (product == null)
            {
              TransactionFailed(productID, "product not found");
            }
            else if (!product.availableToPurchase)
            {
              TransactionFailed(productID, "not available for purchase");
            }
            else
            {
              _storeController.InitiatePurchase(product);
            }
          }
        });
      } 
      else 
      {
        TransactionFailed(productID, "not initialized");
      }
    }

    private void PingValidationServer(Action<string> onDoneHandler)
    {
      _purchaseValidator.PingValidationServer(_userId, _validatorUrl, salt, onDoneHandler);
    }

    private void ValidatePurchase(PurchaseReceipt receipt, Action<string> onDoneHandler)
    {
      _purchaseValidator.ValidatePurchaseOnServer(_userId, _validatorUrl, salt, receipt, onDoneHandler);
    }

    private void ProductBought(string productId, string transactionID)
    {
      Debug.LogFormat("PRODUCT_BOUGHT: productId={0}, transactionID={1}", productId, transactionID);
      onPurchaseSucceeded.Invoke(productId, transactionID);
    }

    /// <summary>
    /// Every failure path in this class ends here, with the product id and a readable reason.
    /// </summary>
    public void TransactionFailed(string productId, string descr)
    {
      Debug.LogFormat("TRANSACTION_FAILED: productId={0}, descr={1}", productId, descr);
      onPurchaseFailed.Invoke(productId, descr); 
    }

    /// <summary>
    /// Returns true when the lengths differ or a new item has no Equals match among the current
    /// ones. Current [A,B] with new [B,A] gives false, and with new [A,C] gives true. Current [A,B]
    /// with new [A,A] also gives false, since both items are found.
    /// </summary>
    private bool isProductsDifferentFromCurrent(ProductID[] productsIDs)
    {
      if (productsIDs == null)
      {
        return false;
      }

      if (_productsIDs == null)
      {
        return true;
      }

      int currentCount = _productsIDs.Count;
      int newCount = productsIDs.Length;

      if (currentCount != newCount)
      {
        return true;
      }

      for (int i = 0; i < newCount; i++)
      {
        ProductID newPr = productsIDs[i];
        bool foundInCurrent = _productsIDs.Find (x => x.Equals (newPr)) != null;
        if (!foundInCurrent)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// The validator is picked from the serialized fields at initialization time.
    /// </summary>
    private IPurchaseValidator CreatePurchaseValidator()
    {
      if (string.IsNullOrEmpty(callbackUrl) || string.IsNullOrEmpty(salt))
      {
        return new StubPurchaseValidator();
      }

      return new AndroidPurchaseValidator();
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
      Debug.Log("Purchasing manager is inited");   
      _storeController = controller;
      _storeExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
      Debug.LogErrorFormat("PurchasesManager.OnInitializeFailed error={0}", error);
    }

    /// <summary>
    /// Returns Complete on every path, including a null receipt and a caught exception. The server
    /// validation result is reported afterwards through the events.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
      Product purchasedProduct = e.purchasedProduct;
      Debug.LogFormat("PurchasesManager.ProcessPurchase. ProductID={0}, Type={1}, AvailableToPurchase={2}", 
        purchasedProduct.definition.id, purchasedProduct.definition.type, purchasedProduct.availableToPurchase);
      try
      {
        // A null result and a thrown exception are both reported through TransactionFailed, with
        // different messages.
        PurchaseReceipt receipt = PurchaseReceipt.Parse(purchasedProduct.receipt);
        if (receipt != null)
        {
          ValidatePurchase(receipt, (string error) => 
          {
            if (!string.IsNullOrEmpty(error))
            {
              TransactionFailed(purchasedProduct.definition.id, error);
            }
            else
            {
              // On success, listeners receive the receipt's TransactionID as the second argument.
              ProductBought(purchasedProduct.definition.id, receipt.TransactionID);
            }
          });
        }
        else
        {
          TransactionFailed(purchasedProduct.definition.id, string.Format("Error while parsing receipt for product {0}", purchasedProduct.definition.id));
        }
        
        Debug.LogFormat("PurchasesManager.ProcessPurchase return {0} successfully for {1}", PurchaseProcessingResult.Pending, purchasedProduct.definition.id);
      }
      catch (Exception ex)
      {
        Debug.LogErrorFormat("PurchasesManager.ProcessPurchase exception was caught. Msg={0}, StackTrace={1}", ex.Message, ex.StackTrace);        
        TransactionFailed(purchasedProduct.definition.id, string.Format("Exception while parsing receipt for product {0}", purchasedProduct.definition.id));
      }
      
      Debug.LogFormat("PurchasesManager.ProcessPurchase return {0} successfully for {1}", PurchaseProcessingResult.Complete, purchasedProduct.definition.id);
      return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
      Debug.LogErrorFormat("PurchasesManager.OnPurchaseFailed product ID={0}, Reason={1}", i.definition.id, p);
      // Store-side failures such as user cancellation are forwarded with the reason's enum name as
      // the description.
      TransactionFailed(i.definition.id, p.ToString());
    }

    /// <summary>
    /// A concrete Serializable subclass, so Unity can serialize the event and show it in the
    /// inspector. Its two arguments are the product id and either the transaction id or the error
    /// text.
    /// </summary>
    [Serializable]
    public class PurchaseProcessingEvent : UnityEvent<string, string> {}
  }
}
