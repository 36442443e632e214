/*
 * Social tab with two collection wheels, a main one and a support one, plus gifts and a paid spin.
 * Wheel state comes from Profile.instance.socialProfile.SocialCollections. Each refresh fills
 * every sector from the collection items and marks a wheel ready only when all its placed items
 * are owned. Both wheels then turn by their Diff with count labels hidden. A refresh runs once
 * both wheels report ready, and again on server wheel-turn or item-update events, which also show
 * the labels. Taps on wheel centres, gift openings and successful spin purchases are passed on to
 * the SocialApi.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class CollectionsTab : MonoBehaviour, ISocialTab
{
	[SerializeField]
	private WheelTab supportWheelTab;

	[SerializeField]
	private WheelTab mainWheelTab;

	[SerializeField]
	private GiftsScrollWindow giftsScrollWindow;

	[SerializeField]
	private BuyButton buyButton;

	[SerializeField]
	private Text spinTimeText;

	private SocialApi socialApi;
	
	private string productID;
	private ResourceCount productPrice;

	private float lastUpdateTime;

	void Awake()
	{
		mainWheelTab.isSupportWheel = false;
		supportWheelTab.isSupportWheel = true;
	}

	#region LifeCircle

	void Start()
	{
		ConfigureBuyProduct();
		ConfigureBuyButton();

		lastUpdateTime = Time.fixedTime;
	}

	void OnEnable()
	{
		// Server events are subscribed only if GetSocialApi has already supplied the API; calling
		// GetSocialApi by itself adds no handlers.
		if (socialApi != null) 
		{
			socialApi.SocialEventHandler.OnWheelTurned += OnWheelTurned;
			socialApi.SocialEventHandler.OnItemsUpdated += OnItemsUpdated;
		}

		supportWheelTab.WheelReady += OnWheelReady;
		supportWheelTab.RotationEnded += OnRotationEnded;
		supportWheelTab.CollectionReady += OnCollectionReady;

		mainWheelTab.WheelReady += OnWheelReady;
		mainWheelTab.RotationEnded += OnRotationEnded;
		mainWheelTab.CollectionReady += OnCollectionReady;

		giftsScrollWindow.GiftOpens += OnGiftOpens;

		buyButton.onBuySuccess.AddListener(OnBuySuccess);
	}

	void OnDisable()
	{
		if (socialApi != null) 
		{
			socialApi.SocialEventHandler.OnWheelTurned -= OnWheelTurned;
			socialApi.SocialEventHandler.OnItemsUpdated -= OnItemsUpdated;
		}

		supportWheelTab.WheelReady -= OnWheelReady;
		supportWheelTab.RotationEnded -= OnRotationEnded;
		supportWheelTab.CollectionReady -= OnCollectionReady;

		mainWheelTab.WheelReady -= OnWheelReady;
		mainWheelTab.RotationEnded -= OnRotationEnded;
		mainWheelTab.CollectionReady -= OnCollectionReady;

		giftsScrollWindow.GiftOpens -= OnGiftOpens;

		buyButton.onBuySuccess.RemoveListener(OnBuySuccess);
	}

	void Update()
	{
		// Limits the countdown text to about one refresh per second of fixed time.
		if (Time.fixedTime > lastUpdateTime + 1f)
		{
			UpdateTime();
			lastUpdateTime = Time.fixedTime;
		}

	}
	 #endregion













	public void GetSocialApi(SocialApi socApi)
	{
		socialApi = socApi;
	}

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	public void StartShowingNumbers()
	{
		UpdateWheels();
		ShowingNumbers();
	}

	public void StartHidingNumbers()
	{
		mainWheelTab.HideItemsCount();
		supportWheelTab.HideItemsCount();
	}




	void OnWheelReady()
	{
		// Each wheel reports on its own; sectors are filled and turned only after both are ready.
		if(supportWheelTab.IsReady && mainWheelTab.IsReady)
		{
			UpdateWheels();
		}

	}

	void UpdateWheels()
	{
		SetupWheels();
		TurnWheels();
	}


	void OnCollectionReady(bool isMain) 
	{
		socialApi.notifyAboutReadyCollections(isMain);
	}

	void OnRotationEnded()
	{
		// The shared static flag is cleared only when neither wheel is still rotating, yet both
		// wheels restart their idle animation every time a rotation ends.
		if (mainWheelTab.isRotating == false && supportWheelTab.isRotating == false)
		{
			WheelTab.IsWheelsRotations = false;
		}

		mainWheelTab.StartIdleAnimation();
		supportWheelTab.StartIdleAnimation();
	}


	void SetupWheels()
	{
		SocialCollections socialCollection = Profile.instance.socialProfile.SocialCollections;

		SetupWheel(socialCollection, supportWheelTab, false);
		SetupWheel(socialCollection, mainWheelTab, true);
	}

	/// <summary>
	/// Sector i shows the item whose Index is i + 1, with its owned count taken from colls.Items (0
	/// if absent). The wheel is ready only if every placed item has a nonzero count; empty sectors
	/// are ignored. Example: with three sectors and items at Index 1 and 2 owned 2 and 0 times,
	/// sector 3 is empty and the status is not ready.
	/// </summary>
	void SetupWheel(SocialCollections colls, WheelTab wheelTab, bool isMain)
	{
		bool isWheelReady = true;

		for (int i = 0; i < wheelTab.Sectors.Count; i++) 
		{
			WheelSector wSector = wheelTab.Sectors[i];

			List<CollectionItem> items = new List<CollectionItem>();

			if (isMain) 
			{
				items = colls.Main.Items;
			}
			else
			{
				items = colls.Support.Items;
			}

			int index = i+1;
			CollectionItem item = GetNeededItem(index, items);
			if (item != null) 
			{
				int count = 0;
				if (colls.Items.ContainsKey(item.ID)) 
				{
					count = colls.Items[item.ID];
				}
				wSector.SetupWheelSector(item.ID, count);

				if (count == 0) isWheelReady = false;
			}
			else 
			{
				wSector.SetupWheelSector(0, 0);  // пустой сектор
			}
		}

		wheelTab.SetupStatus(isWheelReady);

	}

	void TurnWheels()
	{
		// Labels are hidden and running coroutines stopped before each wheel starts turning by its
		// Diff.
		StartHidingNumbers();
		supportWheelTab.StopAllCoroutines();
		mainWheelTab.StopAllCoroutines();
		supportWheelTab.TurnWheel(Profile.instance.socialProfile.SocialCollections.Support.Diff);
		mainWheelTab.TurnWheel    (Profile.instance.socialProfile.SocialCollections.Main.Diff);
	}

	CollectionItem GetNeededItem(int index, List<CollectionItem> items)
	{
		foreach (CollectionItem it in items) 
		{
			if (it.Index == index) return it;
		}
		return null;
	}


	void ConfigureBuyProduct()
	{
		// The id embeds Time.fixedTime at Start. The price is SpinCost in Runes, read only once
		// here, so later SpinCost changes do not reach this product.
		productID = string.Format("SpinCost{0}", Time.fixedTime);
		productPrice = new ResourceCount(ResourceKind.Runes, Profile.instance.socialProfile.SocialCollections.SpinCost);
		ProductManager.instance.AddProduct(productID, productPrice, "generated buy CollectionTab");
	}
	
	void ConfigureBuyButton()
	{
		buyButton.setProductId(productID);
		buyButton.enableButton(true);
		buyButton.text = productPrice.count.ToString();
	}

	void OnBuySuccess(SimpleProduct product)
	{
		SoundManager.instance.playEffect(SoundID.upgradePress);

		socialApi.notifyAboutTwistCollections();
	}



	void UpdateTime()
	{
		DateTime now =  DateTime.Now;	
		DateTime will = Profile.instance.socialProfile.SocialCollections.TimeSpin;

		// Time left until the next spin; it becomes negative once TimeSpin has passed.
		TimeSpan diff = will.Subtract(now);

		spinTimeText.text = ItemText.getTime(diff);
	}



	void OnWheelTurned()
	{
		UpdateWheels();
		ShowingNumbers();
	}

	void OnItemsUpdated()
	{
		UpdateWheels();
		ShowingNumbers();
	}

	void OnGiftOpens(int giftID)
	{
		socialApi.notifyAboutRequestReceiveGift(giftID);
	}


	void ShowingNumbers()
	{
		mainWheelTab.ShowItemsCount();
		supportWheelTab.ShowItemsCount();
	}

}
