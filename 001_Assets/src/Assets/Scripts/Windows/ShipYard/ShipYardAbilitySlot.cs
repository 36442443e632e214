/*
 * A selected-ability slot that mirrors the profile. It caches whether its slot is unlocked and
 * which ability id it shows, and refreshes when the profile reports slot, selection or upgrade
 * changes. OnBuy only writes to the profile; the view changes when OnSlotAbilityUpdated reports
 * this slot. Pressing the icon clears the selection in the profile rather than in the slot itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Слоты для выбранных улучшений
/// </summary>
public class ShipYardAbilitySlot : MonoBehaviour
{
    public ShipSlotType type;
    public GameObject buyButton;
    public Image icon;
    public Image frame;
    public Sprite emptyIconSprite;
    public Sprite unlockedFrameSprite;

    private bool unlocked;
    /// <summary>
    /// 0 means empty; a positive value is an ability id.
    /// </summary>
    private int abilityId;

    private void Start()
    {
        Profile.instance.shipYard.OnSlotAbilityUpdated += OnSlotAbilityUpdated;
        Profile.instance.shipYard.OnAbilitySelected += OnAbilitySelected;
        Profile.instance.shipYard.OnAbilityUpgraded += OnAbilityUpgraded;

        unlocked = Profile.instance.shipYard.IsSlotEnabled((int)type);
        abilityId = Profile.instance.shipYard.GetSlotAbility((int)type);
        UpdateComponents();
    }

    private void OnDestroy()
    {
        Profile.instance.shipYard.OnSlotAbilityUpdated -= OnSlotAbilityUpdated;
        Profile.instance.shipYard.OnAbilitySelected -= OnAbilitySelected;
        Profile.instance.shipYard.OnAbilityUpgraded -= OnAbilityUpgraded;
    }

    public void OnBuy(SimpleProduct product)
    {
        Profile.instance.shipYard.SetSlotEnabled((int)type, true);
		SoundManager.instance.playEffect(SoundID.shipyardSlotOpen);
    }

    public void OnIconPress()
    {
        // Presses on a locked or empty slot are ignored.
        if (unlocked && abilityId > 0)
        {
            Profile.instance.shipYard.SetAbilitySelected(abilityId, false);
        }
    }

    private void OnSlotAbilityUpdated(int slotId, bool isEnabled)
    {
        if (slotId == (int)type)
        {
            unlocked = isEnabled;
            UpdateComponents();
        }
    }

    private void OnAbilitySelected(int abilityId, bool isSelected)
    {
        if (unlocked)
        {
            // A selection is taken only if the profile maps this slot to that ability, and a
            // deselection clears the slot only if it held that id. Events that arrive while the
            // slot is locked are ignored.
            if (isSelected && abilityId == Profile.instance.shipYard.GetSlotAbility((int)type))
            {
                this.abilityId = abilityId;
                UpdateComponents();
            } 
            else if (!isSelected && this.abilityId == abilityId)
            {
                this.abilityId = 0;
                UpdateComponents();
            }
        }
    }

    private void OnAbilityUpgraded(int abilityId, int level)
    {
        if (this.abilityId == abilityId)
        {
            UpdateComponents();
        }
    }

    private void UpdateComponents()
    {
        // Destroys the buy button and swaps in the unlocked frame; later calls see the button as
        // null and skip this.
        if (buyButton != null && unlocked)
        {
            Destroy(buyButton);            
            frame.sprite = unlockedFrameSprite;
        }

        // A locked slot keeps its current icon.
        if (unlocked)
        {
            if (abilityId > 0)
            {
                var level = Profile.instance.shipYard.GetAbilityLevel(abilityId);
                var id = abilityId + "_" + level;
                icon.sprite = SpriteLoader.instance.getSprite(SpriteType.shipAbilityIcon, id);
            }
            else
            {
                icon.sprite = emptyIconSprite;
            }
        }
    }
}
