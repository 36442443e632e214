using System.Collections.Generic;

// a delayed call: returns the delay before it runs again, or 0 to run no more

// Runs functors after a delay, counted by the sea battle field's frames (ProcessFunctors).
public class HOFunctorMgr
{
	private class Entry
	{
		public float timeLeft;
		public Func functor;
	}

	private static HOFunctorMgr _instance;
	private readonly List<Entry> _entries = new List<Entry>();

	public static HOFunctorMgr Instance
	{
		get { return _instance ?? (_instance = new HOFunctorMgr()); }
	}

	public void AddFunctor(float delay, Func functor)
	{
		_entries.Add(new Entry { timeLeft = delay, functor = functor });
	}

	public void ProcessFunctors(float deltaTime)
	{
		foreach (Entry entry in _entries.ToArray())
		{
			entry.timeLeft -= deltaTime;
			if (entry.timeLeft > 0f) continue;
			float next = entry.functor(null);
			if (next > 0f) entry.timeLeft = next;
			else _entries.Remove(entry);
		}
	}
}
