/*
 * Draws a ring of 25 segments around a number. value is clamped to 0..25, and the first value
 * segments are lit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaitingCounter : MonoBehaviour  {

    public GameObject itemObject;
    public Text valueLabel;

    private int _value;

    private List<WaitingCounterItem> items;

    public int value
    {
        get
        {
            return _value;
        }
        set
        {
            if (_value != value)
            {
                _value = Mathf.Clamp(value, 0, 25);
                UpdateItems();
            }
        }
    }

    void Awake()
    {
        items = new List<WaitingCounterItem>();
        // Item 0 is the existing template. The other 24 items are clones placed under the same
        // parent.
        for (int i = 0; i < 25; i++)
        {
            WaitingCounterItem item;
            if (i == 0)
            {
                item = itemObject.GetComponent<WaitingCounterItem>();
            }
            else
            {
                GameObject newObject = Instantiate<GameObject>(itemObject);
                newObject.name = "Item" + i;
                newObject.transform.SetParent(itemObject.transform.parent, false);
                item = newObject.GetComponent<WaitingCounterItem>();
            }
            
            items.Add(item);

            // 25 slots of 14.4 degrees make a full 360-degree ring, each offset by 7.2 degrees to
            // its slot centre. Item 0 sits at 82.8 degrees and item 1 at 68.4.
            item.transform.localEulerAngles = new Vector3(0f, 0f, (90f - (7.2f + 14.4f * i)));

        }

        UpdateItems();
    }

    void UpdateItems()
    {
        for (int i = 0; i < 25; i++ )
        {
            WaitingCounterItem item = items[i];
            // Example: value 3 lights items 0, 1 and 2 and leaves the other 22 off.
            item.onImage.SetActive(_value > i);
            item.offImage.SetActive(!item.onImage.activeSelf);
        }

        valueLabel.text = value + "";
    }
}
