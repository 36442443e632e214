/*
 * Player slot for a remote player; adds nothing to its base.
 */
using taltalia.model;
using taltalia.field;


using UnityEngine;

public class RemotePlayerSlot : PlayerSlot {
    public RemotePlayerSlot(SharedArmy player, GameObject playerView, BeardmanGameField map) : base(player, playerView, map) {
    }
}
