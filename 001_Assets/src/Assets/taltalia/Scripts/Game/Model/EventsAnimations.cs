/*
 * Component that only exposes a public BaseUnit reference to other code.
 */
using UnityEngine;

public class EventsAnimations : MonoBehaviour  
{
	public BaseUnit unit;
}
