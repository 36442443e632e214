/*
 * Records one candidate chain on the board: positions in visit order, the chip at each, and the
 * non-normal chips again in bonusChips; the chain's kind is that of its start chip.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchPath
{

	public Game game;
	public ChipKindLocal kind;
	public List<Vector2> poses;
	public List<Chip> chips;
	public List<Chip> bonusChips;

	public MatchPath (Game game, int startX, int startY)
	{
		this.game = game;
		this.poses = new List<Vector2> ();
		this.chips = new List<Chip> ();
		this.bonusChips = new List<Chip> ();
		AddPos (startX, startY);
		this.kind = chips [0].kind;
	}

	public MatchPath (MatchPath path)
	{
		this.game = path.game;
		this.kind = path.kind;
		// Fresh lists, so extending a copy leaves the source path unchanged.
		this.poses = new List<Vector2> (path.poses);
		this.chips = new List<Chip> (path.chips);
		this.bonusChips = new List<Chip> (path.bonusChips);
	}

	public void AddPos (int x, int y)
	{
		this.poses.Add (new Vector2 (x, y));
		Chip chip = game.map [x, y];
		this.chips.Add (chip);
		if (!chip.isNormal) {
			this.bonusChips.Add (chip);
		}
	}

}
