/*
 * Defines the commands a DynamicUnit exchanges over the network. Each command carries its owner's
 * instance id and a packet index, and start or forceExecute dispatches it to the unit or to one of
 * the unit's ability components. DynamicUnitCommandDeserializer builds commands from received
 * attack-result and custom-event data, and DynamicUnitCommandSerializer turns outgoing commands
 * into request data through CommandFactory. Positions travel as fixed-point integers scaled by
 * 65536. The request-ability types do not override start, so starting them does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using taltalia.network;
using taltalia.network.data;
using taltalia.interfaces;
using taltalia.enums;

namespace Assets.Scripts.Game.Warriors.Commands {
	class DynamicUnitCommandBecameMouse {

	}

	class DynamicUnitCommandBecameCheese {

	}
}

public class DynamicUnitCommand
{
	/// <summary>
	/// Instance id of the unit the command belongs to; the serializer sends it as the requesting
	/// unit's id.
	/// </summary>
	public int ownerInstanceId;
	/// <summary>
	/// Index of the packet a received command arrived in, set by the deserializer.
	/// </summary>
	public int packetIndex;

	public void setOwnerInstanceId(int ownerInstanceId)
	{
		this.ownerInstanceId = ownerInstanceId;
	}

	public void setPacketIndex(int packetIndex)
	{
		this.packetIndex = packetIndex;
	}

	/// <summary>
	/// The base start and forceExecute do nothing, so subclasses that do not override them are
	/// inert when executed.
	/// </summary>
	public virtual void start(DynamicUnit unit)
	{
	}

	public virtual void forceExecute(DynamicUnit unit)
	{
	}
}

public class DynamicUnitCommandAttack : DynamicUnitCommand
{
	public readonly int enemyInstanceId;
	public readonly bool isEvaded;
	public readonly bool isCrit;

	/// <summary>
	/// Target health reported after the attack; stays 0 for attack commands created locally as
	/// requests.
	/// </summary>
	public float hpAfterAttack = 0;
	public List<taltalia.abilities.events.AbilityEvent> abilities;

	public AttackType attackType;
	public bool isExecuted = false;

	/// <summary>
	/// Outgoing request constructor: only the target and the attack type are set, and evade, crit,
	/// hp and abilities keep their defaults.
	/// </summary>
	public DynamicUnitCommandAttack(int enemyInstanceId, AttackType attackType)
	{
		this.enemyInstanceId = enemyInstanceId;
		this.attackType = attackType;
	}

	/// <summary>
	/// Constructor for a received attack result; attackType keeps its default value.
	/// </summary>
	public DynamicUnitCommandAttack(int enemyInstanceId, float hp, List<taltalia.abilities.events.AbilityEvent> abilities, bool isEvaded, bool isCrit)
	{
		this.enemyInstanceId = enemyInstanceId;
		hpAfterAttack = hp;
		this.abilities = abilities;
		this.isEvaded = isEvaded;
		this.isCrit = isCrit;
	}

	override public void start(DynamicUnit unit)
	{
		unit.executeCommand(this);
	}

	override public void forceExecute(DynamicUnit unit)
	{
		unit.forceExecuteCommand(this);
	}
}

public class DynamicUnitCommandCheeseLevitation : DynamicUnitCommand
{
	public readonly int enemyInstanceId;
	public DynamicUnitCommandCheeseLevitation(int enemyInstanceId)
	{
		this.enemyInstanceId = enemyInstanceId;
	}

	override public void start(DynamicUnit unit)
	{
		// Dispatched to the unit's Parot component rather than to the unit itself.
		unit.GetComponent<global::Parot>().executeAbility(this);
	}
}

public class DynamicUnitCommandDeleteUnit : DynamicUnitCommand
{
	public DynamicUnitCommandDeleteUnit() {

	}
	override public void start(DynamicUnit unit)
	{
		unit.GetComponent<DynamicUnit>().executeCommand(this);
	}
}

public class DynamicUnitCommandChangeState : DynamicUnitCommand
{
	public readonly UnitState state;
	public DynamicUnitCommandChangeState(UnitState state)
	{
		this.state = state;
	}

	override public void start(DynamicUnit unit)
	{
		unit.setState(state);
	}
}

public class DynamicUnitCommandGiveBeer : DynamicUnitCommand
{
	public readonly int targetInstanceId;
	public DynamicUnitCommandGiveBeer(int targetInstanceId)
	{
		this.targetInstanceId = targetInstanceId;
	}

	override public void start(DynamicUnit unit)
	{
		// Dispatched to the unit's BearAllAbility component.
		unit.GetComponent<BearAllAbility>().giveBeerToUnit(this);
	}
}

public class DynamicUnitCommandResetUnit : DynamicUnitCommand
{
	public DynamicUnitCommandResetUnit()
	{
	}

	override public void start(DynamicUnit unit)
	{
		unit.resetUnit();
	}
}

public class DynamicUnitCommandSyncPosition : DynamicUnitCommand
{
	public readonly float position;
	public DynamicUnitCommandSyncPosition(float position)
	{
		this.position = position;
	}

	override public void start(DynamicUnit unit)
	{
		var sUnit = unit as SimpleUnit;
		// Only a SimpleUnit can sync its position; any other unit logs an error and ignores the
		// command.
		if(sUnit != null)
			sUnit.syncPosition(position);
		else
			Debug.LogError("not SimpleUnit");
	}
}

public class DynamicUnitCommandDeserializer {

	public static DynamicUnitCommand createCommand(UnitAttackResultData x, int packetIndex)
	{
		// The attacker becomes the command's owner, and the server's HP value is cast to float.
		var command = new DynamicUnitCommandAttack(x.TargetID, (float)x.HP, x.Abilities, x.Evaded, x.Crit);
		command.setOwnerInstanceId(x.AttackerID);
		command.setPacketIndex(packetIndex);

		return command;
	}

	public static DynamicUnitCommand createDeleteUnitCommand(int unitId, int packetIndex)
	{
		DynamicUnitCommandDeleteUnit x = new DynamicUnitCommandDeleteUnit();
		x.setOwnerInstanceId(unitId);
		x.setPacketIndex(packetIndex);
		return x;
	}

	public static DynamicUnitCommand createCommand(UnitCustomEventData x, int packetIndex)
	{
		var targetInstanceId = x.TargetID;
		// Param's meaning depends on the event: setState reads it as a UnitState value and
		// syncPosition as a fixed-point position. The target id is read by giveBeer, targetSync
		// and tunnelTrigger.
		var arg1 = x.Param;

		DynamicUnitCommand command = null;

		switch ((UnitCustomEvent) x.EventID)
		{
		case UnitCustomEvent.setState: 	    command = new DynamicUnitCommandChangeState((UnitState) arg1); break;
		case UnitCustomEvent.giveBeer: 	    command = new DynamicUnitCommandGiveBeer(targetInstanceId); break;
		// For example, a param of 98304 divided by 65536 gives a position of 1.5.
		case UnitCustomEvent.syncPosition:  command = new DynamicUnitCommandSyncPosition(arg1 / 65536f); break;
		case UnitCustomEvent.targetSync:    command = new DynamicUnitCommandSyncTarget(targetInstanceId); break;
		case UnitCustomEvent.tunnelTrigger: command = new DynamicUnitCommandTunnelEnterTrigger(targetInstanceId); break;
		}

		if(command != null)
		{
			command.setOwnerInstanceId(x.UnitID);
			command.setPacketIndex(packetIndex);
			return command;
		}

		// An unrecognised event id yields null after a log, so the caller receives no command.
		Debug.Log("unknown RequestUnitAbility command");
		return null;
	}
}

public class DynamicUnitCommandRequestAbility : DynamicUnitCommand
{
	public readonly int abilityId;
	public readonly List<taltalia.model.SharedUnitTarget> targets;
	public readonly int SubID;
	/// <summary>
	/// This constructor sends an empty target list and a SubID of 0.
	/// </summary>
	public DynamicUnitCommandRequestAbility(int abilityId) : this(abilityId, new List<taltalia.model.SharedUnitTarget>())
	{
	}

	public DynamicUnitCommandRequestAbility(int abilityId, List<taltalia.model.SharedUnitTarget> targets, int SubID = 0)
	{
		this.abilityId = abilityId;
		this.targets = targets;
		this.SubID = SubID;
	}
}

public class DynamicUnitCommandRequestHeroAbility : DynamicUnitCommand
{
	public readonly int abilityId;
	public readonly List<taltalia.model.SharedUnitTarget> targets;
	public readonly int SubID;
	public DynamicUnitCommandRequestHeroAbility(int abilityId, List<taltalia.model.SharedUnitTarget> targets, int SubID = 0)
	{
		this.abilityId = abilityId;
		this.targets = targets;
		this.SubID = SubID;
	}
}

public class DynamicUnitCommandRequestPetAbility : DynamicUnitCommand
{
	public readonly int abilityId;
	public readonly List<taltalia.model.SharedUnitTarget> targets;
	public readonly int SubID;
	public DynamicUnitCommandRequestPetAbility(int abilityId, List<taltalia.model.SharedUnitTarget> targets, int SubID = 0)
	{
		this.abilityId = abilityId;
		this.targets = targets;
		this.SubID = SubID;
	}
}

public class DynamicUnitCommandRequestAbilityDirect : DynamicUnitCommand
{
	public readonly int abilityId;
	public readonly List<taltalia.model.SharedUnitTarget> targets;
	public DynamicUnitCommandRequestAbilityDirect(int abilityId, List<taltalia.model.SharedUnitTarget> targets)
	{
		this.abilityId = abilityId;
		this.targets = targets;
	}
}

public class DynamicUnitCommandRequestHeroAbilityStop : DynamicUnitCommand
{
	public readonly int abilityId;
	public readonly taltalia.model.SharedUnitTarget target;
	public DynamicUnitCommandRequestHeroAbilityStop(int abilityId, taltalia.model.SharedUnitTarget target)
	{
		this.abilityId = abilityId;
		this.target = target;
	}
}

public class DynamicUnitCommandSerializer
{
	public static IData createCommnad(DynamicUnitCommand cmd)
	{
		var unitId = cmd.ownerInstanceId;

		if(cmd is DynamicUnitCommandAttack)
		{
			var x = cmd as DynamicUnitCommandAttack;
			return CommandFactory.requestUnitAttack(unitId, x.enemyInstanceId, x.attackType);
		}
		else if(cmd is DynamicUnitCommandRequestAbility)
		{
			var x = cmd as DynamicUnitCommandRequestAbility;
			return CommandFactory.requestUnitAbility(unitId, x.abilityId, x.targets, x.SubID);
		}
		else if(cmd is DynamicUnitCommandRequestAbilityDirect)
		{
			var x = cmd as DynamicUnitCommandRequestAbilityDirect;
			return CommandFactory.requestUnitAbilityDirect(x.abilityId, x.targets);
		}
		else if(cmd is DynamicUnitCommandSyncPosition)
		{
			var x = cmd as DynamicUnitCommandSyncPosition;
			// The position is encoded by multiplying by 65536, adding 0.5 and truncating. For
			// example, 1.5 becomes 98304.5 and then 98304, which the deserializer divides back to
			// 1.5.
			return CommandFactory.requestUnitCustomEvent(unitId, (int) UnitCustomEvent.syncPosition, 0, (int) (x.position * 65536f + 0.5f));
		}
		else if(cmd is DynamicUnitCommandSyncTarget)
		{
			var x = cmd as DynamicUnitCommandSyncTarget;
			return CommandFactory.requestUnitCustomEvent(unitId, (int) UnitCustomEvent.targetSync, x.targetInstanceID, 0);
		}
		else if(cmd is DynamicUnitCommandChangeState)
		{
			var x = cmd as DynamicUnitCommandChangeState;
			// The state travels as its enum integer in the param slot, with a target of 0.
			return CommandFactory.requestUnitCustomEvent(unitId, (int) UnitCustomEvent.setState, 0, (int) x.state);
		}
		else if(cmd is DynamicUnitCommandGiveBeer)
		{
			var x = cmd as DynamicUnitCommandGiveBeer;
			return CommandFactory.requestUnitCustomEvent(unitId, (int) UnitCustomEvent.giveBeer, x.targetInstanceId, 0);
		}
		else if(cmd is DynamicUnitCommandRequestHeroAbility)
		{
			var x = cmd as DynamicUnitCommandRequestHeroAbility;
			return CommandFactory.requestHeroAbility(x.abilityId, x.targets, x.SubID);
		}
		else if(cmd is DynamicUnitCommandRequestHeroAbilityStop)
		{
			var x = cmd as DynamicUnitCommandRequestHeroAbilityStop;
			return CommandFactory.requestHeroAbilityStop(x.abilityId, x.target);
		}
		else if(cmd is DynamicUnitCommandTunnelEnterTrigger)
		{
			var x = cmd as DynamicUnitCommandTunnelEnterTrigger;
			return CommandFactory.requestUnitCustomEvent(unitId, (int) UnitCustomEvent.tunnelTrigger, x.targetInstanceID, 0);
		}
		else if(cmd is DynamicUnitCommandDeleteUnit) {
			var x = cmd as DynamicUnitCommandDeleteUnit;
			return CommandFactory.requestUnitRemove(unitId);
		}

		// Types with no branch here, such as reset, cheese-levitation and pet-ability commands,
		// log their name and yield null.
		Debug.Log("unknown command: " + cmd.GetType().Name);
		return null;
	}
}
