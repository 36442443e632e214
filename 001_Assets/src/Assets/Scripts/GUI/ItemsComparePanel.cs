/*
 * Pairs two item info panels; item1 and item2 only read and write each panel's item and keep no
 * state.
 */
using UnityEngine;

public class ItemsComparePanel : MonoBehaviour 
{
    public ItemInfoPanel itemPanel1;
    public ItemInfoPanel itemPanel2;

    public ItemProfile item1
    {
        get { return itemPanel1.item; }
        set { itemPanel1.item = value; }
    }

    public ItemProfile item2
    {
        get { return itemPanel2.item; }
        set { itemPanel2.item = value; }
    }

	void Start ()
    {

	}
}
