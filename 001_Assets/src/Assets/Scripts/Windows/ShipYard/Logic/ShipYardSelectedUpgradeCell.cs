/*
 * One upgrade slot for a selected ability. It may be locked until bought, holds at most one shop
 * ability item, and shows either that item's icon or a default one. The lock state is not stored
 * here; it is read from the profile by SlotId on every check. Pressing a filled slot raises
 * OnUnselectAbility before clearing it, so listeners still see the selected item.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Сами слоты для выбранных способностей корабля
/// Можно купить, можно выбрать во всплывающем меню способность
/// </summary>
public class ShipYardSelectedUpgradeCell : MonoBehaviour
{
    public int SlotId;     
    public GameObject BuyButtonGO;
    public Image AbilityIconImage;
    public Image AbilityIconBorderImage;
    public Sprite DefaultIconSprite;
    public Sprite UnlockedIconBorderSprite;

    /// <summary>
    /// Starts with an empty handler so Invoke never runs on a null delegate.
    /// </summary>
    public event System.Action<ShipYardSelectedUpgradeCell> OnUnselectAbility = a => { };
    
    //может ли установить способность
    //нет, если установлена способность
    //нет, если слот заблокирован
    public bool CanSetAbility
    {
        get
        {
            return !IsLocked && !SelectedAbility;
        }
    }
    
    public ShipYardShopAbilityItemLogic SelectedAbility { get; private set; }

    private bool IsLocked
    {
        get
        {
            return !Profile.instance.shipYard.IsSlotEnabled(SlotId);
        }
    }
    
    private void Start()
    {
        UpdateView();
    }

    /// <summary>
    /// Records the purchase in the profile first, so the UpdateView that follows sees the slot as
    /// unlocked and removes the buy button.
    /// </summary>
    public void OnCellOpenPayed(SimpleProduct product)
    {
        Debug.Log("CELL PAYED: " + product.id);
        Profile.instance.shipYard.SetSlotEnabled(SlotId, true);
        AbilityIconBorderImage.sprite = UnlockedIconBorderSprite;
        UpdateView();
		SoundManager.instance.playEffect(SoundID.shipyardSlotOpen);
    }

    public void OnIconPanelPress()
    {
        if (SelectedAbility)
        {
            UnselectAbility();
        }
    }

    private void UnselectAbility()
    {
        OnUnselectAbility.Invoke(this);
        SelectedAbility = null;
        UpdateView();
    }

    public void SetAbilityData(ShipYardShopAbilityItemLogic abilityLogic)
    {
        SelectedAbility = abilityLogic;
        UpdateView();
    }
    
    /// <summary>
    /// A locked empty slot keeps whatever sprite it already shows.
    /// </summary>
    private void UpdateView()
    {
        if (!IsLocked && BuyButtonGO != null)
        {
            Destroy(BuyButtonGO);
        }

        if (SelectedAbility)
        {
            AbilityIconImage.sprite = SelectedAbility.CurrentIconSprite;
        }
        else if (!IsLocked)
        {
            AbilityIconImage.sprite = DefaultIconSprite;
        }
    }
}
