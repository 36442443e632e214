/*
 * Helps pick match bonuses: it turns a count of normal cells into a bonus level from a table of
 * bounds, and a plain chip kind into its bonus kind.
 */
using taltalia.enums;

class SeaGameBonusHelper
{
    readonly int[] _bonusLevelBounds;

    //=================================================

    public SeaGameBonusHelper(int[] bonusLevelBounds)
    {
        _bonusLevelBounds = bonusLevelBounds;
    }

    /// <summary>
    /// определяет уровень бонуса в зависимости от количества обычных(не бонусных) ключей в очередном матче
    /// </summary>
    public int detectBonusLevel(int normalCellsCount)
    {
        // Scans the bounds from the last one back and returns the index + 1 of the first bound the
        // count reaches. With bounds {4, 6, 8}, a count of 7 gives 2 and a count of 3 gives 0.
        for (int i = _bonusLevelBounds.Length - 1; i >= 0; --i)
        {
            if (normalCellsCount >= _bonusLevelBounds[i])
            {
                return i + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Purple becomes Lightning and RedSpecial becomes LightningToUnit; every kind not listed is
    /// returned unchanged.
    /// </summary>
    public ChipKind transformKindToBonus(ChipKind kind)
    {
        switch (kind)
        {
            case ChipKind.Blue:
                return ChipKind.BlueBonus;
            case ChipKind.Green:
                return ChipKind.GreenBonus;
            case ChipKind.Purple:
                return ChipKind.Lightning;
            case ChipKind.Red:
                return ChipKind.RedBonus;
            case ChipKind.RedSpecial:
                return ChipKind.LightningToUnit;
            default:
                return kind;
        }
    }
}
