/*
 * A PlayerSlot with no added behaviour; its constructor forwards all arguments.
 */
using taltalia.field;
using taltalia.model;
using UnityEngine;

public class LocalPlayerSlot : PlayerSlot {
    public LocalPlayerSlot(SharedArmy player, GameObject playerView, BeardmanGameField map) : base(player, playerView, map) {
    }
}
