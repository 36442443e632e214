/*
 * Turns a network chest event into game actions. PickUp gives the chest to the carrier and enables
 * its attack, Used consumes it and adds one reward chest, Drop changes nothing, and other types
 * are logged.
 */
using UnityEngine;

using taltalia.network.data;

public static class ChestLogicHandler
{
	public static void processChestEvent(ChestUnitData x, ChestMapAbility chest, DynamicUnit carrier, Game game)
	{
		switch(x.Type)
		{
			case taltalia.enums.ChestUnitEventType.PickUp:
				chest.collectChest(carrier);
				carrier.enableAttack();
                break;
			case taltalia.enums.ChestUnitEventType.Drop:
                break;
			case taltalia.enums.ChestUnitEventType.Used:
				chest.useChest(carrier);
				game.AddRewardChest(1);
                break;
			default:
				Debug.LogError("unknown ChestUnitEventType: " + x.Type);
                break;
		}

	}

}
