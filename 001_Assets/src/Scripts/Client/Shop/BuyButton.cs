/*
 * Drives a shop button that can offer one of several configured products, showing the first one
 * the player can currently afford. Configuration is checked in Start and whenever setProductId
 * replaces the first product, and the UI refreshes on every inventory change event. A press goes
 * through SimpleShop.buy, raising onBuySuccess on success or opening a window or hint for the
 * missing resource kind on failure. When nothing is affordable, cantBuyBehavior decides whether
 * the button hides, shows the last product disabled, or shows it enabled.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

[Serializable]
public class ProductDesc
{
	public string productId;
	public bool showResourceIcon;
	public string resourceFormat = "{0}";
	public int resourceMaxValue = int.MaxValue;
}

public class BuyButton : ResourceButton
{
	[Serializable]
	public class BuyButtonClickedEvent : UnityEvent<SimpleProduct>
	{
		
	}

	[FormerlySerializedAs("onBuySuccess")]
	[SerializeField]
	private BuyButtonClickedEvent _onBuySuccess = new BuyButtonClickedEvent();

	/// <summary>
	/// Called after each UI refresh with whether any configured product is affordable.
	/// </summary>
	public BuyButtonActivationEventHandler activationEventHandler;

	[SerializeField]
	private ProductDesc[] products;

	[SerializeField]
	private BuyButtonCantBuyBehavior cantBuyBehavior;

	public BuyButtonClickedEvent onBuySuccess
	{
		get { return _onBuySuccess; }
		set { _onBuySuccess = value; }
	}

	/// <summary>
	/// Null before the first refresh and after the hide behavior; the disable and enable behaviors
	/// set it again to the last product.
	/// </summary>
	private SimpleProduct _activeProduct = null;

	private bool _isProperlyConfigured = false;

	private string _resourceFormat = "{0}";
	private int _resourceMaxValue = int.MaxValue;

	protected override void Start()
	{
		base.Start();

		// init subscribes to events and computes the configuration flag, which updateUI needs
		// before it will do anything.
		init();

		updateUI();
	}

	public void setProductId(string productId)
	{
		if (products.Length > 0)
		{
			// Only the first entry is replaced, and later entries keep their ids.
			products[0].productId = productId;
			checkConfiguration();
			updateUI();
		}
	}

	private void init()
	{
		SimpleInventory.OnResourcesChange += OnResourcesChange;

		if (_button != null)
		{
			_button.onClick.AddListener(OnButtonPressed);
		}

		checkConfiguration();
	}

	private void checkConfiguration()
	{
		// Only the first product id is checked against ProductManager, and a button that fails
		// this check never refreshes its UI.
		_isProperlyConfigured = _button != null 
			&& products.Length > 0
			&& !string.IsNullOrEmpty(products [0].productId)
			&& ProductManager.instance.ContainsProduct (products [0].productId);
	}

	void OnDestroy()
	{
		// The inventory event is static, so without this the destroyed button would still be
		// called on every refresh.
		SimpleInventory.OnResourcesChange -= OnResourcesChange;

		if (_button != null)
		{
			_button.onClick.RemoveListener(OnButtonPressed);
		}
	}

	public void BuyButtonPress()
	{
		OnButtonPressed();
	}

	public bool canBuyActiveProduct()
	{
		// Both the button's enabled state and an active product are required before affordability
		// is asked of SimpleShop.canBuy.
		if (!_isEnabled || _activeProduct == null)
		{
			return false;
		}
		return SimpleShop.canBuy(_activeProduct);
	}

	private void OnButtonPressed()
	{
		if (_activeProduct != null)
		{
			SimpleProduct product = _activeProduct; // paying updates the button, which may drop its active product
			SimpleShop.buy(
				_activeProduct,
				() =>
				{
					_onBuySuccess.Invoke(product);
				},
				(string result) =>
				{
					// The failure branch picks a screen by the price's resource kind: Teeth opens
					// TeethWindow as a popup, ChainLinks shows a hint, and any other kind shows
					// the store hint for that resource.
					if (_activeProduct.price.kind == ResourceKind.Teeth)
					{
						App.instance.windowManager.PushWindow("TeethWindow", WindowLayer.PopUp);
					} else if (_activeProduct.price.kind == ResourceKind.ChainLinks)
					{
						Hint.instance.Show("ChainLinksHint");
					} else
					{
						Hint.instance.ShowStoreForResource(_activeProduct.price.kind);
					}
				}
			);
		} else 
		{
			Debug.LogError("_activeProduct is null but button is enabled");
		}
	}

	private void OnResourcesChange()
	{
		updateUI();
	}

	private void updateUI()
	{
		if (!_isProperlyConfigured)
		{
			return;
		}

		int activeProductIndex = detectActiveProduct();
		if (activeProductIndex >= 0)
		{
			updateForProduct(activeProductIndex);
		} else 
		{
			updateForCantBuy();
		}

		if (activationEventHandler != null)
		{
			activationEventHandler(this, activeProductIndex >= 0);
		}
	}

	private void updateForProduct(int productIndex)
	{
		gameObject.SetActive(true);
		enableButton(_isEnabled);

		ProductDesc product = products[productIndex];

		_activeProduct = ProductManager.instance.GetProduct(product.productId);
		_resourceFormat = product.resourceFormat;
		_resourceMaxValue = product.resourceMaxValue;

		enableIcons(product.showResourceIcon);
		if (product.showResourceIcon)
		{
			setResourceKind(_activeProduct.price.kind);
		}

		fillText();
	}

	private void fillText()
	{
		ResourceCount count = SimpleInventory.getCountOfResource (_activeProduct.price.kind);
		// Example: with format "{1}/{2}", 150 held and a maximum of 100, the formatted 100 is
		// followed by "/100".
		int containedCount = Mathf.Min(count.count, _resourceMaxValue);
		text = string.Format (_resourceFormat, 
			Utils.formatCountText(_activeProduct.price.count), 
			Utils.formatCountText(containedCount),
			_resourceMaxValue);
	}

	private void updateForCantBuy()
	{
		_activeProduct = null;

		switch (cantBuyBehavior)
		{
			case BuyButtonCantBuyBehavior.hide:
				gameObject.SetActive(false);
				break;
			
			case BuyButtonCantBuyBehavior.disable:
				// Falls back to the last configured product, then forces the button off after
				// updateForProduct enabled it.
				updateForProduct(products.Length - 1);
				enableButton(false);
				break;

			case BuyButtonCantBuyBehavior.enable:
				updateForProduct(products.Length - 1);
				break;
		}
	}

	private int detectActiveProduct()
	{
		// Earlier entries win: with products [A, B] and both affordable, A is shown.
		for (int i = 0; i < products.Length; ++i)
		{
			if (SimpleShop.canBuy(products[i].productId))
			{
				return i;
			}
		}
		return -1;
	}
}
