/*
 * View type for a remote player, with no added behavior.
 */
using UnityEngine;

using taltalia.enums;

public class RemotePlayerView : SimplePlayerView {
    public RemotePlayerView() { }
}
