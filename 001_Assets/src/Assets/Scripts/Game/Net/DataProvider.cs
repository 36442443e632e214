/*
 * Builds the network SharedHero record from a HeroProfile. It copies id, level and power, the worn
 * armour, weapon and helmet, and the upgrades of enabled abilities only. A null profile yields
 * null, as does a null item.
 */
using System.Collections.Generic;
using taltalia.model;

public static class HeroDataAccess
{
    public static SharedHero createHeroData(HeroProfile hp)
    {
        if (hp != null)
        {
            var data = new SharedHero();

            data.ID = hp.Id;
            data.UpgradeLevel = hp.Level;
            data.WearedItems = createItemsData(hp.armorItem, hp.weaponItem, hp.helmetItem);
            // The cast drops the fraction, for example 123.9 becomes 123.
            data.Power = (long)hp.TotalPower;
            data.AbilityUps = createAbilityData(hp.abilities);

            return data;
        }
        return null;
    }

    /// <summary>
    /// Lists only enabled abilities, each with its id and level. The array and its elements must be
    /// non-null.
    /// </summary>
    static List<SharedAbilityUpgrade> createAbilityData(HeroAbilityProfile[] abilities)
    {
        List<SharedAbilityUpgrade> data = new List<SharedAbilityUpgrade>();

        for (int i = 0; i < abilities.Length; i++)
        {
            if (abilities[i].isEnabled)
            {
                data.Add(new SharedAbilityUpgrade()
                {
                    ID = abilities[i].id,
                    UpgradeLevel = abilities[i].level
                });
            }
        }

        return data;
    }

    /// <summary>
    /// Counts the non-null items first so the list is sized exactly. If all items are null it
    /// returns null rather than an empty list, so WearedItems can be null.
    /// </summary>
    static List<SharedItem> createItemsData(params ItemProfile[] items)
    {
        int itemsCount = 0;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] != null)
            {
                itemsCount++;
            }
        }

        if (itemsCount != 0)
        {
            List<SharedItem> itemData = new List<SharedItem>(itemsCount);

            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] != null)
                {
                    itemData.Add(createItemData(items[i]));
                }
            }

            return itemData;
        }
        return null;
    }

    /// <summary>
    /// Secondary stats are copied in order, and each value is cast to int, so 12.7 becomes 12.
    /// </summary>
    static SharedItem createItemData(ItemProfile item)
    {
        if(item != null)
        {
            var data = new SharedItem();

            data.ID = item.typeId;
            data.UpgradeLevel = item.level;

            data.StatParameters = new List<SharedItemSecondParam>();
            for (int i = 0; i < item.secondParams.Count; i++)
            {
                ItemProfile.ItemSecondParam p = item.secondParams[i];

                data.StatParameters.Add(new SharedItemSecondParam()
                {
                    Kind = p.kind,
                    Percent = (int)p.value
                });
            }

            return data;
        }
        return null;
    }

}
