/*
 * Lays out a page of item objects inside a scroll window by setting each item's local position
 * directly. Setup must run before AddItem, since it creates the list. AddItem parents each item
 * under this page's RectTransform, and PlaceItems then positions and activates the items as either
 * a single centred column or a grid of itemsPerRow columns. Both layouts record the layout group's
 * cell width as PageWidth.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollWindowPage : MonoBehaviour
{
    [SerializeField]
    private GridLayoutGroup layoutGroup;

    private List<GameObject> items = null;
    private int itemsPerRow = 0;

    public RectTransform TransformComponent { get; private set; }
    public float PageWidth { get; private set; }

    private void Awake()
    {
        TransformComponent = GetComponent<RectTransform>();
    }

    public void Setup(int itemsPerRow)
    {
        items = new List<GameObject>();

        this.itemsPerRow = itemsPerRow;
    }

    public void AddItem(GameObject item)
    {
        items.Add(item);

        item.GetComponent<RectTransform>().SetParent(TransformComponent, false);
    }

    public void PlaceItems(bool isSmall)
    {
        if (isSmall)
            PlaceItemsOnSmall();
        else
            PlaceItemsOnStandart();
    }

    private void PlaceItemsOnSmall()
    {
        PageWidth = layoutGroup.cellSize.x;

        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            var rect = item.GetComponent<RectTransform>();

            // Each item is centred across the page and stacked downward by its own height. For
            // example, on a page 300 wide with 200x80 items, item 2 sits at (50, -160).
            float x = (PageWidth - rect.sizeDelta.x) / 2;
            float y = i * rect.sizeDelta.y;

            item.GetComponent<RectTransform>().localPosition = new Vector3(x, -y, 0f);

            item.SetActive(true);
        }
    }

    private void PlaceItemsOnStandart()
    {
        PageWidth = layoutGroup.cellSize.x;
        int offsetStandard = 30;
        // All cells use the first item's size.
        Vector2 size = items[0].GetComponent<RectTransform>().sizeDelta;
        // The leftover width is split among the itemsPerRow - 1 gaps; a page 600 wide with three
        // 180-wide items gives (600 - 540) / 2 = 30.
        float spacing = (PageWidth - size.x * itemsPerRow) / (itemsPerRow - 1);
        int col = 0;
        int row = 0;

        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            float x = col * (size.x + spacing);
            // Even-numbered items shift right by 10 and odd ones left by 10 (30 / 3 in integer
            // division); parity follows the item number, not the column.
            if (i % 2 == 0)
                x = x + offsetStandard / 3;
            else
                x = x - offsetStandard / 3;

            float y = row * size.y;

            item.GetComponent<RectTransform>().localPosition = new Vector3(x, -y, 0f);
            item.SetActive(true);

            col++;
            // After itemsPerRow items the layout wraps to the next row, and rows step down by the
            // item height with no vertical spacing.
            if (col == itemsPerRow)
            {
                row++;
                col = 0;
            }
        }
    }
}
