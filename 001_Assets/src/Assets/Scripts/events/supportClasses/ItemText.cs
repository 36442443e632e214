/*
 * Turns game IDs, enum values and profile data into localized display text by joining fixed key
 * prefixes to an ID and reading the result from Strings.instance. Some methods instead fetch a
 * format template and fill in numbers. getAchiveTask fills named placeholders in an achievement
 * description. Every lookup depends on Strings.init having run, and a key absent from the loaded
 * texts comes back as "NOT_FOUND_" plus the key rather than throwing.
 */
using System;
using taltalia.enums;
using GameAssets;

public class ItemText {
    /// <summary>
    /// Each constant is a key prefix joined directly to an ID, e.g. UNITPREF and 12 give
    /// "UnitName12".
    /// </summary>
    public const string SHIPBODYDESC = "ShipBodyDescription";
    public const string SEABOOSTPREF = "SeaBoostName";
    public const string SHIPPARTPREF = "ShipBodyLevel";
    public const string LEVELPREF = "LevelName";
    public const string UNITPREF = "UnitName";
    public const string UNITDESC = "UnitDescription";
    public const string UNITABILPREF = "UnitAbilityName";
    public const string UNITABILDESCPREF = "UnitAbilityDescription";
    public const string PETPREF = "PetName";
    public const string HEROPREF = "HeroName";
    public const string HEROABILPREF = "HeroAbilityName";
    public const string HEROABILDESC = "HeroAbilityDescription";
    public const string BOSSPREF = "BossName";
    public const string BOSSABILITYPREF = "BossAbilityName";
    public const string ITEMPREF = "ItemName";
    public const string RESPREF = "ResourceName";
    public const string RESDESC = "ResourceDescription";
    public const string SHPPREF = "ShopItemName";
    public const string SHPDESC = "ShopItemDescription";
    public const string BUILDPREF = "BuildingName";
    /// <summary>
    /// STATPREF is followed by the enum member's name, not its number.
    /// </summary>
    public const string STATPREF = "Stat_";
    public const string ACHIVPREF = "AchieveName";
    public const string ACHIVPREFDESC = "AchieveDescription";
    public const string BANNERPREF = "BannerName";
    public const string SEA_BUOY_DISTANCE = "SeaBuoyDistance";
    public const string INAPP_PURCHASE = "InAppPurchaseName";
    public const string MINEPREF = "MineKind";

    public static string time(int min, int sec) {
        // The template receives minutes as {0} and seconds as {1}.
        return String.Format(Strings.instance["minSecTime"], min, sec);
    }

    public static string wrapLevel(int level) {
        return String.Format(Strings.instance["ItemLevel"], level);
    }

    public static string getNeedLevel(int level) {
        return String.Format(Strings.instance["ItemLevelPermision"], level);
    }

    public static string getBuildingName(int bdID) {
        return Strings.instance[BUILDPREF + bdID];
    }

    public static string getResourceName(ResourceKind kind) {
        // For an int-based enum, GetHashCode yields its numeric value, so resource keys end in a
        // number, unlike getStatText, which uses the member name.
        return Strings.instance[RESPREF + kind.GetHashCode()];
    }

    public static string getResourceDescription(ResourceKind kind) {
        return Strings.instance[RESDESC + kind.GetHashCode()];
    }

    public static string getShopItemName(int ShopItemID) {
        return Strings.instance[SHPPREF + ShopItemID];
    }

    public static string getShopItemDescription(int ShopItemID) {
        return Strings.instance[SHPDESC + ShopItemID];
    }

    public static string getItemName(int itemID) {
        return Strings.instance[ITEMPREF + itemID];
    }

    public static string getStatText(ItemParamKind kind) {
        return Strings.instance[STATPREF + kind.ToString()];
    }

    public static string getUnitAbilityName(int AbilityID) {
        // Ability IDs pass through LocalizationIDCorrector first, so 11001 to 11005 share one key,
        // e.g. 11003 reads "UnitAbilityName11001"; hero ability lookups skip this correction.
        return Strings.instance[UNITABILPREF + LocalizationIDCorrector.CorrectUnitAbilityID(AbilityID)];
    }

    public static string getUnitAbilityDescription(int AbilityID) {
        return Strings.instance[UNITABILDESCPREF + LocalizationIDCorrector.CorrectUnitAbilityID(AbilityID)];
    }

    public static string getUnitName(int unitID) {
        return Strings.instance[UNITPREF + unitID];
    }

    public static string getUnitDescription(int unitID) {
        return Strings.instance[UNITDESC + unitID];
    }

    public static string getPetName(int PetID) {
        return Strings.instance[PETPREF + PetID];
    }

    public static string getHeroAbilityDescription(int AbilityID) {
        return Strings.instance[HEROABILDESC + AbilityID];
    }

    public static string getHeroAbility(int AbilityID) {
        return Strings.instance[HEROABILPREF + AbilityID];
    }

    public static string getHeroName(int heroID) {
        return Strings.instance[HEROPREF + heroID];
    }

    public static string getBossName(int BossID) {
        return Strings.instance[BOSSPREF + BossID];
    }

    public static string getBossAbilityName(int BossAbilityID) {
        return Strings.instance[BOSSABILITYPREF + BossAbilityID];
    }

    public static string getShipBodyName(int level) {
        // ToString gives the same key as joining the int directly.
        return Strings.instance[SHIPPARTPREF + level.ToString()];
    }

    public static string getShipBodyDescription(int level) {
        return Strings.instance[SHIPBODYDESC + level.ToString()];
    }

    public static string getSeaBoost(int boostID) {
        return Strings.instance[SEABOOSTPREF + boostID];
    }

    public static string getLevel(int LevelID) {
        return Strings.instance[LEVELPREF + LevelID];
    }

    public static string getMineName(int mineKind) {
        return Strings.instance[MINEPREF + mineKind];
    }

    public static string getAchiveTask(AchieveInfo info) {
        // The key uses the numeric achievement type; each placeholder is replaced only if the
        // template contains it, with quantity, rarity and level written as plain numbers.
        string desc = Strings.instance[ACHIVPREFDESC + (int)info.type];
        if (desc.Contains("{quantity}")) {
            desc = desc.Replace("{quantity}", info.quantity.ToString());
        }
        if (desc.Contains("{rarityLvl}")) {
            desc = desc.Replace("{rarityLvl}", info.rarity.ToString());
        }
        if (desc.Contains("{lvlNumber}")) {
            desc = desc.Replace("{lvlNumber}", info.level.ToString());
        }
        if (desc.Contains("{UnitName}")) {
            // The unit name has its outer size tag stripped before insertion, so the name's own
            // font-size markup does not enter the sentence.
            desc = desc.Replace("{UnitName}", cutSizeTags(getUnitName(info.targetId)));
        }
        // {mineType} and {PetNameXML} are filled only for ControlMines and WinWithPets, both from
        // targetId; for other types such tokens stay as written.
        switch (info.type) {
            case AchieveType.ControlMines:
                desc = desc.Replace("{mineType}", getMineName(info.targetId));
                break;
            case AchieveType.WinWithPets:
                desc = desc.Replace("{PetNameXML}", getPetName(info.targetId));
                break;
        }

        return desc;
    }

    private static string cutSizeTags(string txt) {
        // When the text opens with a size tag, keeps what lies between the first ">" and
        // "</size>", e.g. "<size=30>Archer</size>" gives "Archer"; other text is returned
        // unchanged.
        if (txt.StartsWith("<size")) {
            int id1 = txt.IndexOf(">") + 1;
            int id2 = txt.IndexOf("</size>");
            return txt.Substring(id1, id2 - id1);
        }
        return txt;
    }

    public static string getAchieveTaskName(AchieveInfo info) {
        return Strings.instance[ACHIVPREF + (int)info.type];
    }

    public static string getAchieveProgress(AchieveProfile profile) {
        // Fills {0} with the profile's progress and {1} with the achievement's target quantity.
        return String.Format(Strings.instance["AchieveProgress"], profile.progress, profile.info.quantity);
    }

    public static string getBannerTitle(int BannerID) {
        return Strings.instance[BANNERPREF + BannerID];
    }

    public static string getSeaDistanceText(int distance) {
        return String.Format(Strings.instance[SEA_BUOY_DISTANCE], distance);
    }

    public static string getTime(TimeSpan time) {
        string timeKey;
        // The pattern is chosen by the largest nonzero component, e.g. 0:05:07 uses the minutes
        // pattern; hours, minutes and seconds are passed to whichever pattern is chosen.
        if (time.Hours > 0) {
            timeKey = "timeSlotPanelHoursMinSecPattern";
        } else if (time.Minutes > 0) {
            timeKey = "timeSlotPanelMinSecPattern";
        } else {
            timeKey = "timeSlotPanelSecPattern";
        }

        return String.Format(Strings.instance[timeKey], time.Hours, time.Minutes, time.Seconds);
    }

    public static string inappPurchaseName(int purchaseID) {
        return Strings.instance[INAPP_PURCHASE + purchaseID];
    }
}
