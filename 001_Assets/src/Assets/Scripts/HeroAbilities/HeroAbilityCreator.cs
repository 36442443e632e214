/*
 * Adds hero ability components to a hero, one for each ID whose profile entry exists and is
 * enabled. For each such ID, the template prefab is loaded, a new component of the template's
 * runtime type is added to the hero, and copyFrom carries the template's settings over. The
 * template must carry a HeroAbility component.
 */
using UnityEngine;
public static class HeroAbilityCreator {


    public static void createAbilityComponents(int[] abilityIds, Hero hero) {
        for (int i = 0; i < abilityIds.Length; ++i) {
            createAbilityComponent(abilityIds[i], hero);
        }
    }

    static void createAbilityComponent(int abilityId, Hero hero) {
        HeroProfile hp = hero.getHeroProfile();
        HeroAbilityProfile hap = hp.getAbility(abilityId);
        if (hap != null && hap.isEnabled) {
            GameObject heroAbility = ObjectLoader.instance.getPrefab(ObjectType.heroAbilityTemplate, abilityId) as GameObject;
            if (heroAbility != null) {
                HeroAbility heroAbilityComponent = heroAbility.GetComponent<HeroAbility>();
                HeroAbility newAbilityComponent = hero.gameObject.AddComponent(heroAbilityComponent.GetType()) as HeroAbility;
                newAbilityComponent.copyFrom(heroAbilityComponent, hero);
            }
        }
    }

}
