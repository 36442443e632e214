/*
 * Picks and spawns the battle backdrop prefab. Awake builds a prefab name from the game mode, the
 * level type, the episode number and the local hour. Start, which Unity runs after every Awake,
 * loads that prefab from Resources, parents it here and shades the first race's gate sprites. For
 * example, episode 3 on an ordinary PvE level at 23:00 gives "Map3BattleBackgroundNight" and sets
 * isNight.
 */
using UnityEngine;

public class BattleBackground : MonoBehaviour
{
    #region INSPECTOR
    public Material shadeMaterial;
    #endregion INSPECTOR

    #region PUBLIC
    /// <summary>
    /// Static, so it is shared by all instances and readable elsewhere; Awake clears it so a night
    /// flag from an earlier battle does not carry over.
    /// </summary>
    public static bool isNight = false;
    #endregion PUBLIC

    #region PRIVATE
    private string backName = string.Empty;
    #endregion PRIVATE

    void Awake ()
    {
        isNight = false;

        backName = string.Empty;

        switch (Profile.instance.GameType)
        {
        case BattlefieldType.Pve:

            // The episode number is appended only to boss and ordinary map names, so episode 2
            // gives "Boss2" or "Map2".
            int index = Profile.instance.Episode;
            switch ((LevelType)(Profile.instance.currentLevel.basedata as TypedLevelInfo).LevelType)
            {
            case LevelType.bossLair:
                backName = "Boss" + index;
                break;
            case LevelType.goldMine:
                backName = "GoldMine";
                break;
            case LevelType.metalMine:
                backName = "MetalMine";
                break;
            default:
                backName = "Map" + index;
                break;
            }
            break;
        case BattlefieldType.Zombie:
            backName = "Zombie";
            break;
        case BattlefieldType.Raid:
            backName = "Raid";
            break;
        case BattlefieldType.Arena:
            backName = "Arena";
            break;
        }

        // Appended in every case, so a game type with no matching case yields just
        // "BattleBackground".
        backName += "BattleBackground";

        // These three backdrops have no time-of-day variants.
        if (backName != "Boss1BattleBackground" && backName != "GoldMineBattleBackground" && backName != "MetalMineBattleBackground")
        {
            // Uses the device's local clock.
            int hour = System.DateTime.Now.Hour;

            if (Profile.instance.GameType == BattlefieldType.Arena)
            {
                // Arena hours 22–4 are night, 5–6 morning and 18–21 evening; hours 7–17 add no
                // suffix.
                if (hour >= 22 || hour <= 4)
                {
                    backName += "Night";
                    isNight = true;
                }
                else if (hour > 4 && hour <= 6)
                {
                    backName += "Morning";
                }
                else if (hour >= 18 && hour < 22)
                {
                    backName += "Evening";
                }
            }
            else
            {
                // Other modes only switch to a night variant.
                if (hour >= 22 || hour <= 4)
                {
                    backName += "Night";
                    isNight = true;
                }
            }
        }
    }

    void Start ()
    {
        GameObject backObject = Resources.Load<GameObject>("Game/Battlefield/" + backName);

        // If no prefab has that name, nothing is spawned and the gate keeps its material.
        if (backObject != null)
        {
            GameObject target = Instantiate<GameObject>(backObject) as GameObject;
            target.name = backName;
            // Passing false keeps the prefab's own local position, rotation and scale under this
            // parent.
            target.transform.SetParent(transform, false);

            BattleBackgroundDescriptor backDescriptor = target.GetComponent<BattleBackgroundDescriptor>();

            float fortressShade = 0f;

            // Raid uses its own shade value; every other mode uses the PvE value.
            if (Profile.instance.GameType == BattlefieldType.Raid)
            {
                fortressShade = backDescriptor.raidFortressShade;
            }
            else
            {
                fortressShade = backDescriptor.pveFortressShade;
            }

            ShadeFortress(fortressShade);
        }
    }

    private void ShadeFortress (float amount)
    {
        // Every gate sprite is given this one material, so a single float sets the shade for all
        // of them.
        shadeMaterial.SetFloat("_FlashAmount", amount);

        GameObject fortress = Game.instance.battleField.races[0].Gate.gameObject;
        if (fortress != null)
        {
            SpriteRenderer[] sprites = fortress.GetComponentsInChildren<SpriteRenderer>();

            foreach (SpriteRenderer sprite in sprites)
            {
                sprite.material = shadeMaterial;
            }
        }
    }
}
