/*
 * Marks the child transform of a body part where ShipYardShip attaches the ballista.
 */
using UnityEngine;

public class ShipYardShipPivots : MonoBehaviour
{
	public Transform BalistaRoot;
}
