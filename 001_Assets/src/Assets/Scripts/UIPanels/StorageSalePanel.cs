/*
 * Lets the player choose how much of one stored resource to sell and shows the gold it brings.
 * Assigning info loads the icon and the sell rates and resets the slider to the full amount. Any
 * slider or resource change recomputes count and price, and the sale button subtracts the
 * resource, adds the gold and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorageSalePanel : MonoBehaviour {

    public Image image;
    public Text countLabel;
    public Text priceLabel;
    public Slider countSlider;
    public Button saleButton;

    private StorageItem.StorageItemInfo mInfo;
    public StorageItem.StorageItemInfo info {
        get {
            return mInfo;
        }
        // The value must not be null, because its resourceKind is read right away.
        set {
            mInfo = value;
            image.sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)mInfo.resourceKind);
            image.SetNativeSize();

            sellStorage = Info.GetSellStorage((int)mInfo.resourceKind);
            Debug.Log(sellStorage);

            countSlider.value = 1;
            OnSliderValueChange();
		}
	}

    int count;
    int price;

    SellStorageInfo sellStorage;

    void Start() {
        Profile.instance.OnResourcesChange += OnResourcesChange;
	}
	void OnDestroy() {
		Profile.instance.OnResourcesChange -= OnResourcesChange;
	}

    public void OnResourcesChange(Profile profile = null, ResourceKind kind = ResourceKind.None, int delta = 0) {
        OnSliderValueChange();
    }

    /// <summary>
    /// count is the slider's share of the stock, rounded, so 10 items at 0.5 gives 5. Price uses
    /// the sell rate price / quantity, or one gold per item when there is no sell info; the button
    /// is enabled only for a positive count.
    /// </summary>
    public void OnSliderValueChange() {
        if (info != null) {
            count = (int)Mathf.Round(info.count * countSlider.value);

            if (sellStorage != null) {
                price = (int)Mathf.Round(count * (sellStorage.price / sellStorage.quantity));
            } else {
                price = count;
            }

            countLabel.text = "" + count;
            priceLabel.text = "" + price;

            saleButton.interactable = count > 0;
        } else {
            countLabel.text = "0";
            priceLabel.text = "0";

            saleButton.interactable = false;
        }
    }

    public void OnSaleButtonClick() {
        SoundManager.instance.playEffect(SoundID.storageSell);

        Profile.instance.AddResource(info.resourceKind, -count);
        Profile.instance.gold += price;

        GetComponent<InfoPanel>().Close();
    }
}
