/*
 * Shows one equipment slot as a button with a rarity background, icon, level and a marker for
 * items in use. Assigning item moves the OnUsedChange subscription to the new item and redraws the
 * slot. A null item hides the icon, back and level panel. A long press is forwarded to
 * OnClickTimeOut only when the slot holds an item.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroesItem : ContextInfoButton
{
    public GameObject container;
    public GameObject back;
    public GameObject icon;
    public GameObject selection;
    public GameObject marker;
    public Text levelTxt;
    public GameObject levelPanel;

    private ItemProfile mItem;

    public ItemProfile item
    {
        get { return mItem; }
        set
        {
            if ( mItem != null )
            {
                mItem.OnUsedChange -= OnItemUsedChange;
            }

            mItem = value;

            icon.SetActive( mItem != null );

            back.SetActive(mItem != null);

            if ( levelPanel != null )
            {
                // The level panel follows the icon, so it appears only for a real item.
                levelPanel.SetActive( icon.activeSelf );
            }

            if ( mItem != null )
            {
                mItem.OnUsedChange += OnItemUsedChange;

                back.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite( SpriteType.heroItemBack, item.info.rarity );
                icon.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite( SpriteType.heroItemIcon, item.info.id );

                if ( levelPanel != null )
                {
                    levelTxt.text = mItem.level.ToString();
                }
            }

            // Runs on every assignment, so the marker is also cleared for a null item.
            OnItemUsedChange();
        }
    }

    private void Start()
    {
        selection.SetActive( false );

    }

    private void OnDestroy()
    {
        mItem = null;
    }

    /// <summary>
    /// The marker is optional. It shows only when there is an item and that item is marked used.
    /// </summary>
    private void OnItemUsedChange( ItemProfile item = null )
    {
        if ( marker == null ) return;

        marker.SetActive( mItem != null && mItem.isUsed );
    }

    protected override void OnTimeToShowInfo()
    {
        if ( mItem != null && OnClickTimeOut != null )
        {
            OnClickTimeOut( this );
        }
    }

    public override bool ignoreScroll
    {
        get { return false; }
    }
}
