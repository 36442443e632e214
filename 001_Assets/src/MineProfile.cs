/*
 * Tracks a resource mine's level and stored amount and drives production through a repeating
 * TimeManager slot keyed by the level id. Each completed slot adds quantity for every elapsed
 * loop, up to the level's capacity, and schedules the rest of the current loop. The timer stops
 * once the store is full, and collect or upgrade restarts it. checkProgress is the entry point
 * after loading: it resumes a running slot or settles one that finished in the meantime.
 */
using UnityEngine;
using taltalia.enums;

public class MineProfile
{
	public readonly int levelId;
	public readonly MineInfo info;
	private ResourceKind upgradeResourceKind;

	public event MineProfileEventHandler OnChange;
	public event MineProfileEventHandler OnLevelChange;
	public event MineProfileEventHandler OnCollectedChange;
	public class JSONTemplate
	{
		public int id;
		public int lv;
		public int cl;
	}

	private int mCollected;
	private int mLevel = 1;

	private string timeSlotId { get { return "Mine" + levelId + ".mining"; } }

	public TimeSlot timeSlot
	{
		get { return TimeManager.instance.GetSlot(timeSlotId); }
	}

	public MineProfile(int levelId, MineInfo info, ResourceKind upgradeResourceKind)
	{
		this.levelId = levelId;
		this.info = info;
		this.upgradeResourceKind = upgradeResourceKind;
	}

	public MineInfo.MineUpgrade actualUpgrade
	{
		get
		{
			return getUpgrade(level);
		}
	}

	public MineInfo.MineUpgrade getUpgrade(int level)
	{
		return info.upgrades[level-1];
	}
	
	public int maxLevel
	{
		get
		{
			return info.upgrades.Length;
		}
	}

	public ResourceCount upgradePrice
	{ 
		get
		{
			return new ResourceCount(upgradeResourceKind, (int)actualUpgrade.price);
		} 
	}

	public ResourceKind mineResource { get { return info.resourceKind; } }
	
	private bool isFull { get { return mCollected >= actualUpgrade.capacity; } }
	public bool isMiningNow { get { return timeSlot != null; } }

	public bool canCollect { get { return mCollected > 0; } }

	private int currentMiningDuration { get { return (int)actualUpgrade.time; } }

	public int level
	{
		get
		{
			return mLevel;
		}

		set
		{
			if (mLevel != value)
			{
				mLevel = value;

				if (OnChange != null) OnChange(this);
				if (OnLevelChange != null) OnLevelChange(this);
			}
		}
	}

	public int collected
	{ 
		get
		{
			return mCollected;
		}

		set
		{
			mCollected = value;

			if (OnChange != null) OnChange(this);
			if (OnCollectedChange != null) OnCollectedChange(this);
		}
	}

	private bool canUpgrade
	{
		get
		{
			return level < maxLevel;
		}
	}

	public void upgrade()
	{
		if (canUpgrade)
		{
			level++;
			
			// A higher level may raise capacity, so a full mine may resume mining.
			checkForMiningMore();
		}
	}

	public void collect()
	{
		if (canCollect)
		{		
			Profile.instance.AddResource(info.resourceKind, collected);
			collected = 0;

			checkForMiningMore();
		}
	}

	private void checkForMiningMore()
	{
		if (!isFull && !isMiningNow)
		{
			startMining();
		}
	}

	public void checkProgress()
	{
		TimeSlot slot = TimeManager.instance.GetSlot(timeSlotId);
		if (slot == null)
		{
			slot = TimeManager.instance.GetArchiveSlot(timeSlotId);
			if (slot != null) processCompletedSlot(slot);
			else startMineTimer(currentMiningDuration);
		}
		else slot.OnComplete += OnTimerComplete;
	}

	private void processCompletedSlot(TimeSlot slot)
	{
		long totalSeconds;
		// A slot overdue by more than two seconds is credited for all the time since it started;
		// otherwise it counts as exactly one loop.
		if (slot.restSeconds < -2) totalSeconds = (long)(TimeManager.instance.currentTime-slot.startTime).TotalSeconds;
		else totalSeconds = currentMiningDuration;
		int completedLoops = (int)(totalSeconds / currentMiningDuration);

		if (collected < actualUpgrade.capacity)
		{
			collected = Mathf.Min(collected + (int)(completedLoops * actualUpgrade.quantity), (int)actualUpgrade.capacity);
		}

		// Schedules what is left of the running loop: a 60 s duration with 150 s elapsed gives 2
		// loops and a 30 s timer, while an exact multiple gives a full 60 s.
		int rest = (int)(currentMiningDuration-totalSeconds%currentMiningDuration);
		startMineTimer(rest);
	}

	private void startMineTimer(int duration=0)
	{
		// A full mine gets no timer, so mining pauses until collect or upgrade calls
		// checkForMiningMore.
		if (isFull) return;

		if (duration == 0) duration = currentMiningDuration;
		TimeSlot slot = TimeManager.instance.AddSlot(timeSlotId, duration);	
		slot.OnComplete += OnTimerComplete;
	}

	public void startMining()
	{
		TimeSlot slot = TimeManager.instance.GetSlot(timeSlotId);
		// Cancels any existing slot first so only one slot with this key runs.
		if (slot != null) slot.Cancel();
		startMineTimer(0);
	}

	public void stopMining()
	{
		TimeSlot slot = TimeManager.instance.GetSlot(timeSlotId);
		if (slot != null) slot.Cancel();
	}

	private void OnTimerComplete(TimeSlot slot)
	{
		processCompletedSlot(slot);
	}

	public void UnpdateFromJSONTemplate(JSONTemplate template)
	{
		mLevel = template.lv;
		mCollected = template.cl;
	}

	public JSONTemplate GetJSONTemplate()
	{
		return new JSONTemplate()
		{
			id = levelId,
			lv = mLevel,
			cl = mCollected,
		};
	}
}
