using taltalia.consts;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data.u.client;
using UnityEngine;

public class HumanPlayerView : SimplePlayerView {
}
