/*
 * Drives one chest entry in the chests window. Start looks up the chest profile by chestId, rolls
 * a reward in advance, subscribes to the chest's time slot, resource changes and an optional buy
 * button, and hides the entry if the chest is unavailable. Time slot ticks refresh the progress
 * fill, while completion or cancel unsubscribes and swaps the take and progress buttons. Taking
 * grants the pre-rolled reward, calls Take on the chest, opens a result window and rolls a new
 * reward when that window closes. OnDestroy undoes the Start subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestsWindowItem : MonoBehaviour {
	public int chestId;
	
	public BuyButton speedButton;
	public Button teethBtn;
	
	public GameObject takeButton;
	public GameObject progressButton;
	public Image progress;
	
	[HideInInspector]
	public ChestProfile chest;

	/// <summary>
	/// Rolled before the take so the info panel and the take grant the same reward.
	/// </summary>
	private Reward reward;
		
	public GameObject animationContainer;
	public GameObject chestAnimation;
	private Animator chestAnimator;
	
	private ChestListItem cli;

	private BuyButton buyButton;
	
	public Transform infoPanelButton;

	/// <summary>
	/// Counts roll attempts in buildReward, capped at 10.
	/// </summary>
	private int rewardBuilderEncounter = 0;

	/// <summary>
	/// Rerolls until the reward has entries or ten attempts pass; if all ten are empty, the empty
	/// reward is kept and an error is logged.
	/// </summary>
	public void buildReward() {
		RewardInfo rewardInfo = Info.GetRewardById(chest.info.rewardId);
		rewardBuilderEncounter = 0;
		// хак для подбора рандомного ревварда, чтобы не было пустыш Э)
		do {
			rewardBuilderEncounter++;
			reward = RewardCalculator.calculateChestReward(rewardInfo, chest);
		} while(reward.RewardCount == 0 && rewardBuilderEncounter < 10);
		if (reward.RewardCount == 0) {
			Debug.LogError("Error!!! Cant build reward from this data! Please check CMS");
		}
	}
	
	void Start () {
		cli = GetComponentInChildren<ChestListItem>();
		if(cli) {
			cli.OnClickTimeOut += OnShowInfo;
		}
		
		chest = Profile.instance.GetChestProfileById(chestId);

		// Only premium chests use a buy button, whose activation toggles the teeth button.
		buyButton = chest.isPremiumChest ? GetComponentInChildren<BuyButton>() : null;

		buildReward ();
		
		if(chest.available) {
			AssignTimeSlot();
		} else {
			gameObject.SetActive(false);
		}
		
		if(chestAnimation != null) {
			// Reparents the animation under the container, then activates it 0.05 s later through
			// Invoke.
			chestAnimation.transform.SetParent(animationContainer.transform, false);
			chestAnimation.transform.localPosition = new Vector3(0f,0f,-60f);
			chestAnimation.transform.localScale = Vector3.one * 100f;
			chestAnimator = chestAnimation.GetComponentInChildren<Animator>();
			Invoke("ShowChestAnimation", 0.05f);
		}

		if (buyButton != null) {
			buyButton.activationEventHandler += UpdateTeethButton;
		}

		Profile.instance.OnResourcesChange += OnResourcesChange;
	}
	
	void ShowChestAnimation() {
		chestAnimation.SetActive(true);
	}
	
	/// <summary>
	/// UnassignTimeSlot runs before chest is nulled because it reads chest.timeSlot and refreshes
	/// the buttons.
	/// </summary>
	void OnDestroy() {
		if(cli) {
			cli.OnClickTimeOut -= OnShowInfo;
		}
		UnassignTimeSlot();
		chest = null;

		if (buyButton != null) {
			buyButton.activationEventHandler -= UpdateTeethButton;
		}

		Profile.instance.OnResourcesChange -= OnResourcesChange;
	}

	void UpdateTeethButton(BuyButton sender, bool isActivated) {
		// The teeth button is visible only while the buy button is not activated.
		teethBtn.gameObject.SetActive(!isActivated);
	}

	/// <summary>
	/// Runs on every resource change and does nothing while the chest has no time slot.
	/// </summary>
	void configureSpeedUpButton() {
		if (chest.timeSlot == null)
			return;

		if ((speedButton != null) && (speedButton.gameObject.activeSelf)) {
			speedButton.enableButton(chest.timeSlot == null? false : true);
			
			setProductForButton();
		}
	}

	void setProductForButton() {
		// The product id comes from the cost's string form, so each distinct cost is registered
		// once and reused on later refreshes.
		ResourceCount speedUpCost = new ResourceCount(ResourceKind.Runes, chest.timeSlot.cooldownCost);
		string productId = "speedup: " + speedUpCost;
		if (!ProductManager.instance.ContainsProduct(productId)) {
			ProductManager.instance.AddProduct(productId, speedUpCost, "generated buy TimeSlotPanel");
		}
		
		speedButton.setProductId(productId);

	}
	
	void AssignTimeSlot() {
		if(chest.timeSlot != null) {
			chest.timeSlot.OnTick += OnTimeSlotTick;
			chest.timeSlot.OnComplete += OnTimeSlotComplete;
			chest.timeSlot.OnCancel += OnTimeSlotCancel;
		}
		// Also refreshes the buttons when there is no time slot to subscribe to.
		UpdateComponents();
	}
	
	void UnassignTimeSlot() {
		if(chest.timeSlot != null) {
			chest.timeSlot.OnTick -= OnTimeSlotTick;
			chest.timeSlot.OnComplete -= OnTimeSlotComplete;
			chest.timeSlot.OnCancel -= OnTimeSlotCancel;
		}
		UpdateComponents();
	}
	
	void UpdateComponents() {
		if(chest.ready) {
			takeButton.SetActive(true);
			progressButton.SetActive(false);
		} else {
			takeButton.SetActive(false);
			progressButton.SetActive(true);
			UpdateProgress();
		}
		
		// Нивелируем выход из окна сундуков из-за апдейта. 
		// Заодно не будем пересоздавать каждый раз продукты в случае если это просто обновление
		if(speedButton != null) {
			// The speed button is shown only while the chest has a time slot. Its product is
			// rebuilt only when it is visible.
			speedButton.gameObject.SetActive( chest.timeSlot == null ? false : true );
			if (speedButton.gameObject.activeSelf) {
				setProductForButton();
			}
		}	
	}
	
	void UpdateProgress() {
		// With no time slot the bar shows full.
		float p = 1f;
		
		if(chest.timeSlot != null) {
			p = chest.timeSlot.normalizedTime;
		}
		
		progress.fillAmount = p;
	}
	
	void OnTimeSlotTick(TimeSlot slot) {
		UpdateProgress();
	}
	
	void OnTimeSlotComplete(TimeSlot slot) {
		UnassignTimeSlot();
	}
	
	void OnTimeSlotCancel(TimeSlot slot) {
		UnassignTimeSlot();
	}
	
    public void OnSpeedUpPressed() {
        // Reachable only through the speed button, which UpdateComponents shows only when timeSlot
        // is non-null.
        chest.timeSlot.Complete();
	}

	public void OnBuyButtonClick() {
		OnTakeButtonClick ();
	}
	
	public void OnTakeButtonClick() {
		for(int i = 0; i < reward.win.Count; i++) {
			// добавляем ресурсы в профиль
			ResourceCount resource = reward.win[i].resource;
			//только юниты
			if(resource.kind >= (ResourceKind) 5000) {
				Debug.Log("Chest unit: " + (int)resource.kind + " count: " + resource.count);
				UnitProfile unitProfile = Profile.instance.GetUnitById((int)resource.kind);
				if (unitProfile != null) {
					// в случае сундуков с зуб. феей только если юнит доступен
					if (unitProfile.available || chest.isPremiumChest)
						unitProfile.count += resource.count;
				}
			} else { // а теперь всё остальное
				Debug.Log("Chest resource: " + (int)resource.kind + " count: " + resource.count);
				Profile.instance.AddResource(resource);
			}
		}
				
		chest.Take();
		// Subscribes to whatever time slot the chest holds after Take and refreshes the buttons.
		AssignTimeSlot();
		
		if(chestAnimator != null) {
			chestAnimator.SetBool("Open", true);
		}
		
		GameObject windowObject = (GameObject)Instantiate(Resources.Load<GameObject>("GUI/Windows/OpenChestWindow"));
		OpenChestWindow window = windowObject.GetComponent<OpenChestWindow>();
		window.OnClose += OnOpenChestWindowClose;
		window.transform.SetParent (Hint.instance.container, false);
		window.chestID = chest.info.id;
		window.reward = reward;
	}
	
	void OnOpenChestWindowClose(OpenChestWindow window) {
		window.OnClose -= OnOpenChestWindowClose;
		if(chestAnimator != null) {
			chestAnimator.SetBool("Open", false);
		}
		// Rolls the next reward only after the result window, which holds the current one, has
		// closed.
		buildReward();
	}
	
	void OnResourcesChange(Profile profile, ResourceKind kind, int delta) {
		configureSpeedUpButton();
	}
	
	public void ShowTeethWindow() {
		App.instance.windowManager.PushWindow("TeethWindow", WindowLayer.PopUp);
	}

	// Проверки: 
	bool IsChestAvialableByReward(Reward reward) {
		// A reward counts as obtainable if any entry is. Unit kinds need an available unit
		// profile, and every other kind passes.
		foreach(RewardInfo.RewardResource res in reward.win) {
			if (IsResourceAvialable(res.resource))
				return true;
		}
		return false;
	}

	bool IsChestAvailableByAllResource(ChestProfile chest) {
		RewardInfo rewardInfo = Info.GetRewardById(chest.info.rewardId);
		foreach(RewardInfo.RewardResource res in rewardInfo.resources) {
			if (IsResourceAvialable(res.resource))
				return true;
		}
		return false;
	}

	bool IsResourceAvialable(ResourceCount resource) {
		if (resource.kind >= (ResourceKind) 5000) {
			UnitProfile unitProfile = Profile.instance.GetUnitById((int)resource.kind);
			return (unitProfile != null && unitProfile.available)? true : false;
		}
		return true;

	}

	void OnShowInfo(BaseActionButton button) {
		InfoPanelsManager infoPanel = InfoPanelsManager.instance;
		InfoPanel info = infoPanel.ShowInfoPanel("ChestInfoPanel", infoPanelButton, false, true);
		ChestInfoPanel chestInfo = info.gameObject.GetComponent<ChestInfoPanel>();
		chestInfo.chestId = chestId;
		// Hands over the pre-rolled reward, so the panel shows what a take would grant.
		chestInfo.reward = reward;
	}
}
