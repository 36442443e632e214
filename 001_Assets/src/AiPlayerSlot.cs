/*
 * AI players use the base player slot and simple view as they are, with no changes to behaviour.
 */
using UnityEngine;
using taltalia.model;
using taltalia.enums;
using taltalia.@field;
using taltalia.@field.events;

public class AiPlayerSlot : PlayerSlot {
	public AiPlayerSlot(SharedArmy player, GameObject playerView, BeardmanGameField map) : base (player, playerView, map) {
	}
}

public class AiPlayerView : SimplePlayerView {
	public AiPlayerView() {
	}
}
