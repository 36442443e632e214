/*
 * Runs a bonus reel window: it fills the slots with reward entries, spends one doubloon per spin,
 * picks a winning slot and credits its reward to the profile. StartReel starts the coin animation;
 * the animators controller's end-of-coins event calls OnStartReel, which picks a slot and hands
 * its index to the reel controller, whose finish event passes that index back to OnReelSpinFinish.
 * The drop and roll completion handlers then reset the carriage, slot visuals and buttons. Start
 * subscribes these handlers and OnDestroy removes the controller and refresh-button subscriptions.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ReelWindowContent : ScrollWindowContent {

	[SerializeField]
	private Transform countContainer;
	[SerializeField]
	private ReelAnimatorsController mainAnimatorsController;
	[SerializeField]
	private NavigationButton refreshButton;
	[SerializeField]
	private Button doublonsButton;
	[SerializeField]
	private GameObject doublonsBtnEnabled;
	[SerializeField]
	private GameObject doublonsBtnDisabled;

	public ScrollWindowNavigation navigation;

	public Animator LightwalkAnimator;

	public ActiveReelController reelController;

	/// <summary>
	/// Each slot needs a ReelItemReward child; an index into this array is the value sent to and
	/// returned from the reel controller.
	/// </summary>
	public Transform[] slots = new Transform[12];

	public Material ShowItemMat;
	public Material HideItemMat;

	public ReelItemReward rewardItem;

	public Text DublonsLabel;

	private void OnReelSpinStart(object additionalInfo) {
		DublonsLabel.text = Utils.formatCountText(Profile.instance.doubloons);
	}

	private void OnReelSpinFinish(object additionalInfo) {

		// The finish event carries the slot index chosen in OnStartReel as a boxed int; any other
		// payload type throws on this cast.
		int sloot = (int)additionalInfo;
		Debug.LogError(sloot);

		mainAnimatorsController.EndCircuit ();

		ReelItemReward rew = slots[sloot].GetComponentInChildren<ReelItemReward>();
		mainAnimatorsController.SetItemInContainer (rew.spriteTexture);
		// Hides the winning slot's own image and count while the reward shows in the container;
		// OnRollItemComplete restores every slot.
		rew.UpdateAlpha (0f);
		rew.HideCount ();
		rewardItem.UpdateData (rew._data);
		CollectReward(rewardItem._data);
		SoundManager.instance.playEffect (SoundID.reelStop);
		countContainer.GetComponentInChildren<Text>().text = rewardItem._data.quantity.ToString();
	}

	private void OnStartReel() {
		int resultSloot = -1;
		// Repeats full passes until one slot's roll succeeds. Integer Random.Range excludes 100,
		// so dropChance 30 wins on rolls 0 to 30, 31 in 100; earlier slots get the first try in
		// each pass.
		while (resultSloot < 0) {
			foreach (Transform rew in slots) {
				ReelItemReward item = rew.GetComponentInChildren<ReelItemReward>();
				if (UnityEngine.Random.Range (0, 100) <= item._data.dropChance) {
					resultSloot = Array.IndexOf (slots, rew);
					break;
				}
			}
		}
		reelController.StartReel(resultSloot, slots.Length);
	}

	private void OnDropItemComplete() {
		mainAnimatorsController.CarriageFinalize ();
		navigation.ShowAdditionalIcon ();
	}

	private void OnRollItemComplete() {
		for (int i = 0; i < slots.Length; i++) {
			slots[i].GetComponentInChildren<ReelItemReward>().UpdateAlpha(1f);
			slots[i].GetComponentInChildren<ReelItemReward>().ShowCount();
		}
		refreshButton.Show ();
		navigation.HideAdditionalIcon ();
		doublonsButton.interactable = true;
	}

	private NavigationButton buttonForUpdateWhenRefresh;

	private void OnNavigationButtonPress (NavigationButton button) {
		buttonForUpdateWhenRefresh = button;
		button.Hide ();
		// Called by method name, so renaming DeferredRefreshItems stops the refresh; it runs one
		// second after CloseAndOpen is started.
		Invoke ("DeferredRefreshItems", 1f);
		GameObject.Find("ScrollWindow").GetComponent<ScrollWindow>().CloseAndOpen();
	}

	private void DeferredRefreshItems () {
		RefreshItems ();
		// Unity's bool conversion is false for a destroyed button, so a destroyed one is not shown
		// again.
		if (buttonForUpdateWhenRefresh)
			buttonForUpdateWhenRefresh.Show ();
	}

	private void CollectReward(RuneReelInfo rewardInfo) {
		Debug.Log("reward:" + rewardInfo.ToString());

		int id = rewardInfo.id;
		int quantity = (int)rewardInfo.quantity;
		// Sea booster ids add to that booster's count; every other id is treated as a ResourceKind
		// value.
		if (ResourceChecker.isSeaBooster(id)) {
			SeaBoostProfile seaB = Profile.instance.GetSeaBoostById(id);
			seaB.count = seaB.count + quantity;
		} else {
			Profile.instance.AddResource((ResourceKind)id, quantity);
		}
	}

	public void StartReel() {
		// With no doubloons nothing starts, but the button visuals below are still refreshed.
		if(Profile.instance.doubloons > 0)
		{
			Profile.instance.doubloons--;
			mainAnimatorsController.StartCircuit();
			refreshButton.Hide ();
			doublonsButton.interactable = false;
		}

		UpdateDoublonsBtn();
	}

	private void UpdateDoublonsBtn()
	{
		bool isDoublonsNonEmpty = Profile.instance.doubloons > 0;
		doublonsBtnEnabled.SetActive(isDoublonsNonEmpty);
		doublonsBtnDisabled.SetActive(!isDoublonsNonEmpty);
	}

	/// <summary>
	/// Waits for layer 0 to enter the named state, then to leave it, and only then calls back;
	/// without the first loop the callback would fire at once if the state had not begun yet.
	/// </summary>
	IEnumerator LightWalkAnimationWaiter(string animationName, Animator sourceAnimator, ReelWindowEvent callback = null) {

		while (!sourceAnimator.GetCurrentAnimatorStateInfo (0).IsName (animationName)) {
			yield return null;
		}

		while (sourceAnimator.GetCurrentAnimatorStateInfo (0).IsName (animationName)) {
			yield return null;
		}

		if(callback != null)
			callback ();

	}

	// Use this for initialization
	private IEnumerator Start () {
		navigation.OnButtonPress += OnNavigationButtonPress;
		DublonsLabel.text = Utils.formatCountText(Profile.instance.doubloons);
		mainAnimatorsController.OnEndInsertCoins += OnStartReel;
		mainAnimatorsController.OnDropItemComplete += OnDropItemComplete;
		mainAnimatorsController.OnRollItemComplete += OnRollItemComplete;

		reelController.OnReelFinish += OnReelSpinFinish;
		reelController.OnReelStart += OnReelSpinStart;

		refreshButton.OnHideComplete += OnButtonHideComplete;
		refreshButton.OnShowComplete += OnButtonShowComplete;

		ShowTab(0);
		UpdateDoublonsBtn();
		// Waiting one frame delays filling the slots until the next frame.
		yield return null;
		SetReelItems ();

	}

	/// <summary>
	/// Cycles through the base items repeatedly, letting FilterCurrentReelItem accept or skip each,
	/// until exactly slotCount entries exist; the inner break stops mid-cycle so the list never
	/// exceeds the slot count, which SetReelItems relies on when indexing per slot.
	/// </summary>
	private List<RuneReelInfo> buildRoulleteItems(int slotCount, RuneReelInfo[] baseDataItems) {
		ReelItemList<RuneReelInfo> currentStateItems = new ReelItemList<RuneReelInfo>();

		int i = 0;
		while (i < slotCount) {
			for (int j = 0; j < baseDataItems.Length; j++) {
				FilterCurrentReelItem(baseDataItems[j], currentStateItems, ref i);
				if (i == slotCount)
					break;
			}
		}

		return currentStateItems;
	}

	private void FilterCurrentReelItem(RuneReelInfo item, ReelItemList<RuneReelInfo> currentDataState, ref int currenSlot) {

		int countOfItem = currentDataState.CountOf(it => it.id == item.id);
		int countItemType = currentDataState.CountOf(it => it.type == item.type);

		// Entries with no display chance are placed whenever below their weight; others also need
		// fewer than 4 placed of their type and a roll of 0 to 99 at most displayChance. Example:
		// weight 2 with two copies already placed is skipped.
		if(item.displayChance <= 0.0f){
			if(countOfItem < item.weight){
				currentDataState.Add(item);
				++currenSlot;
			}
		} else {
			if(countOfItem < item.weight && countItemType < 4 && UnityEngine.Random.Range(0, 100) <= item.displayChance){
				currentDataState.Add(item);
				++currenSlot;
			}
		}
	}

	private void OnButtonShowComplete (NavigationButton button) {
		button.gameObject.SetActive (true);
	}

	private void OnButtonHideComplete (NavigationButton button) {
		Debug.Log ("Navigation button hide complete");
		button.gameObject.SetActive (false);
	}

	private void SetReelItems() {

		var items = buildRoulleteItems(slots.Length, Info.runeReel);

		for(int i = 0; i < slots.Length; i++)
		{
			// The sprite is looked up by the entry id as a resource kind.
			Sprite spriteTexture = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)items[i].id);
			slots[i].GetComponentInChildren<ReelItemReward>().SetImageImid(spriteTexture);
			slots[i].GetComponentInChildren<ReelItemReward>().UpdateData(items[i]);
		}
	}

	private void RefreshItems() {
		List<RuneReelInfo> ls = new List<RuneReelInfo>(Info.runeReel);
		
		System.Random rng = new System.Random();
		int n = ls.Count;
		
		for(int i = 0; i < n; i++)
		{
			// Swaps position i with a random index from i to n - 1; NextDouble stays below 1, so
			// with i = 0 and n = 12 the pick is 0 to 11.
			int r = i + (int)(rng.NextDouble() * (n - i));
			RuneReelInfo t = ls[r];
			ls[r] = ls[i];
			ls[i] = t;
		}

		SetReelItems();
	}

	/// <summary>
	/// Removes the handlers added in Start so the controllers and refresh button stop calling into
	/// this destroyed component.
	/// </summary>
	private void OnDestroy () {
		mainAnimatorsController.OnEndInsertCoins -= OnStartReel;
		mainAnimatorsController.OnDropItemComplete -= OnDropItemComplete;
		mainAnimatorsController.OnRollItemComplete -= OnRollItemComplete;

		reelController.OnReelFinish -= OnReelSpinFinish;
		reelController.OnReelStart -= OnReelSpinStart;
			
		refreshButton.OnHideComplete -= OnButtonHideComplete;
		refreshButton.OnShowComplete -= OnButtonShowComplete;
	}

}
