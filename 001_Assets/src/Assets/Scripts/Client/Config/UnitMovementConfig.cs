/*
 * One unit's movement entry from the JSON config, looked up by id.
 */
using UnityEngine;

public class UnitMovementConfig
{
	public int id;

	public float MaxSpeed;

	public float Velocity;

	public override string ToString ()
	{
		return "MaxSpeed:"+MaxSpeed+", Velocity:"+Velocity;
	}
}
