/*
 * Builds and runs the grid of item slots for the selected hero. Slots are copies of one template,
 * itemObject, which stays at index 0 of items and is reused. UpdateItemsList destroys the copies,
 * filters the profile's items by the selected hero's kind and fills at least one full page of
 * slots. The owner supplies GetSelectedHero and UpdateSelectedHero, which must be set before a
 * list update or a click. Tapping a slot equips its item, holding opens an info or compare panel,
 * and press events are also passed to the scroll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class HeroesItemsRightTab : ScrollWindowContentWithArrows
{
    /// <summary>
    /// The template slot. It is never destroyed and fills the first position.
    /// </summary>
    [SerializeField] private GameObject itemObject;
    
    private bool isSmall;

    private List<GameObject> items = new List<GameObject>();

    public Action UpdateSelectedHero { get; set; }
    public Func<HeroProfile> GetSelectedHero { get; set; }
    
    /// <summary>
    /// Must be called before UpdateItemsList, because it registers the template's handlers once and
    /// later updates only connect the copies. Start is called directly here instead of waiting for
    /// Unity to call it.
    /// </summary>
    public void SetupAtStart(bool isSmall)
    {
        this.Start();

        this.isSmall = isSmall;
        items.Add(itemObject);
        SetupItemActions(itemObject.GetComponent<HeroesItem>());
    }
    
    public void OnScrollValueChange()
    {
        int maxLines = (this.items.Count - 1) / (this.isSmall ? 5 : 12) + 1;
        int currentLine = (int) Mathf.Round((1f - this.scroll.verticalNormalizedPosition) * (maxLines - 1f) + 1f);
        ChangeArrowsStatus(currentLine, maxLines);     
        HideArrowsIfScrollStops();
    }

    public void UpdateItemsList( bool isSmall )
    {

        // Index 0 is the template. Each copy is unhooked before it is destroyed, so the scroll
        // stops receiving its pointer events.
        while ( items.Count > 1 )
        {
            HeroesItem item = items[ 1 ].GetComponent<HeroesItem>();
            item.OnClick -= OnItemSelect;
            item.OnClickTimeOut -= OnItemHold;
            item.PointerDown -= this.scroll.OnPointerDown;
            item.PointerUp -= this.scroll.OnPointerUp;

            GameObject.Destroy( items[ 1 ] );
            items.RemoveAt( 1 );
           
        }

        List<ItemProfile> currentItems = new List<ItemProfile>();
        // With no selected hero the list stays empty, and only empty slots are built.
        if ( GetSelectedHero() != null )
        {
            for ( int i = 0; i < Profile.instance.items.Count; ++i )
            {
                if ( Profile.instance.items[ i ].info.heroKind == GetSelectedHero().info.kind )
                {
                    currentItems.Add( Profile.instance.items[ i ] );
                }
            }

        }

        bool first = true;
        itemObject.SetActive( false );

        // The large layout is 2 rows of 6 and the small layout is 1 row of 5.
        int lines = 2;
        int columns = 6;
        if ( isSmall )
        {
            lines = 1;
            columns = 5;
        }

        int max = lines * columns;
        // Builds at least one full page, rounded up to whole rows. Example: 13 items in the large
        // layout give max(13, 12) = 13, then ceil(13 / 2) * 2 = 14 slots.
        int count = Mathf.Max( currentItems.Count, max );

        count = (int) Mathf.Ceil( (float) count / (float) lines ) * lines;

        for ( int i = 0; i < count; i++ )
        {
            // The first slot reuses the template instead of creating a copy.
            if ( first )
            {
                first = false;

                itemObject.SetActive( true );

                if ( i < currentItems.Count )
                {
                    itemObject.GetComponent<HeroesItem>().item = currentItems[ i ];
                }
                else
                {
                    itemObject.GetComponent<HeroesItem>().item = null;
                }
            }
            else
            {
                GameObject newItem = GameObject.Instantiate( itemObject );
                newItem.name = "Item" + i;
                // Passing false keeps the copy's local layout values under the shared parent.
                newItem.transform.SetParent( itemObject.transform.parent, false );

                SetupItemActions( newItem.GetComponent<HeroesItem>() );

                if ( i < currentItems.Count )
                {
                    newItem.GetComponent<HeroesItem>().item = currentItems[ i ];
                }
                else
                {
                    newItem.GetComponent<HeroesItem>().item = null;
                }

                items.Add( newItem );
            }
        }

        // Scrolling is enabled only when there are more items than fit on one page.
        scroll.enabled = ( currentItems.Count > max ) ;
    }

    private void OnItemSelect( BaseActionButton button )
    {
        HeroesItem item = (HeroesItem)button;

        HeroProfile hero = GetSelectedHero();

        // If the hero is below the item's required level, a hint shows the needed level and
        // nothing is equipped.
        if ( hero != null && item.item != null && item.item.info != null &&
             hero.Level < item.item.info.heroLevel )
        {
            Hint.instance.Show( "ItemHeroLevelHint" );
            Hint.instance.container.gameObject.GetComponentInChildren<HintItemHero>().needLvl = item.item.info.heroLevel;
            return;
        }

        // Items that are already used are skipped, so tapping an equipped item does nothing.
        if (( hero != null ) &&
            ( item.item != null ) &&
            ( item.item.isUsed == false ) &&
            ( item.item.info != null ) &&
            ( item.item.info.heroKind == hero.info.kind ))
        {
            // selectItem may return another item; its isUsed is cleared, so only the newly
            // equipped item stays marked as used.
            ItemProfile oldItem = hero.selectItem( item.item );
            if ( oldItem != null )
            {
                oldItem.isUsed = false;
            }
            
            item.item.isUsed = true;

            UpdateSelectedHero();
            Profile.instance.SortHeroesByPower();
        }
    }

    /// <summary>
    /// A hold compares the item with the hero's equipped armor, helmet or weapon of the same kind
    /// when that equipped item is a different one. In every other case, including when no hero is
    /// selected, it shows the plain item panel.
    /// </summary>
    private void OnItemHold( BaseActionButton button )
    {
        HeroesItem item = (HeroesItem)button;

        HeroProfile hero = GetSelectedHero();
        if ( hero != null )
        {
            if ( hero.armorItem != null && item.item.info.kind == ItemKind.Armor && hero.armorItem != item.item ) 
            {
                InfoPanel temp = InfoPanelsManager.instance.ShowInfoPanel("ItemsComparePanel", item.container.transform);
                temp.GetComponent<ItemsComparePanel>().item1 = hero.armorItem;
                temp.GetComponent<ItemsComparePanel>().item2 = item.item;
            }
            else if ( hero.helmetItem != null && item.item.info.kind == ItemKind.Helmet && hero.helmetItem != item.item )
            {
                InfoPanel temp = InfoPanelsManager.instance.ShowInfoPanel("ItemsComparePanel", item.container.transform);
                temp.GetComponent<ItemsComparePanel>().item1 = hero.helmetItem;
                temp.GetComponent<ItemsComparePanel>().item2 = item.item;
            }
            else if ( hero.weaponItem != null && item.item.info.kind == ItemKind.Weapon && hero.weaponItem != item.item )
            {
                InfoPanel temp = InfoPanelsManager.instance.ShowInfoPanel("ItemsComparePanel", item.container.transform);
                temp.GetComponent<ItemsComparePanel>().item1 = hero.weaponItem;
                temp.GetComponent<ItemsComparePanel>().item2 = item.item;
            }
            else 
            {
                InfoPanel temp = InfoPanelsManager.instance.ShowInfoPanel("ItemInfoPanel", item.container.transform);
                temp.GetComponent<ItemInfoPanel>().item = item.item;
            }
        }
        else
        {
            InfoPanel temp = InfoPanelsManager.instance.ShowInfoPanel("ItemInfoPanel", item.container.transform);
            temp.GetComponent<ItemInfoPanel>().item = item.item;
        }
    }

    /// <summary>
    /// Each slot sends taps and holds to this tab and raw pointer events to the scroll.
    /// </summary>
    private void SetupItemActions(HeroesItem heroesItem)
    {
        heroesItem.OnClick += OnItemSelect;
        heroesItem.OnClickTimeOut += OnItemHold;
        heroesItem.PointerDown += this.scroll.OnPointerDown;
        heroesItem.PointerUp += this.scroll.OnPointerUp;
    }
}
