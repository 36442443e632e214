/*
 * Shop entry that shows its coin amount with a localized suffix and raises OnSelect with itself
 * when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void ShopItemEventHandler(ShopItem item);

public class ShopItem : MonoBehaviour
{
    public Text valueLabel;
    [HideInInspector]
    public int value = 0;

    public event ShopItemEventHandler OnSelect;

    void Start()
    {
        // The label is built once here, so value must be set before Start.
        valueLabel.text = string.Empty + value + " " + Strings.instance["windowShopCoins"];
    }

    public void OnClick()
    {
        if (OnSelect != null)
        {
            OnSelect(this);
        }
    }
}
