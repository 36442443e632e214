/*
 * Coordinates the shipyard screen. Shop ability items raise select and level-changed events, and
 * upgrade cells raise unselect events. This class keeps the list of selected items, fills the
 * first free cell and rebuilds the ship preview. Every change to the selection or to a selected
 * item's level ends in UpdateShipDataAndView, which builds a ShipUpgradesInfo from the selected
 * items alone and hands it to the ship view. Looping ambient sounds start in Awake and stop on
 * destroy.
 */
using System.Collections.Generic;

using UnityEngine;

public class ShipYardLogic : MonoBehaviour
{
    public ShipYardShipLogic Ship;

    public ShipYardShopAbilityItemLogic[] ShopAbilityItems;

    public ShipYardSelectedUpgradeCell[] SelectedUpgradeCells;

    /// <summary>
    /// Selected shop items in selection order. Only these feed the preview; any ability that is not
    /// selected stays at level 0 in the built info.
    /// </summary>
    private List<ShipYardShopAbilityItemLogic> _selectedAbilities = new List<ShipYardShopAbilityItemLogic>();

    public void Awake() 
    {
        // Runs before any item is selected, so the first preview is built from the default levels,
        // all zero.
        UpdateShipDataAndView();
        foreach (var logic in ShopAbilityItems)
        {
            logic.OnAbilityLevelChanged += UpdateAbilityLevel;
            logic.OnAbilityItemSelect += SelectAbility;
        }
        foreach (var cell in SelectedUpgradeCells)
        {
            cell.OnUnselectAbility += UnselectAbility;
        }

        SoundManager.instance.playEffectLoop(SoundID.shipyardWaves);
        SoundManager.instance.playEffectLoop(SoundID.shipyardBirds);
    }
    
    private void OnDestroy()
    {
        StopSound();
    }

    private void StopSound()
    {
        SoundManager.instance.stopEffectLoop(SoundID.shipyardWaves);
        SoundManager.instance.stopEffectLoop(SoundID.shipyardBirds);
    }
    
    /// <summary>
    /// Refreshes the icon of every filled cell after any level change. The ship is rebuilt only
    /// when the changed item sits in a cell, because other items do not affect the preview.
    /// </summary>
    private void UpdateAbilityLevel(ShipYardShopAbilityItemLogic shipYardShopAbilityItemLogic)
    {
        var found = false;
        foreach (var cell in SelectedUpgradeCells)
        {
            if (cell.SelectedAbility)
            {
                cell.SetAbilityData(cell.SelectedAbility);
            }

            if (cell.SelectedAbility == shipYardShopAbilityItemLogic)
            {
                found = true;
            }
        }

        if (found)
        {
            UpdateShipDataAndView();    
        }
    }

    private void UnselectAbility(ShipYardSelectedUpgradeCell cell)
    {
        SoundManager.instance.playEffect(SoundID.shipyardSlotSet);
        // The cell still holds its ability at this point, because it raises the event before it
        // clears SelectedAbility.
        _selectedAbilities.Remove(cell.SelectedAbility);
        cell.SelectedAbility.SetSelected(false);
        UpdateShipDataAndView();
    }

    private void SelectAbility(ShipYardShopAbilityItemLogic abilityLogic)
    {
        // A second select of the same item is ignored, so one item cannot fill two cells.
        if (AlreadySelected(abilityLogic))
        {
            return;
        }

        var firstFreeCell = GetFreeShipYardUpgradeCell();
        if (firstFreeCell != null)
        {
            SoundManager.instance.playEffect(SoundID.shipyardSlotSet);
            Debug.Log("Select ability " + abilityLogic.name + " to " + firstFreeCell.name + " cell");
            firstFreeCell.SetAbilityData(abilityLogic);
            _selectedAbilities.Add(abilityLogic);
            abilityLogic.SetSelected(true);

            UpdateShipDataAndView();
        }
        else
        {
            Debug.Log("Can't select ability " + abilityLogic.name + ": all cells busy or locked");    
        }
    }

    private bool AlreadySelected(ShipYardShopAbilityItemLogic abilityLogic)
    {
        return _selectedAbilities.Contains(abilityLogic);
    }

    /// <summary>
    /// Returns the first cell in array order that is both unlocked and empty, or null when no cell
    /// qualifies.
    /// </summary>
    private ShipYardSelectedUpgradeCell GetFreeShipYardUpgradeCell()
    {
        foreach (var cell in SelectedUpgradeCells)
        {
            if (cell.CanSetAbility)
            {
                return cell;
            }
        }
        return null;
    }

    private void UpdateShipDataAndView()
    {
        var info = GetShipUpgradesInfo();
        Ship.UpdateView(info);
    }

    /// <summary>
    /// Example: with only a Balista item selected at level 2, the result is ship 0, ballista 2,
    /// eyepiece 0, tail 0.
    /// </summary>
    private ShipUpgradesInfo GetShipUpgradesInfo()
    {
        var info = ShipUpgradesInfo.Default;
        foreach (var logic in _selectedAbilities)
        {
            info.setAbilityLevel((int)logic.AbilityType, logic.GetItemLevel());
        }
        return info;
    }

    public void ExitToMainMenu()
    {
        App.instance.windowManager.ShowFadePopAndPushWindow(gameObject.name, gameObject, "City", string.Empty);
    }

    public void StartShipGame()
    {
        // Does nothing without a ticket; otherwise it spends one before launching the game.
        if (Profile.instance.seaTickets > 0)
        {
			SoundManager.instance.playEffect(SoundID.shipyardPlay);
			Profile.instance.seaTickets--;
            GameLauncher.startLocalGame(GameMode.ShipGame);
        }
    }
}
