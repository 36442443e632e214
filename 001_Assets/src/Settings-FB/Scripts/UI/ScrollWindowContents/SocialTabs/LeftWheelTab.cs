/*
 * WheelTab variant that passes 9 to the base constructor; its Update does nothing.
 */
using UnityEngine;

public class LeftWheelTab : WheelTab
{
	public LeftWheelTab() : base(9) {}

	void Update()
	{
	}
}
