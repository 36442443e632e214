/*
 * WheelTab variant that passes 5 to the base constructor; its Update does nothing.
 */
using UnityEngine;

public class RigthWheelTab : WheelTab
{
	public RigthWheelTab() : base(5) {}

	void Update()
	{
	}
}
