/*
 * Builds the request objects the client sends to the server, with one static factory per action.
 * No factory keeps state, and each call returns a new object. Most actions are a RequestTrigger
 * carrying a TriggerType and, for some, an int SubParam. Admin and bot actions use
 * RequestTriggerAdmin with an AdminTrigger, and the rest use dedicated request types. Most
 * factories return IData, the type NetProtocol.send accepts and PhotonService.SendData turns into
 * an operation through GetID and BuildMe.
 */
using System.Collections.Generic;
using taltalia.enums;
using taltalia.network.data;

public class CommandFactory
{
  /// <summary>
  /// Snapshots the local player for matchmaking. The user id comes from AuthData; the hero,
  /// selected units, town level, win count, games played and experience are read from
  /// Profile.instance at call time, so Profile.instance must already be set. Unlike the other
  /// factories, it returns the concrete RequestJoinArena type.
  /// </summary>
  public static RequestJoinArena joinArena()
  {
    return new RequestJoinArena
    {
      UserID = AuthData.numericUid,
      SelectedHero = HeroDataAccess.createHeroData(Profile.instance.currentSelectedHero),
      SelectedUnits = UnitsDataAccess.createUnitsData(Profile.instance.selectedUnits()),
      TowerUpgrade = Profile.instance.townLevel,
      WinCount = Profile.instance.winCount,
      TotalGames = Profile.instance.totalGamesPlayed,
      Experience = Profile.instance.experience,
    };
  }

  /// <summary>
  /// SubParam carries the scene id; leavePool below sends its trigger with no SubParam.
  /// </summary>
  public static taltalia.interfaces.IData joinPool(int sceneId)
  {
    return new RequestTrigger
    {
      Event = TriggerType.JoinArenaPool,
      SubParam = sceneId
    };
  }

  public static taltalia.interfaces.IData leavePool()
  {
    return new RequestTrigger
    {
      Event = TriggerType.LeaveArenaPool
    };
  }

  public static taltalia.interfaces.IData leaveGame()
  {
    return new RequestTrigger
    {
      Event = TriggerType.LeaveGame
    };
  }

  public static taltalia.interfaces.IData twistCollections()
  {
    return new RequestTrigger
    {
      Event = TriggerType.TwistCollections
    };
  }

  /// <summary>
  /// The flag picks the trigger: true sends ExchangeMainCollection, false sends
  /// ExchangeSupportCollection, and neither carries a parameter.
  /// </summary>
  public static taltalia.interfaces.IData buildCollections(bool isMain)
  {
    if (isMain)
    {
      return new RequestTrigger
      {
        Event = TriggerType.ExchangeMainCollection,
      };
    }
    else
    {
      return new RequestTrigger
      {
        Event = TriggerType.ExchangeSupportCollection,
      };
    }
  }

  /// <summary>
  /// The distance travels unchanged in SubParam as a plain int.
  /// </summary>
  public static taltalia.interfaces.IData updateMySeaDistance(int seaDistance)
  {
    return new RequestTrigger
    {
      Event = TriggerType.UpdateMySeaDistance,
      SubParam = seaDistance
    };
  }

  public static taltalia.interfaces.IData getFriendsSeadistance()
  {
    return new RequestTrigger
    {
      Event = TriggerType.GetFriendsSeadistance,
    };
  }

  public static taltalia.interfaces.IData readyForArenaGame()
  {
    return new RequestTrigger
    {
      Event = TriggerType.ReadyForArenaGame,
    };
  }

  /// <summary>
  /// The caller's list is stored by reference, not copied, so editing it after this call also
  /// changes the request until it is serialized. The same holds for every list argument below.
  /// </summary>
  public static taltalia.interfaces.IData doTurn(List<int> selectedChips)
  {
    return new RequestTurnData
    {
      SelectedCells = selectedChips
    };
  }

  public static taltalia.interfaces.IData requestUnit(int unitId, SummonType type)
  {
    return new RequestSummon
    {
      ID = unitId,
      Type = type
    };
  }

  public static taltalia.interfaces.IData requestReceiveGift(int giftID)
  {
    return new RequestReceiveGift
    {
      GiftID = giftID
    };
  }

  /// <summary>
  /// One authorization request carries the numeric user id, the friend id list and the player's
  /// current sea distance.
  /// </summary>
  public static taltalia.interfaces.IData authorize(long id, List<long> friendIds, int seaDistance)
  {
    return new RequestAuth
    {
      ID = id,
      Friends = friendIds,
      SeaDistance = seaDistance
    };
  }

  public static taltalia.interfaces.IData TESTADDALLCOLLITEMS()
  {
    RequestTriggerAdmin data = new RequestTriggerAdmin
    {
      Event = AdminTrigger.AddAllCollectableItems

    };
    return data;
  }

  public static taltalia.interfaces.IData sendGifts(List<long> friendIds)
  {
    return new RequestSendGifts
    {
      Friends = friendIds,
    };
  }

  public static taltalia.interfaces.IData requestInviteFriends(List<long> friendIds)
  {
    return new RequestInviteFriends
    {
      Friends = friendIds,
    };
  }

  /// <summary>
  /// Maps the post type to a trigger: facebook gives OpenChickFacebook, instagramm gives
  /// OpenChickInstagramm, and every other EggPostType value falls through to OpenChickTwitter. A
  /// newly added enum member would therefore map there too.
  /// </summary>
  public static taltalia.interfaces.IData requestEggPost(EggPostType postType)
  {
    TriggerType th = (postType == EggPostType.facebook) ? TriggerType.OpenChickFacebook :
      (postType == EggPostType.instagramm ? TriggerType.OpenChickInstagramm :
        TriggerType.OpenChickTwitter);

    return new RequestTrigger
    {
      Event = th
    };
  }

  public static taltalia.interfaces.IData requestUnitAttack(int unitInstanceId, int targetInstanceId, AttackType attackType)
  {
    return new RequestUnitAttack
    {
      UnitID = unitInstanceId,
      TargetID = targetInstanceId,
      Type = attackType
    };
  }

  /// <summary>
  /// Removal is sent as a generic trigger with the unit's instance id in SubParam, not as a
  /// dedicated request type.
  /// </summary>
  public static taltalia.interfaces.IData requestUnitRemove(int unitInstanceId)
  {
    return new RequestTrigger
    {
      Event = TriggerType.ArenaUnitRemoved,
      SubParam = unitInstanceId
    };
  }

  /// <summary>
  /// targetInstanceId and param default to 0 when the event has no target or argument. The request
  /// then holds 0, so an omitted value and an explicit 0 look the same.
  /// </summary>
  public static taltalia.interfaces.IData requestUnitCustomEvent(int unitInstanceId, int eventId, int targetInstanceId = 0, int param = 0)
  {
    return new RequestUnitCustomEvent
    {
      UnitID = unitInstanceId,
      TargetID = targetInstanceId,
      EventID = eventId,
      Param = param
    };
  }

  /// <summary>
  /// This is an ability used by a specific unit instance. requestUnitAbilityDirect below sends only
  /// an ability id and targets, with no unit and no SubID.
  /// </summary>
  public static taltalia.interfaces.IData requestUnitAbility(int unitInstanceId, int abilityId, List<taltalia.model.SharedUnitTarget> targets, int subId = 0)
  {
    return new RequestUnitAbility
    {
      UnitID = unitInstanceId,
      ID = abilityId,
      Targets = targets,
      SubID = subId
    };
  }

  public static taltalia.interfaces.IData requestUnitAbilityDirect(int abilityId, List<taltalia.model.SharedUnitTarget> targets)
  {
    return new RequestUseAbility
    {
      AbilityID = abilityId,
      Targets = targets
    };
  }

  public static taltalia.interfaces.IData requestHeroAbility(int abilityId, List<taltalia.model.SharedUnitTarget> targets, int subId = 0)
  {
    return new RequestHeroAbility
    {
      ID = abilityId,
      Targets = targets,
      SubID = subId
    };
  }

  public static taltalia.interfaces.IData requestHeroAbilityStop(int abilityId, taltalia.model.SharedUnitTarget target)
  {
    return new RequestHeroAbilityStop
    {
      ID = abilityId,
      Target = target
    };
  }

  public static taltalia.interfaces.IData requestUnitEnterTunnel(int unitId)
  {
    return new RequestUnitEnterTunnel
    {
      UnitID = unitId
    };
  }

  /// <summary>
  /// Admin counterpart of joinPool: the scene id goes in SubParam of an
  /// AdminTrigger.JoinArenaWithBot request.
  /// </summary>
  public static taltalia.interfaces.IData joinArenaWithBot(int sceneId)
  {
    return new RequestTriggerAdmin
    {
      Event = AdminTrigger.JoinArenaWithBot,
      SubParam = sceneId
    };
  }

  public static taltalia.interfaces.IData summonBotUnit(int unitId)
  {
    return new RequestTriggerAdmin
    {
      Event = AdminTrigger.SummonMyUnitByBot,
      SubParam = unitId
    };
  }

  public static taltalia.interfaces.IData adminSummonUnit(int unitId)
  {
    // UnitType.isPet decides the admin trigger: a pet id sends AdminSummonPet and any other id
    // sends AdminSummonUnit. The id itself goes in SubParam either way.
    AdminTrigger th = UnitType.isPet(unitId) ? AdminTrigger.AdminSummonPet : AdminTrigger.AdminSummonUnit;
    return new RequestTriggerAdmin
    {
      Event = th,
      SubParam = unitId
    };
  }
}
