/*
 * Converts chip kinds between the taltalia.enums ChipKind and the local ChipKindLocal enum in both
 * directions, matching members by name. Any value not listed is logged as an error and replaced
 * with a fallback. A new chip kind therefore needs a case in both methods. The two directions are
 * not exact inverses for None: ChipKind.None becomes ChipKindLocal.None, but ChipKindLocal.None
 * maps to ChipKind.Empty.
 */
using taltalia.enums;

public static class ChipKindMapper
{
    /// <summary>
    /// Unlisted kinds fall back to ChipKindLocal.None after the error is logged.
    /// </summary>
    public static ChipKindLocal map(ChipKind kind)
    {
        switch(kind)
        {
            case ChipKind.None:
                return ChipKindLocal.None;
            case ChipKind.Blue:
                return ChipKindLocal.Blue;
            case ChipKind.Green:
                return ChipKindLocal.Green;
            case ChipKind.Purple:
                return ChipKindLocal.Purple;
            case ChipKind.Red:
                return ChipKindLocal.Red;
            case ChipKind.Empty:
                return ChipKindLocal.Empty;
            case ChipKind.Arrow:
                return ChipKindLocal.Arrow;
            case ChipKind.Bomb:
                return ChipKindLocal.Bomb;
            case ChipKind.Hammer:
                return ChipKindLocal.Hammer;
            case ChipKind.Lightning:
                return ChipKindLocal.Lightning;
            case ChipKind.BlueBonus:
                return ChipKindLocal.BlueBonus;
            case ChipKind.GreenBonus:
                return ChipKindLocal.GreenBonus;
            case ChipKind.RedBonus:
                return ChipKindLocal.RedBonus;
            case ChipKind.Chest:
                return ChipKindLocal.Chest;
            case ChipKind.Dreaminess:
                return ChipKindLocal.Dreaminess;
            case ChipKind.BonusDreaminess:
                return ChipKindLocal.BonusDreaminess;
            case ChipKind.BonusChest:
                return ChipKindLocal.BonusChest;
            case ChipKind.RedSpecial:
                return ChipKindLocal.RedSpecial;
            case ChipKind.LightningToUnit:
                return ChipKindLocal.LightningToUnit;
            default:
                UnityEngine.Debug.LogError("unsupported taltalia.enums.ChipKind=" + kind);
                return ChipKindLocal.None;
        }
    }

    /// <summary>
    /// Unlisted kinds fall back to ChipKind.Empty after the error is logged.
    /// </summary>
    public static ChipKind map(ChipKindLocal kind)
    {
        switch (kind)
        {
            case ChipKindLocal.None:
                // A local None maps to Empty, so a round trip turns ChipKind.None into
                // ChipKind.Empty.
                return ChipKind.Empty;
            case ChipKindLocal.Blue:
                return ChipKind.Blue;
            case ChipKindLocal.Green:
                return ChipKind.Green;
            case ChipKindLocal.Purple:
                return ChipKind.Purple;
            case ChipKindLocal.Red:
                return ChipKind.Red;
            case ChipKindLocal.Empty:
                return ChipKind.Empty;
            case ChipKindLocal.Arrow:
                return ChipKind.Arrow;
            case ChipKindLocal.Bomb:
                return ChipKind.Bomb;
            case ChipKindLocal.Hammer:
                return ChipKind.Hammer;
            case ChipKindLocal.Lightning:
                return ChipKind.Lightning;
            case ChipKindLocal.BlueBonus:
                return ChipKind.BlueBonus;
            case ChipKindLocal.GreenBonus:
                return ChipKind.GreenBonus;
            case ChipKindLocal.RedBonus:
                return ChipKind.RedBonus;
            case ChipKindLocal.Chest:
                return ChipKind.Chest;
            case ChipKindLocal.Dreaminess:
                return ChipKind.Dreaminess;
            case ChipKindLocal.BonusDreaminess:
                return ChipKind.BonusDreaminess;
            case ChipKindLocal.BonusChest:
                return ChipKind.BonusChest;
            case ChipKindLocal.RedSpecial:
                return ChipKind.RedSpecial;
            case ChipKindLocal.LightningToUnit:
                return ChipKind.LightningToUnit;
            default:
                UnityEngine.Debug.LogError("unsupported ChipKind=" + kind);
                return ChipKind.Empty;
        }
    }

    
}
