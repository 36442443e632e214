/*
 * Plain data holder for four upgrade levels (ship, ballista, tail, eyepiece), read and written
 * either directly or by a numeric ability id cast from ShipAbilityType. Ids outside the four
 * handled cases are logged and ignored on write, and read as 0.
 */
using UnityEngine;

public class ShipUpgradesInfo
{
    public ShipUpgradesInfo() {
    }

    public int ShipLevel { get; set; }

    public int BalistaLevel { get; set; }

    public int TailLevel { get; set; }

    public int EyepieceLevel { get; set; }

    /// <summary>
    /// Returns a new instance on each call with every level at 0, so a caller can change it without
    /// affecting any other copy.
    /// </summary>
    public static ShipUpgradesInfo Default
    {
        get
        {
            return new ShipUpgradesInfo
                       {
                           ShipLevel = 0, 
                           BalistaLevel = 0, 
                           EyepieceLevel = 0, 
                           TailLevel = 0
                       };
        }
    }

    public override string ToString()
    {
        return string.Format("[ShipLevel:{0}, BalistaLevel:{1}, TailLevel:{2},EyepieceLevel:{3}]", ShipLevel, BalistaLevel, TailLevel, EyepieceLevel);
    }

    /// <summary>
    /// Maps the id to one of the four properties; an unknown id only logs, and every level stays
    /// unchanged.
    /// </summary>
    public void setAbilityLevel(int abilityId, int level)
    {
        switch (abilityId)
        {
            case (int)ShipAbilityType.Ship:
                ShipLevel = level;
                break;
            case (int)ShipAbilityType.Balista:
                BalistaLevel = level;
                break;
            case (int)ShipAbilityType.Eyepiece:
                EyepieceLevel = level;
                break;
            case (int)ShipAbilityType.Tail:
                TailLevel = level;
                break;
            default:
                Debug.Log("wrong ship ability id: " + abilityId);
                break;
        }
    }

    /// <summary>
    /// Unknown ids fall through to the final return, so a result of 0 looks the same as a real
    /// level 0.
    /// </summary>
    public int getAbilityLevel(int abilityId)
    {
        switch (abilityId)
        {
            case (int)ShipAbilityType.Ship:
                return ShipLevel;
            case (int)ShipAbilityType.Balista:
                return BalistaLevel;
            case (int)ShipAbilityType.Eyepiece:
                return EyepieceLevel;
            case (int)ShipAbilityType.Tail:
                return TailLevel;
            default:
                Debug.Log("wrong ship ability id: " + abilityId);
                break;
        }
        return 0;
    }
}
