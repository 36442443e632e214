/*
 * Adds no members to SimplePlayerView and behaves exactly like it.
 */
using taltalia.enums;
using taltalia.model;
using UnityEngine;

public class HumanPlayerView : SimplePlayerView {
}
