/*
 * Shows the contents of an opened chest. Start builds one item per reward entry from a template
 * and reveals rays and a lamp-timer button after 2 seconds. The window closes when the collect
 * button is pressed, when the lamps finish, or when OnButtonClick is called directly. reward and
 * chestID must be set before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenChestWindow : MonoBehaviour {
	public GameObject itemObject;
	public GameObject rays;

	public LampButton lampButton;
	public AwardCollectButton collectButton;
	public Button fullScreenButton;

	public delegate void EventHandler(OpenChestWindow window);
	public event EventHandler OnClose;

	[HideInInspector]
	public Reward reward;

	[HideInInspector]
	public int chestID;

	void Start () {
		fullScreenButton.enabled = false;
		for(int i = 0; i < reward.win.Count; i++) {
			// A resource kind of 0 logs an error and returns from Start, so the rays, button
			// timers and close handlers are never set up.
			if(reward.win[i].resource.kind == 0) {
				Debug.LogError("failed resorce:" + reward.win[i].resource);
				return;
			}
			// Kinds from 5000 up are unit ids; a unit whose profile is not available is left out
			// unless the chest is premium.
			if (reward.win [i].resource.kind >= (ResourceKind)5000) {
				UnitProfile unitProfile = Profile.instance.GetUnitById((int)reward.win [i].resource.kind);
				ChestProfile chest = Profile.instance.GetChestProfileById(chestID);
				if (unitProfile != null && !unitProfile.available && !chest.isPremiumChest)
					continue;
			}
			// The template object itself shows entry 0; later entries are clones placed under the
			// same parent.
			if(i == 0) {
				OpenChestWindowItem item = itemObject.GetComponent<OpenChestWindowItem>();
				item.resourceCount = reward.win[i].resource;
			} else {
				GameObject obj = (GameObject)Instantiate(itemObject);
				obj.name = "Item" + i;
				obj.transform.SetParent(itemObject.transform.parent, false);
				OpenChestWindowItem item = obj.GetComponent<OpenChestWindowItem>();
				item.resourceCount = reward.win[i].resource;
			}
		}
		
		rays.SetActive(false);
		Invoke("ShowRays", 2f);
		
		collectButton.OnPress += OnCollectButtonPress;
		
		lampButton.OnComplete += OnLampButtonComplete;
		lampButton.gameObject.SetActive(false);
		Invoke("ShowButton", 2f);
	}
	
	void ShowRays() {
		rays.SetActive(true);
	}
	
	void ShowButton() {
		fullScreenButton.enabled = true;
		lampButton.gameObject.SetActive(true);
		lampButton.StartTimer();
	}
	
	void OnCollectButtonPress(AwardCollectButton button) {
		OnButtonClick();
	}
	
	void OnLampButtonComplete() {
		OnButtonClick();
	}

	/// <summary>
	/// Subscribers are told before Destroy, which Unity carries out at the end of the frame, so
	/// they still see a live window.
	/// </summary>
	public void OnButtonClick() {
		if(OnClose != null) {
			OnClose(this);
		}
		Destroy(gameObject);
	}
}
