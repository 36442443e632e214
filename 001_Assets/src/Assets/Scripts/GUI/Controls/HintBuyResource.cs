/*
 * Fills a buy-resource hint with the first store entry that grants the requested resource, wires
 * its buy button, and adds the bought resources to the profile on success. A teeth button, shown
 * while the buy button is not activated, closes the hint and opens the teeth window after the hint
 * finishes hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintBuyResource : MonoBehaviour 
{
    [SerializeField]
    private BuyButton _buyButton;
    
    private StoreInfo _info;

    public Text count;
    public Image icon;
    public GameObject teethWindowBtn;
	
    void Start()
    {
        _buyButton.activationEventHandler += UpdateUI;
        _buyButton.onBuySuccess.AddListener(AddResources);
    }

	public void Init(ResourceKind resKind)
	{
		_info = GetStoreInfo (resKind);
		if (_info != null) {
			_buyButton.setProductId (_info.productId);
			icon.sprite = SpriteLoader.instance.getSprite (SpriteType.shopIcon, _info.iconId);
			count.text = _info.bounty[0].count.ToString ();
		}
	}

    /// <summary>
    /// Returns the first store entry whose bounty lists the kind, scanning entries in order, or the
    /// default value when none does.
    /// </summary>
    private StoreInfo GetStoreInfo(ResourceKind resKind)
    {
        for (int i = 0; i < Info.store.Length; i++)
        {
            foreach (ResourceCount count in Info.store[i].bounty)
            {
                if (resKind == count.kind)
                {
                    return Info.store[i];
                }
            }
        }
        return default(StoreInfo);
    }

    private void UpdateUI(BuyButton sender, bool isActivated)
    {
        teethWindowBtn.SetActive(!isActivated);
    }

    private void AddResources(SimpleProduct product)
    {
        foreach (ResourceCount info in product.payload.resources)
        {
			Profile.instance.AddResource(info);
        }
    }

    public void ShowTeethWindow()
    {
        // Subscribing before Hide means the teeth window opens only once the hint's hide animation
        // ends and OnHide fires.
        Hint.instance.OnHide += TeethWindow;        
        Hint.instance.Hide();
    }

    void TeethWindow()
    {
        App.instance.windowManager.PushWindow("TeethWindow", WindowLayer.PopUp);
    }

	void OnDestroy()
	{
        Hint.instance.OnHide -= TeethWindow;
		_buyButton.activationEventHandler -= UpdateUI;
        _buyButton.onBuySuccess.RemoveListener(AddResources);
	}
}
