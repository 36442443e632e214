/*
 * Runs the teeth shop pop-up. On Start it raises its sorting order, hooks two animator states to
 * scroll callbacks, and gives each money record in Info.money to the matching TeethItem, along
 * with the store product found by purchase id. While the scroll animates, the masked content moves
 * with it. The open state ends by raising OnScrollDeploy, and the close state raises OnScrollErade
 * at its start and pops the window at its end. A click outside ActiveRect, while the window is
 * open and no purchase is pending, triggers the close animation. buyMoney grants the resource only
 * after the purchase callback reports success.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TeethWindow : MonoBehaviour, IEventSystemHandler, IPointerClickHandler
{
	public event System.Action OnScrollDeploy;
	public event System.Action OnScrollErade;

	[SerializeField] GameObject FaderController;
	[SerializeField] RectTransform CanvasMask;

	[SerializeField] Transform MainScrollTramsform;

	[SerializeField] Animator animator;
	BaseAnimatorEventer events;

	[SerializeField] RectTransform ActiveRect;
	[SerializeField] RectTransform CloseMask;

	[SerializeField] TeethItem[] items;

	public bool isActiveFaderControll = false;

	private bool isOpen;
	private bool _isProcessingPurchase = false;
	private float BaseMaskHeight;

	SortingOrderAdjuster adjuster;

	private Purchases.PurchasesManager _purchaseManager;

	private void Start()
	{
		adjuster = GetComponent<SortingOrderAdjuster>();
		adjuster.value = 40;
		adjuster.Adjust("PopUpMask");

		events = animator.GetBehaviour<BaseAnimatorEventer>();

		// Without the animator behaviour nothing else is set up, so the items keep their prefab
		// state.
		if (events == null) {
			Debug.LogError("Event behaviour for animator is null");
			return;
		}
		events.AddNewCustomState("ArrSwitokAnim_Start", OnScrollOpenClose);
		events.AddNewCustomState("ArrSwitokAnim_End", OnScrollClose);

		_purchaseManager = FindObjectOfType<Purchases.PurchasesManager>();
		if (_purchaseManager == null) {
			Debug.LogError("PurchasesManager not found");
		}

		initItems();

		FaderController.SetActive(isActiveFaderControll);
	}

	void initItems()
	{
		var money = Info.money;
		if(money.Length != items.Length) {
			Debug.LogWarning("wrong money record count: " + money.Length);
		}

		// Mismatched lengths are tolerated: for example, 4 records and 5 items fill only the first
		// 4 items.
		int count = Mathf.Min(money.Length, items.Length);

		for (int i = 0; i < count; ++i) {
			var product = _purchaseManager != null ? _purchaseManager.GetProduct(money[i].getPurchaseId()) : null;
			items[i].init(money[i], this, product);
		}
	}

	private void OnScrollClose(AnimatorEventType type)
	{
		// Closing reuses the open handler, so the content keeps following the scroll scale while
		// it rolls up.
		OnScrollOpenClose(type);
		if (type == AnimatorEventType.start && OnScrollErade != null)
			OnScrollErade();
		if (type == AnimatorEventType.end) {
			isOpen = false;
			WindowManager.PopWindow(gameObject, "PopTypeClose");
		}
	}

	private void OnScrollOpenClose(AnimatorEventType type)
	{
		if (type == AnimatorEventType.update) {
			float value = MainScrollTramsform.localScale.y;

			var t = ((RectTransform)CanvasMask.GetChild(0)).GetComponent<RectTransform>();
			// Lerps from the current Y to its mirror: at scale 0 the Y is unchanged, at 0.5 it
			// becomes 0, and at 1 it flips sign.
			float posY = Mathf.Lerp(t.position.y, -t.position.y, value);
			t.position = Vector2.up * posY;
		}

		if (type == AnimatorEventType.end) {
			isOpen = true;
			if (OnScrollDeploy != null)
				OnScrollDeploy();
		}
	}

	private void OnDestroy()
	{
		events.DeleteCustomState("ArrSwitokAnim_Start");
		events.DeleteCustomState("ArrSwitokAnim_End");
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0) &&
		    !RectTransformUtility.RectangleContainsScreenPoint(ActiveRect, Input.mousePosition, Camera.main) &&
		    isOpen && !_isProcessingPurchase) {
			animator.SetTrigger("end");
		}
	}

	public void buyMoney(string moneyId)
	{
		Debug.Log("BUY: " + moneyId);
		_isProcessingPurchase = true;
		// The flag is cleared on both outcomes. On success, the record is looked up again by id to
		// find the resource to grant.
		PurchaseHandler.processPurchase(moneyId.ToString(), (bool isSuccess) => {
			_isProcessingPurchase = false;
			if (isSuccess) {
				giveMoneyForId(moneyId);
			}
		});
	}

	private void giveMoneyForId(string moneyId)
	{
		Debug.Log("GIVE MONEY: " + moneyId);
		var money = System.Array.Find(Info.money, x => x.getPurchaseId() == moneyId);
		if (money != null) {
			Profile.instance.AddResource(money.getResource());
		} else {
			Debug.LogError("MONEY RECORD NOT FOUND: id=" + moneyId);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Debug.Log("CLICK: " + eventData.pointerEnter);
	}

}
