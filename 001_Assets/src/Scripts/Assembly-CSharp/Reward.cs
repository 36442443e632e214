/*
 * Holds the resource lists given for a win and for a loss, plus their item counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Reward
{
	public readonly List<RewardInfo.RewardResource> win;

	public readonly List<RewardInfo.RewardResource> lose;

	public Reward(List<RewardInfo.RewardResource> win, List<RewardInfo.RewardResource> lose)
	{
		this.win = win;
		this.lose = lose;
	}

	public int WindCount {
		get {
			return this.win.Count;
		}
	}

	public int LoseCount {
		get {
			return this.lose.Count;
		}
	}

	/// <summary>
	/// Sum of both lists, e.g. 2 win and 1 lose entries give 3.
	/// </summary>
	public int RewardCount {
		get {
			return this.WindCount + this.LoseCount;
		}
	}
}
