/*
 * Routes ability events from the network data to the matching ability component on a unit, then
 * runs that component with the packet index. There are three switches: executeAttackAbilities
 * handles abilities triggered by an attack, previewAttackAbilities handles abilities shown before
 * the attack, and abilityUsed handles abilities a unit uses on its own. Each loop first calls
 * blockAll on every unit that the event reports at 0 HP. After that it picks a component from the
 * attacker, or from the target found by targetId, and calls setPacketIndex before executeAbility.
 * IDs with no case are only logged. The remaining helpers write reported HP and effect state onto
 * units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using taltalia.abilities.events;
using taltalia.abilities;
using taltalia.network.data;
using System;
using taltalia.@field;
using taltalia.@field.events;

public static class AbilityExecutor {
  
  /// <summary>
  /// A coroutine that checks waitLoopOut once per frame and yields until it returns true, then runs
  /// callback if one was given; if the condition never becomes true, the callback never runs.
  /// </summary>
  private static IEnumerator delayedExecute(Func<bool> waitLoopOut, Action callback) {
    while (!waitLoopOut()) {
      yield return null;
    }
    if (callback != null) {
      callback();
    }
  }
  
  /// <summary>
  /// LuckHero runs at once on the HeroLuckAbility component. MajorHero is deferred until the
  /// initiator has a HeroMajorAbility component. Any other AbilityID does nothing, and
  /// additionalInfo is not read.
  /// </summary>
  public static void executeTurnAbilities(GameObject initiator, int AbilityID, StolenChipEffectData mainData, int packetIndex, AbilityEvent additionalInfo = null) {

    switch (AbilityID) {
      case TurnSymbolEffect.LuckHero: {
        HeroLuckAbility ability = initiator.GetComponent<HeroLuckAbility>();
        ability.setPacketIndex(packetIndex);
        ability.ExecuteFieldAbility(mainData);
        break;
      }
      case TurnSymbolEffect.MajorHero:
        // The coroutine is started on App.instance rather than on the initiator, and the component
        // is looked up again inside the callback after the wait has confirmed it exists.
        App.instance.StartCoroutine(delayedExecute(() => initiator.GetComponent<HeroMajorAbility>() != null, () => {
          Debug.LogError("CALLBACK");
          HeroMajorAbility ability = initiator.GetComponent<HeroMajorAbility>();
          ability.setPacketIndex(packetIndex);
          ability.ExecuteFieldAbility(mainData);
        }));
        break;
    }
  }
  
  /// <summary>
  /// A null ability list counts as empty. For each event, the ability ID selects a component,
  /// usually from the attacker; the five JavelinMan_Hit IDs all map to one JavelinManAbility
  /// component.
  /// </summary>
  public static void executeAttackAbilities(DynamicUnit attacker, int targetId, List<AbilityEvent> abilities, int packetIndex) {
    var abilitiesCount = abilities != null ? abilities.Count : 0;
    for (var i = 0; i < abilitiesCount; i++) {
      var a = abilities[i];
      // Units this event reports at 0 HP are blocked before any ability animation runs for them.
      blockKilledUnits(a);
      Debug.Log("executeAttackAbilities: " + a.AbilityID);
      BaseAbility ability = null;
      switch (a.AbilityID) {
        case UnitAbilityID.JavelinMan_HitDown:
        case UnitAbilityID.JavelinMan_HitUp:
        case UnitAbilityID.JavelinMan_HitLeft:
        case UnitAbilityID.JavelinMan_HitRight:
        case UnitAbilityID.JavelinMan_HitDia:
          ability = attacker.GetComponent<JavelinManAbility>();
          break;
        case UnitAbilityID.WolfFright:
          ability = attacker.GetComponent<WolfFrightAbility>();
          break;

        case UnitAbilityID.BoarThrow:
          ability = attacker.GetComponent<BoarThrowBackAbility>();
          break;
        case UnitAbilityID.SphereLightningBich:
          ability = attacker.GetComponent<ShahmanSpherelightingAbility>();
          break;
        case UnitAbilityID.SnakePoison:
          ability = attacker.GetComponent<SnakePoisonAbility>();
          break;
        case UnitAbilityID.BearCriticalDamage:
          ability = attacker.GetComponent<BearCriticalAbility>();
          break;
        // HummerDefencePerDelete, RepulseDisarm, ResurrectionAttack, NarrowingAbility and
        // HeroRangedDefence are resolved on the defending unit found by targetId, not on the
        // attacker.
        case UnitAbilityID.HummerDefencePerDelete:
        {
            DynamicUnit target = (DynamicUnit) Game.instance.findUnitBuyInstanceId(targetId);
            ability = target.GetComponent<DefenderAbility>();
          break;
        }


        case UnitAbilityID.RepulseDisarm: {
          DynamicUnit target = (DynamicUnit) Game.instance.findUnitBuyInstanceId(targetId);
          ability = target.GetComponent<RepulseAbility>();
          break;
        }
        case UnitAbilityID.HardWound:
          ability = attacker.GetComponent<HardWoundPunchAnility>();
      
          break;
        case UnitAbilityID.ResurrectionAttack: {
          DynamicUnit target = (DynamicUnit) Game.instance.findUnitBuyInstanceId(targetId);
          ability = target.GetComponent<ResurrectionAbility>();
          break;
        }
        case UnitAbilityID.DeadShot:
          ability = attacker.GetComponent<DeadshotAbility>();
      
          break;
        case UnitAbilityID.UnitStunAbility:
          ability = attacker.GetComponent<StunAbility>();
        break;
        case UnitAbilityID.CatepillarShield:
          ability = attacker.GetComponent<CaterpillarShieldAbility>();

          break;
          case UnitAbilityID.KazaviaOdejashSama:
          ability = attacker.GetComponent<BagelAbsorbAbility>();
        break;
        case UnitAbilityID.NarrowingAbility:
        {
          DynamicUnit target = (DynamicUnit) Game.instance.findUnitBuyInstanceId(targetId);
          ability = target.GetComponent<FlowerNarrowingAbility>();
          break;
        }
        case UnitAbilityID.HypnoAbility:
            ability = attacker.GetComponent<HypnoSleepAbility>();
        break;
        case UnitAbilityID.XakerInfectAbility:
            ability = attacker.GetComponent<InfectUnitAbility>();
        break;
        case UnitAbilityID.XakerInstaKillAbility:
            ability = attacker.GetComponent<InstantInfectedKillAbility>();
        break;
        case UnitAbilityID.MamlyucHealSelfAbility:
          ability = attacker.GetComponent<HealingTeleportationAbility>();
        
        break;
        case UnitAbilityID.ShakeAbility:
          ability = attacker.GetComponent<ShakeAbility>();
        break;
        case UnitAbilityID.SnikerCritalAbility:
          ability = attacker.GetComponent<CriticalDamageAbility>();
        break;
        case UnitAbilityID.MagyDamageChangeAbility:
            ability = attacker.GetComponent<RandomMagyAbility>();
        break;
        case UnitAbilityID.SnikerDaggerAbility:
          ability = attacker.GetComponent<GhostDaggerAbility>();
        break;
        case UnitAbilityID.WampirLifeStealgAbility:
        ability = attacker.GetComponent<LifestealAbility>();
        break;
        case UnitAbilityID.HeroRangedDefence: {
          DynamicUnit target = (DynamicUnit) Game.instance.findUnitBuyInstanceId(targetId);
          ability = target.GetComponent<HeroRangedDefenceAbility>();
          break;
        }
        case UnitAbilityID.WormTunnel:
        ability = attacker.GetComponent<WormTunnel>();
        break;
        default:
          Debug.LogErrorFormat("executeAttackAbilities: unhandled ability: id={0}, unitId={1}, unitInstanceId={2}",
            new object[] {a.AbilityID, attacker.id, attacker.instanceId});
          break;
      }

      // A null result is skipped silently. This happens after the default case logs, or when the
      // unit lacks the component.
      if (ability != null) {
        ability.setPacketIndex(packetIndex);
        ability.executeAbility(a);
      }
    }
  }
  
  /// <summary>
  /// Works the same way as executeAttackAbilities, but it recognises only the Brezerk family, which
  /// is read from the attacker, and MirrorCloneAbility, which is read from the target.
  /// </summary>
  public static void previewAttackAbilities(DynamicUnit attacker, int targetId, List<AbilityEvent> abilities, int packetIndex) {
    var abilitiesCount = abilities != null ? abilities.Count : 0;
    for (var i = 0; i < abilitiesCount; i++) {
      var a = abilities[i];
      blockKilledUnits(a);
      Debug.Log("previewAttackAbilities: " + a.AbilityID);
      BaseAbility ability = null;
      switch (a.AbilityID) {
        case UnitAbilityID.Brezerk:
        case UnitAbilityID.BrezerkDown:
        case UnitAbilityID.BrezerkRight:
        case UnitAbilityID.BrezerkLeft:
        case UnitAbilityID.BrezerkUp:
          ability = attacker.GetComponent<BerserkAbility>();
          break;
        case UnitAbilityID.MirrorCloneAbility:
        {
          DynamicUnit target = (DynamicUnit) Game.instance.findUnitBuyInstanceId(targetId);
          ability = target.GetComponent<MirrorCloneAbility>();
          break;
        }
        default:
          Debug.LogErrorFormat("previewAttackAbilities: unhandled ability: id={0}, unitId={1}, unitInstanceId={2}",
            new object[] {a.AbilityID, attacker.id, attacker.instanceId});
          break;
      }

      if (ability != null) {
        ability.setPacketIndex(packetIndex);
        ability.executeAbility(a);
      }

    }
  }
  
  /// <summary>
  /// Has no target parameter, so every component is read from the attacker. TurnSymbolEffect
  /// constants share this switch with UnitAbilityID constants, so hero symbol effects arrive here
  /// as well.
  /// </summary>
  public static void abilityUsed(DynamicUnit attacker, List<AbilityEvent> abilities, int packetIndex) {
    var abilitiesCount = abilities != null ? abilities.Count : 0;
    for (var i = 0; i < abilitiesCount; i++) {
      var a = abilities[i];
      blockKilledUnits(a);
      Debug.Log("abilityUsed: " + a.AbilityID);
      BaseAbility ability = null;
      switch (a.AbilityID) {
        case UnitAbilityID.AxeThrowingBich:
        case UnitAbilityID.AxeThrowingBichUp:
        case UnitAbilityID.AxeThrowingBichRight:
        case UnitAbilityID.AxeThrowingBichLeft:
        case UnitAbilityID.AxeThrowingBichDown:
          ability = attacker.GetComponent<AxeThrowerAbility>();
          break;
        case UnitAbilityID.AmazonSpeedy:
        case UnitAbilityID.AmazonSpeedyUp:
        case UnitAbilityID.AmazonSpeedyRight:
        case UnitAbilityID.AmazonSpeedyLeft:
        case UnitAbilityID.AmazonSpeedyDown:
          ability = attacker.GetComponent<BoostCloudAbility>();
          break;
        case UnitAbilityID.HighJump:
          Debug.LogError("execute jump");
          ability = attacker.GetComponent<OverheadJumpAbility>();
          break;

        // Writes the HP reported for every target before the attacker's ResurrectionAbility runs.
        case UnitAbilityID.ResurrectionAttack:
          giveHpToTargets(a, packetIndex);
            ability = attacker.GetComponent<ResurrectionAbility>();
        
          break;
        // Only applies the reported target HP. No component is chosen, so ability stays null and
        // nothing executes.
        case UnitAbilityID.SnikerPlusTwoDmgAbility:
          giveHpToTargets(a, packetIndex);
          break;
        case UnitAbilityID.HammerRainAbility:
          ability = attacker.GetComponent<HammerApearAbility>();
          break;
        case UnitAbilityID.WampirDoubleDamageAbilityThrow:
          ability = attacker.GetComponent<DestinySpearAbility>();
        break;
        case UnitAbilityID.CatepillarShield:
          ability = attacker.GetComponent<CaterpillarShieldAbility>();
          break;
        case UnitAbilityID.CatepillarCall:
          ability = attacker.GetComponent<CallAbility>();
          break;
        case UnitAbilityID.KazaviaHightJump:
          ability = attacker.GetComponent<HightJumpAbility>();
          break;
        case UnitAbilityID.StonedSkinAbility:
          ability = attacker.GetComponent<StonedSkinAbility>();
        break;
        case UnitAbilityID.HideInBeardAbility:
          ability = attacker.GetComponent<HideInBeardAbility>();
        break;
        case UnitAbilityID.SearchAppleAbility:
          ability = attacker.GetComponent<SearchAppleAbility>();
        break;
        case UnitAbilityID.SnikerLovkachAbility:
          ability = attacker.GetComponent<SharpShootAbility>();
        break;
        case UnitAbilityID.XakerSmashField:
          ability = attacker.GetComponent<ChilblainAbility>();
        break;
        case UnitAbilityID.SkacokAbility:
          ability = attacker.GetComponent<CaterpillarButterflyAbility>();
        break;
        case UnitAbilityID.EntisAbility:
          ability = attacker.GetComponent<EnticeAbility>();
        break;
        case UnitAbilityID.MirrorTrapAbility:
          ability = attacker.GetComponent<MirrorTrapAbility>();
        break;
        case TurnSymbolEffect.ForwardDamageThree:
          ability = attacker.GetComponent<HeroSymbolOfAttackAbility>();
          break;
        case TurnSymbolEffect.BackwardUnitsHeal:
          ability = attacker.GetComponent<HeroSymbolOfRegenAbility>();
          break;

        case TurnSymbolEffect.StatusFrightened:
          ability = attacker.GetComponent<HeroSymbolOfFearAbility>();
          break;
        case TurnSymbolEffect.WarriorBonusDefence:
          ability = attacker.GetComponent<HeroRangedDefenceAbility>();
          break;
        case TurnSymbolEffect.BackwardReviveFirstDeadUnit:
          ability = attacker.GetComponent<HeroReviveAbility>();
          break;
        case UnitAbilityID.BunnyShakeGround:
          ability = attacker.GetComponent<BunnyShake>();
        break;
        case UnitAbilityID.TurtleChimeraInsanity:
          ability = attacker.GetComponent<TurtleInsanity>();
        break;


        default:
          Debug.LogErrorFormat("abilityUsed: unhandled ability: id={0}, unitId={1}, unitInstanceId={2}",
            new object[] {a.AbilityID, attacker.id, attacker.instanceId});
          break;
      }

      if (ability != null) {
        ability.setPacketIndex(packetIndex);
        ability.executeAbility(a);
      }
    }
  }

  /// <summary>
  /// Builds a SharedAbilityEffect carrying only EffectID so that updateEffects can find the effect
  /// with that ID on the unit named by Status.ID. After that it calls UpdateEffect on the hero's
  /// HeroAbility with zeros and null.
  /// </summary>
  public static void stopHeroAbility(DynamicUnit hero, HeroEffectStopData stopData, int packetIndex) {
    Debug.LogError("AbilityExecutor.stopHeroAbility: ID " + stopData.EffectID);
    stopData.Status.Effect = new SharedAbilityEffect(){ID = stopData.EffectID};
    DynamicUnit targetUnit = Game.instance.findUnitBuyInstanceId(stopData.Status.ID) as DynamicUnit;
    updateEffects(targetUnit, stopData.Status, packetIndex);
    
    hero.GetComponent<HeroAbility>().UpdateEffect(0, 0, null);
  }

  /// <summary>
  /// Always writes status.HP for the given packet index. The effect is matched by ID among the
  /// unit's effects; if no effect matches, it is logged and nothing else changes.
  /// </summary>
  public static void updateEffects(DynamicUnit unit, UnitStatus status, int packetIndex) {
    unit.setHealthChecked(packetIndex, (float) status.HP);

    if (status.Effect != null) {
      IUnitBufEffect effect = unit.GetEffect(status.Effect.ID);
      if (effect != null) {
        effect.updateEffect(status.Effect);
      }
      else {
        Debug.LogErrorFormat("cant find effect on unit: effectId={0}, unitId={1}, unitInstanceId={2}",
          new object[] {status.Effect.ID, unit.id, unit.instanceId});
      }
    }
  }

  /// <summary>
  /// Returns true as soon as any target in any event has this instance ID and HP 0. Null or empty
  /// lists return false.
  /// </summary>
  public static bool isUnitKilledInAbilities(int instanceId, List<AbilityEvent> abilities) {
    var abilitiesCount = abilities != null ? abilities.Count : 0;
    for (var i = 0; i < abilitiesCount; i++) {
      var a = abilities[i];

      var targetsCount = a.Targets != null ? a.Targets.Count : 0;
      for (var k = 0; k < targetsCount; k++) {
        var target = a.Targets[k];
        if (target.ID == instanceId && target.HP == 0) {
          return true;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Sets each target's health to the HP carried in the event. Targets that cannot be found are
  /// logged and skipped, so the remaining targets are still updated.
  /// </summary>
  private static void giveHpToTargets(AbilityEvent a, int packetIndex) {
    int targetsCount = a.Targets != null ? a.Targets.Count : 0;
    for (int i = 0; i < targetsCount; i++) {
      UnitStatus targetUnit = a.Targets[i];
      BaseUnit unit = Game.instance.findUnitBuyInstanceId(targetUnit.ID);
      if (unit != null) {
        unit.setHealthChecked(packetIndex, (float)targetUnit.HP);
      }
      else {
        Debug.LogError("enemy not found: instanceId=" + targetUnit.ID);
      }
    }
  }

  /// <summary>
  /// Only targets with HP exactly 0 are blocked. A target that cannot be found is logged and the
  /// loop continues.
  /// </summary>
  private static void blockKilledUnits(AbilityEvent a) {
    int targetsCount = a.Targets != null ? a.Targets.Count : 0;
    for (int i = 0; i < targetsCount; i++) {
      UnitStatus targetUnit = a.Targets[i];
      if (targetUnit.HP == 0) {
        BaseUnit unit = Game.instance.findUnitBuyInstanceId(targetUnit.ID);
        if (unit != null) {
          unit.blockAll();
        }
        else {
          Debug.LogError("enemy not found: instanceId=" + targetUnit.ID);
        }
      }
    }
  }
}
