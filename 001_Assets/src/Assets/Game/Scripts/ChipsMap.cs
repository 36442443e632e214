/*
 * Grid of chips addressed either by x, y or by a two-digit index whose tens digit is the column
 * plus one and units digit the row plus one; index 23 maps to x = 1, y = 2.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChipsMap
{
	private Chip[,] _map;
	private int _width;
	private int _height;

	public ChipsMap(int width, int height)
	{
		_width = width;
		_height = height;
		_map = new Chip[_width, _height];
	}

	/// <summary>
	/// The cell comes from the chip's own index.
	/// </summary>
	public void setChip(Chip chip)
	{
		int x = chip.index / 10 - 1;
		int y = chip.index % 10 - 1;
		_map[x, y] = chip;
	}

	public void clearChip(int index)
	{
		int x = index / 10 - 1;
		int y = index % 10 - 1;
		_map[x, y] = null;
	}


	public Chip getChip(int index)
	{
		int x = index / 10 - 1;
		int y = index % 10 - 1;
		Chip chip = _map[x, y];
		// Logs when the cell holds a chip whose index differs from the one asked for.
		if (chip != null && chip.index != index)
		{
			Debug.LogErrorFormat("chip index mismatch: chip = (x: {0}, y: {1}, index: {2}), index searched = {3}", x, y, chip.index, index); 
		}
		return chip;
	}

	public Chip this[int x, int y]
	{
		get { return _map[x,y]; }
		set { _map[x,y] = value; }
	}

	/// <summary>
	/// Positions are truncated to integer cells and mapped to the index of the chip there.
	/// </summary>
	public List<int> chipPositionsToIndexes(List<Vector2> positions) {
		var result = new List<int>(positions.Count);
		for (int i = 0; i < positions.Count; i++)
		{
			Chip chip = _map[(int)positions[i].x, (int)positions[i].y];
			result.Add(chip.index);
		}
		return result;
	}
}
