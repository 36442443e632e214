/*
 * Adds a predicate-based element count to a list of reel entries, used to cap how many copies get
 * placed.
 */
using System.Collections.Generic;
using System;

public class ReelItemList<T> : List<T> where T : RuneReelInfo {
	
	public ReelItemList() : base() {}
	public ReelItemList(IEnumerable<T> collection) : base(collection) {}

	public int CountOf(Predicate<T> predicate) {
		int result = 0;
		ForEach (a => {
			if(predicate(a))
				result++;
		});
		return result;
	}
}
