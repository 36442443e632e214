/*
 * Tallies spawns per move against a limit fetched once at construction; Reset clears the tally for
 * the next move.
 */
using UnityEngine;

public class WarriorsCounter {


    int _spawnedPerMove = 0;
	int _maxCount = Info.GetUnitsModeLimit();

	public void Reset()
	{
		_spawnedPerMove = 0;
	}
	
	public void Increase()
	{
		_spawnedPerMove++;
	}
	
	public int GetData()
	{
		return _spawnedPerMove;
	}
	
	public bool IsMax()
	{
		return _spawnedPerMove >= _maxCount;
	}
	
}
