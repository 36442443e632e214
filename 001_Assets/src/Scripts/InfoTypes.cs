/*
 * Classifies ResourceKind values. A static table marks which kinds count as primary, and two
 * switch methods map a colored resource kind to its rarity and a scroll kind to the item slot it
 * belongs to. Also defines InviteRewardInfo, which is built from an InviteRewardTemplate by
 * copying its two fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class InfoTypes
{
    /// <summary>
    /// Filled by the static constructor before first use. Only Experience, Medals, Gold, Metal and
    /// Teeth are true. Reading a kind that is not listed through the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<ResourceKind, bool> IsPrimaryResource;

    static InfoTypes()
    {
        IsPrimaryResource = new Dictionary<ResourceKind, bool>
        {
            {ResourceKind.None, false},
            {ResourceKind.Experience, true},
            {ResourceKind.Medals, true},
            {ResourceKind.Gold, true},
            {ResourceKind.Metal, true},
            {ResourceKind.Tomes, false},
            {ResourceKind.BlueTomes, false},
            {ResourceKind.RedTomes, false},
            {ResourceKind.GoldTomes, false},
            {ResourceKind.Masks, false},
            {ResourceKind.BlueMasks, false},
            {ResourceKind.RedMasks, false},
            {ResourceKind.GoldMasks, false},
            {ResourceKind.Gems, false},
            {ResourceKind.BlueGems, false},
            {ResourceKind.RedGems, false},
            {ResourceKind.GoldGems, false},
            {ResourceKind.Teeth, true},
            {ResourceKind.Doubloons, false},
            {ResourceKind.ChainLinks, false},
            {ResourceKind.Runes, false},
            {ResourceKind.ArenaTickets, false},
            {ResourceKind.SeaTickets, false},
            {ResourceKind.Scrolls, false},
            {ResourceKind.BlueArmorScrolls, false},
            {ResourceKind.BlueHelmetScrolls, false},
            {ResourceKind.BlueWeaponScrolls, false},
            {ResourceKind.RedArmorScrolls, false},
            {ResourceKind.RedHelmetScrolls, false},
            {ResourceKind.RedWeaponScrolls, false},
            {ResourceKind.GoldArmorScrolls, false},
            {ResourceKind.GoldHelmetScrolls, false},
            {ResourceKind.GoldWeaponScrolls, false},
            {ResourceKind.Trophy, false},
            {ResourceKind.TownLevel, false},
            {ResourceKind.Chests, false},
            {ResourceKind.RealMoney, false}
        };
    }

    /// <summary>
    /// Only the color-specific tomes, masks, gems and scrolls map to a rarity. The generic Tomes,
    /// Masks, Gems and Scrolls kinds fall through to None, as does every other kind.
    /// </summary>
    public static RarityKind GetRarityByResource(ResourceKind resourceKind)
    {
        switch (resourceKind)
        {
            case ResourceKind.BlueTomes:
            case ResourceKind.BlueMasks:
            case ResourceKind.BlueGems:
            case ResourceKind.BlueWeaponScrolls:
            case ResourceKind.BlueArmorScrolls:
            case ResourceKind.BlueHelmetScrolls:
                return RarityKind.Blue;
            case ResourceKind.RedTomes:
            case ResourceKind.RedMasks:
            case ResourceKind.RedGems:
            case ResourceKind.RedWeaponScrolls:
            case ResourceKind.RedArmorScrolls:
            case ResourceKind.RedHelmetScrolls:
                return RarityKind.Red;
            case ResourceKind.GoldTomes:
            case ResourceKind.GoldMasks:
            case ResourceKind.GoldGems:
            case ResourceKind.GoldWeaponScrolls:
            case ResourceKind.GoldArmorScrolls:
            case ResourceKind.GoldHelmetScrolls:
                return RarityKind.Gold;
            default:
                return RarityKind.None;
        }
    }

    /// <summary>
    /// Only the nine colored scroll kinds map to an item slot. For example, RedArmorScrolls gives
    /// Armor, while BlueTomes and the generic Scrolls give None.
    /// </summary>
    public static ItemKind GetItemKindByResource(ResourceKind resourceKind)
    {
        switch (resourceKind)
        {
            case ResourceKind.BlueWeaponScrolls:
            case ResourceKind.RedWeaponScrolls:
            case ResourceKind.GoldWeaponScrolls:
                return ItemKind.Weapon;
            case ResourceKind.BlueArmorScrolls:
            case ResourceKind.RedArmorScrolls:
            case ResourceKind.GoldArmorScrolls:
                return ItemKind.Armor;
            case ResourceKind.BlueHelmetScrolls:
            case ResourceKind.RedHelmetScrolls:
            case ResourceKind.GoldHelmetScrolls:
                return ItemKind.Helmet;

        }

        return ItemKind.None;
        
    }
}

/// <summary>
/// Invite reward entry, built by UpdateFromTemplate from the template's ir array.
/// </summary>
public class InviteRewardInfo
{
    public int content;
    public int slotNumber;

    /// <summary>
    /// Copies the template's cn into content and its sl into slotNumber, with no conversion.
    /// </summary>
    public static InviteRewardInfo FromTemplate(StaticInfoTemplate.InviteRewardTemplate template)
    {
        return new InviteRewardInfo()
        {
            content = template.cn,
            slotNumber = template.sl

        };
    }


    public InviteRewardInfo()
    {

    }
}
