/*
 * Drives one store entry by filling its title and icon from StoreInfo and showing either a
 * quantity or the remaining discount stock. On purchase it grants each resource of the product and
 * raises SoldAction with whether the resource is primary and where its particles should start.
 * Discounted entries load remaining stock from a StoreInfoDiscountCounter into itemCount and save
 * it back on disable. Other entries use itemCount as a purchase multiplier from 1 to 10.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoreItem : MonoBehaviour
{
	public Action<ResourceCount, bool, Vector3> SoldAction;

	public Text title;

	public Image image;

	public GameObject corner;

	public Text discount;

	public Text count;

	public Text oldPrice;

	public Text soldTextLbl;

	public GameObject stroke;

	[HideInInspector]
	public StoreInfo info;

	[SerializeField]
	private BuyButton buyButton;

	private RectTransform transformComp;

	private StoreInfoDiscountCounter _discountCounter;

	private float camHeight;

	private float camWidth;

	private float pixelInUnit;

	/// <summary>
	/// For discounted items this is the remaining stock. Otherwise it is the number of packs, which
	/// multiplies quantity in the count label.
	/// </summary>
	private int itemCount = 1;

	private void Awake()
	{
		transformComp = GetComponent<RectTransform>();
		Camera main = Camera.main;
		camWidth = main.orthographicSize * 2f * main.aspect;
		camHeight = main.orthographicSize * 2f;
		pixelInUnit = (float)Screen.height / camHeight;
	}

	private void Start()
	{
		title.text = ItemText.getShopItemName(info.id);
		image.sprite = SpriteLoader.instance.getSprite(SpriteType.shopIcon, info.iconId);
		buyButton.activationEventHandler += UpdateBuyButtonState;
		_discountCounter = new StoreInfoDiscountCounter(info);
		if (IsDiscounted())
		{
			itemCount = _discountCounter.GetCounter();
		}
		else
		{
			_discountCounter.ResetCounter();
		}
		UpdateUI();
	}

	private void UpdateUI()
	{
		ConfigureButton();
		UpdateLabels();
	}

	private void ConfigureButton()
	{
		buyButton.setProductId(info.productId);
	}

	private void UpdateLabels()
	{
		count.text = string.Empty + info.quantity * itemCount;
		if (IsDiscounted())
		{
			corner.SetActive(true);
			discount.text = string.Empty + info.discount + "%";
			oldPrice.text = info.teethPrice.ToString();
			// Discounted entries show remaining stock over stock quantity, for example 3/5,
			// replacing the total set above.
			count.text = itemCount.ToString() + "/" + info.stockQuantity;
			stroke.SetActive(true);
			UpdateBuyButton();
		}
		else
		{
			corner.SetActive(false);
			discount.text = string.Empty;
			oldPrice.text = string.Empty;
			stroke.SetActive(false);
		}
	}

	private void UpdateBuyButton()
	{
		if (itemCount < 1)
		{
			buyButton.enableButton(false);
			buyButton.enableIcons(false);
			buyButton.text = string.Empty;
			soldTextLbl.text = Strings.instance["StoreWindowSoldText"];
		}
	}

	private void UpdateBuyButtonState(BuyButton sender, bool isActivated)
	{
		// Enables the button only when the profile holds at least teethPrice teeth. For example,
		// 50 teeth against a price of 50 enables it.
		bool isActivated2 = info.teethPrice <= Profile.instance.teeth;
		buyButton.enableButton(isActivated2);
	}

	public void BuyPressed(SimpleProduct product)
	{
		// Each purchase of a discounted item uses one unit of stock. At zero, UpdateBuyButton
		// turns the button into the sold label.
		if (IsDiscounted())
		{
			itemCount--;
			UpdateLabels();
		}
		for (int i = 0; i < product.payload.resources.Length; i++)
		{
			ResourceCount resource = product.payload.resources[i];
			Vector3 neededParticlePosition = GetNeededParticlePosition();
			if (InfoTypes.IsPrimaryResource[resource.kind])
			{
				SoldAction(resource, true, neededParticlePosition);
			}
			else
			{
				SoldAction(resource, false, neededParticlePosition);
			}
			Profile.instance.AddResource(resource);
		}
	}

	public void OnIncButtonClick()
	{
		if (itemCount < 10)
		{
			itemCount++;
			UpdateLabels();
		}
	}

	public void OnDecButtonClick()
	{
		if (itemCount > 1)
		{
			itemCount--;
			UpdateLabels();
		}
	}

	private bool IsDiscounted()
	{
		return info.discount > 0;
	}

	private void OnDisable()
	{
		buyButton.activationEventHandler -= UpdateBuyButtonState;
		if (IsDiscounted())
		{
			// Saving on disable keeps the remaining stock for the next time this entry starts.
			_discountCounter.SaveCounter(itemCount);
		}
	}

	private Vector3 GetNeededParticlePosition()
	{
		Vector3 position = image.transform.position;
		return new Vector3(position.x, position.y, 0f);
	}
}
