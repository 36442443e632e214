/*
 * Builds an enemy hero from server data. The hero comes from the static hero table by id. Items
 * are created, registered in the profile's enemy item list and equipped. Ability levels are copied
 * from the received upgrades after a validation pass. Both item methods clear the profile's enemy
 * item list first, so each call replaces the previous item set.
 */
using System;
using System.Collections.Generic;
using taltalia.model;
using UnityEngine;

//A tool to create and configure a new enemy hero profile according
//to the data received from the server
public static class EnemyHeroManipulator {
    public static HeroProfile createHero(int id) {
        // Array.Find returns null when no hero has this id.
        var heroInfo = Array.Find(Info.heroes, (HeroInfo x) => x.id == id);
        return new HeroProfile(heroInfo, true, null);
    }

    public static void configureItems(HeroProfile hero, List<SharedItem> wearedItems) {
        Profile.instance.clearEnemyHeroItems();
        // A null item list counts as empty, which leaves the hero with no items.
        var wearedItemsCount = wearedItems != null ? wearedItems.Count : 0;
        for (var i = 0; i < wearedItemsCount; i++) {
            var item = createHeroItem(wearedItems[i].ID);
            // Each received stat's Percent becomes the item's second-parameter value.
            item.secondParams = createSecondParams(wearedItems[i].StatParameters);
            hero.selectItem(item);
        }
    }

    public static void createItemsForHero(HeroProfile hero, params int[] itemIds) {
        Profile.instance.clearEnemyHeroItems();
        for (var i = 0; i < itemIds.Length; i++) {
            var item = createHeroItem(itemIds[i]);
            hero.selectItem(item);
        }
    }

    public static ItemProfile createHeroItem(int id) {
        var itemInfo = Info.GetItemById(id);
        var item = new ItemProfile(itemInfo);
        Profile.instance.addEnemyHeroItem(item);

        return item;
    }

    private static List<ItemProfile.ItemSecondParam> createSecondParams(List<SharedItemSecondParam> statParameters) {
        var list = new List<ItemProfile.ItemSecondParam>();
        for (var i = 0; i < statParameters.Count; i++)
            list.Add(new ItemProfile.ItemSecondParam {
                kind = statParameters[i].Kind,
                value = statParameters[i].Percent
            });
        return list;
    }

    /// <summary>
    /// Levels change only when validation passes. Validation guarantees that every enabled ability
    /// has a matching upgrade, so the Find below cannot return null; on failure all levels stay as
    /// they were.
    /// </summary>
    public static void configureAbilities(HeroProfile hero, List<SharedAbilityUpgrade> abilityUps) {
        if (!validateAbilities(hero, abilityUps)) {
            return;
        }

        var upsCount = abilityUps != null ? abilityUps.Count : 0;
        for (var i = 0; i < hero.abilities.Length; i++)
            if (hero.abilities[i].isEnabled) {
                var abilityId = hero.abilities[i].id;
                var abilityUp = abilityUps.Find(x => x.ID == abilityId);
                hero.abilities[i].level = abilityUp.UpgradeLevel;
            }
    }

    /// <summary>
    /// The number of enabled abilities must equal the received count, and each enabled id must
    /// appear among the upgrades: 3 enabled against 2 received fails at once.
    /// </summary>
    private static bool validateAbilities(HeroProfile hero, List<SharedAbilityUpgrade> abilityUps) {
        var localCount = 0;
        for (var i = 0; i < hero.abilities.Length; i++)
            if (hero.abilities[i].isEnabled)
                localCount++;

        var recievedCount = abilityUps != null ? abilityUps.Count : 0;
        if (localCount != recievedCount) {
            Debug.LogErrorFormat("wrong enemy hero ability count: localCount={0}, recievedCount={1}", localCount, recievedCount);
            return false;
        }

        for (var i = 0; i< hero.abilities.Length; i++)
            if (hero.abilities[i].isEnabled) {
                var abilityId = hero.abilities[i].id;
                var abilityUp = abilityUps.Find(x => x.ID == abilityId);
                if (abilityUp == null) {
                    Debug.LogErrorFormat("no ability upgrade data found: abilityId={0}", abilityId);
                    return false;
                }
            }
        return true;
    }
}
