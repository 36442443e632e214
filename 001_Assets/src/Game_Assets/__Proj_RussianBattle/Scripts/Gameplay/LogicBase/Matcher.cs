/*
 * Finds match chains on the board by depth-first search from every normal chip: a path extends
 * into any unvisited neighbour holding its kind or a non-normal chip, and a path that extends
 * nowhere is kept if it has three or more cells. Neighbours are the four orthogonal cells, or all
 * eight when diagonal matching was set in the chip settings at construction. The search stops once
 * 100 paths are collected.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Matcher
{
	public Game game;
	private bool diagonalMatching;
	Vector2[] deltaPoses = new Vector2[8] {
		new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, -1), new Vector2(-1, 0), // 4 ortho
        new Vector2(1, 1), new Vector2(-1, 1), new Vector2(1, -1), new Vector2(-1, -1)  // 4 diagonal
	};

	public Matcher (Game game)
	{
		this.game = game;
		this.diagonalMatching = ChipsSettings.diagonalMatching;
	}

	public bool HasPathes ()
	{
		return GetPathes ().Count != 0;
	}

	public List<MatchPath> GetPathes ()
	{
		List<MatchPath> pathes = new List<MatchPath> ();

		for (int i = 0 ; i < game.MAP_HEIGHT; i++) {
			for (int j = 0 ; j < game.MAP_WIDTH; j++) {
				var chip = game.map [j, i];
				if (chip.isNormal) {
					var path = new MatchPath (this.game, j, i);
					FindPathes (path, ref pathes);
				}
				if (pathes.Count >= 100) {
					break;
				}
			}
			if (pathes.Count >= 100) {
				break;
			}
		}
		
		return pathes;
	}

	private void FindPathes (MatchPath path, ref List<MatchPath> pathes)
	{
		Vector2 lastPos = path.poses [path.poses.Count - 1];
		
		bool result = false;
		int steps = diagonalMatching ? 8 : 4;
		for (int i = 0; i < steps; i++) {
			Vector2 delta = deltaPoses [i];
			Vector2 newPos = lastPos + delta;

			int x = (int)newPos.x;
			int y = (int)newPos.y;
			
			if (x >= 0 && x < game.MAP_WIDTH
			    && y >= 0 && y < game.MAP_HEIGHT) {
				if (!path.poses.Contains(newPos)) {
					Chip setChip = game.map [x, y];
					if (setChip.kind == path.kind || !setChip.isNormal) {
						MatchPath newPath = new MatchPath (path);
						newPath.AddPos (x, y);
						FindPathes (newPath, ref pathes);
						result = true;

						if (pathes.Count >= 100) {
							break;
						}
					}
				}
			}
		}
		
		// A path that grew into any neighbour is not itself kept; only its dead-end extensions
		// are.
		if (!result && path.poses.Count >= 3) {
			pathes.Add (path);	
		}
	}

}
