/*
 * Keeps a five-slot vertical list of icons for the enemy units scheduled next. The first five
 * scheduled units fill the slots named 0 to 4 in order. Each later unit slides every slot up with
 * a tween, and when the last slot's tween completes, the top item is dropped and a new one showing
 * the new unit is appended. Layout components are switched off during the slide so they do not
 * override the tweened positions.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ShipScroll : MonoBehaviour
{
    public GameObject item;
    public RectTransform ContentPanel;
    public ScrollRect scrollrect;
    public VerticalLayoutGroup verticalLayoutGroup;
    public ContentSizeFitter contentSizeFitter;

    private float whithItem, spacing;
    
    int countItems;
    int _unitsSchedulled = 0;

    void Awake()
    {
        // Removes the panel's existing first child before the generated items are added.
        Destroy(ContentPanel.transform.GetChild(0).gameObject);

        whithItem = item.GetComponent<LayoutElement>().minWidth;
        spacing = verticalLayoutGroup.spacing;
        //Create the list items and give it the parent
        for (int i = 0; i < 5; i++)
        {
            CreateItem();
        }
        //Move the scrollbar to the last element of the List
        scrollrect.verticalNormalizedPosition = 1f;
    }

    public void unitSchedulled(int unitId)
    {
        SeaUnitInfo seaUnit = Info.getSeaUnitInfo(unitId);

        // The first five units go straight into the initial slots; from the sixth unit on, the
        // list scrolls instead.
        if (_unitsSchedulled < 5)
        {
            setEntitySprite(_unitsSchedulled, seaUnit);
        }
        else
        {
            moveUp(seaUnit);
        }

        _unitsSchedulled++;
    }

    void setEntitySprite(int num, SeaUnitInfo info)
    {
        int spriteId = info.getIconId();
        string numStr = num.ToString();

        for (int i = 0; i < ContentPanel.transform.childCount; i++)
        {
            GameObject item = ContentPanel.transform.GetChild(i).gameObject;
            if(item.name == numStr)
            {
                item.GetComponent<SeaUnitIcon>().seaUnit = info;
                item.GetComponent<SeaUnitIcon>().icon.sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, spriteId);
            }
        }
    }

    void moveUp(SeaUnitInfo info)
    {
        verticalLayoutGroup.enabled = false;
        contentSizeFitter.enabled = false;

        int spriteId = info.getIconId();

        int count = ContentPanel.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            // Only the last child's tween carries the new unit, so the top item is replaced once
            // rather than once per slot.
            bool isLastItem = i == count - 1;
            BackTweenAfterSet(ContentPanel.transform.GetChild(i).gameObject, isLastItem ? info : null);
        }
    }

    void CreateItem()
    {
        GameObject newItem = Instantiate(item);
        newItem.transform.SetParent(ContentPanel.transform, false);
        newItem.name = countItems.ToString();
        ++countItems;
    }

    void BackTweenAfterSet(GameObject item, SeaUnitInfo newInfo)
    {
        RectTransform rectItem = item.GetComponent<RectTransform>();
        // The result is just the offset (0, item size + spacing), applied as a relative move. For
        // example, minWidth 100 and spacing 10 shift each item up by 110.
        Vector2 destArea = (new Vector2(rectItem.anchoredPosition.x, rectItem.anchoredPosition.y + (whithItem + spacing))) - rectItem.anchoredPosition;

        TweenParms personalTP = new TweenParms();
        personalTP.Prop("anchoredPosition", destArea, true);
        personalTP.Ease(EaseType.EaseOutCubic);
        personalTP.Id("EndBackTweenAfterSet");
        personalTP.Loops(1);
        personalTP.UpdateType(UpdateType.Update);
        personalTP.OnComplete(delegate
        {
            EndBackTweenAfterSet(newInfo);
        });

        HOTween.To(rectItem, 1f, personalTP);
    }

    void EndBackTweenAfterSet(SeaUnitInfo newInfo)
    {
        if (newInfo != null)
        {
            Destroy(ContentPanel.transform.GetChild(0).gameObject);

            CreateItem();
            // The new item was named with the old countItems, so countItems - 1 finds it. For
            // example, the sixth unit creates and fills item 5.
            setEntitySprite(countItems - 1, newInfo);
        }

        verticalLayoutGroup.enabled = true;
        contentSizeFitter.enabled = true;
    }
}
