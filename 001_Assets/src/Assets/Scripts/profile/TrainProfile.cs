/*
 * Keeps a saved queue of units in training, each tied to a countdown slot from TimeManager.
 * Adding, cancelling or early finishing changes the pool, raises the matching event and calls
 * Save, and so does a slot running out. Save writes the whole pool as JSON to PlayerPrefs. The
 * constructor rebuilds the pool from that JSON and reattaches OnSlotComplete to each slot. When a
 * unit finishes, the matching entry in Profile.instance.units gains one to its count, so init must
 * run after Profile and TimeManager exist.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public delegate void TrainProfileUnitAction(UnitProfile unitProfile);

public class TrainProfile
{
	/// <summary>
	/// Each event starts with an empty handler, so Invoke still works when nobody has subscribed.
	/// </summary>
	public event TrainProfileUnitAction OnUnitCancelTraining = delegate(UnitProfile a)
	{
	};

	public event TrainProfileUnitAction OnUnitStartTraining = delegate(UnitProfile a)
	{
	};

	public event TrainProfileUnitAction OnUnitFninshTraining = delegate(UnitProfile a)
	{
	};

	public event TrainProfileUnitAction OnUnitAddedToTrainingQueue = delegate(UnitProfile a)
	{
	};

	public class JSONTemplate
	{
		public UnitProfile.TrainedJSONTemplate[] trainProfiles;
	}

	private const string TRAIN_PROFILE_KEY = "TrainProfile";

	private const string TRAIN_TIME_SLOT_ID = "ITS_MY_TRAIN_SLOT";

	/// <summary>
	/// New entries are appended at the end, and the reverse scans below treat the last match as the
	/// most recently queued.
	/// </summary>
	private List<UnitProfile> _trainingPool = new List<UnitProfile>();

	public List<UnitProfile> TrainingPool
	{
		get
		{
			return _trainingPool;
		}
	}

	private static TrainProfile __instance = null;

	public static TrainProfile Instance
	{
		get
		{
			return TrainProfile.__instance;
		}
	}

	public static void init()
	{
		TrainProfile.__instance = new TrainProfile();
	}

	public TrainProfile()
	{
		// With no saved key the pool stays empty.
		if (!PlayerPrefs.HasKey("TrainProfile"))
		{
			return;
		}
		// A failure while parsing or looking up an entry is logged and stops loading, but entries
		// added before it are kept.
		try
		{
			string json = PlayerPrefs.GetString("TrainProfile");
			JSONTemplate jSONTemplate = JsonMapper.ToObject<JSONTemplate>(json);
			for (int i = 0; i < jSONTemplate.trainProfiles.Length; i++)
			{
				UnitProfile.TrainedJSONTemplate trainedJSONTemplate = jSONTemplate.trainProfiles[i];
				UnitInfo data = Profile.instance.GetUnitById(trainedJSONTemplate.id)._data;
				UnitProfile unitProfile = new UnitProfile(data);
				// Handlers are not part of the saved data, so each loaded slot is subscribed again
				// here.
				TimeSlot slot = TimeManager.instance.GetSlot(jSONTemplate.trainProfiles[i].tsId);
				slot.OnComplete += OnSlotComplete;
				unitProfile.timeSlot = slot;
				_trainingPool.Add(unitProfile);
			}
		}
		catch (Exception exception)
		{
			Debug.LogException(exception);
		}
	}

	/// <summary>
	/// Save then stores an empty array under the key that was just deleted.
	/// </summary>
	public void Reset()
	{
		_trainingPool = new List<UnitProfile>();
		PlayerPrefs.DeleteKey("TrainProfile");
		Save();
	}

	/// <summary>
	/// Capacity is per race but the counts are per unit id. Example: capacity 10, 3 of this unit in
	/// training and a count of 4 give 3 free places. The result can go negative.
	/// </summary>
	public int GetAvailableUnitsCount(UnitProfile unitProfile)
	{
		int capacity = Profile.instance.tavern.GetCapacity(unitProfile.Race);
		int trainingUnitsCount = GetTrainingUnitsCount(unitProfile);
		int trainedUnitsCount = GetTrainedUnitsCount(unitProfile);
		return capacity - (trainedUnitsCount + trainingUnitsCount);
	}

	public bool IsMaxSizeOrdered(UnitProfile unitProfile)
	{
		return GetAvailableUnitsCount(unitProfile) < 1;
	}

	public UnitProfile[] GetTrainingUnitsByRace(RaceKind unitRace)
	{
		List<UnitProfile> list = new List<UnitProfile>();
		foreach (UnitProfile item in _trainingPool)
		{
			if (item._data.Race == unitRace)
			{
				list.Add(item);
			}
		}
		return list.ToArray();
	}

	public void AddUnitToTraining(UnitProfile unitProfile, int count)
	{
		// The id joins the prefix, unit id, time, frame number and count, so two calls in the same
		// frame still differ when count differs.
		string id = "ITS_MY_TRAIN_SLOT" + unitProfile.Id.ToString() + Time.time.ToString() + Time.frameCount.ToString() + count.ToString();
		UnitProfile item = new UnitProfile(unitProfile._data);
		// The duration is training time plus the seconds left on the slot named exactly by the
		// prefix, or 0 if there is none; with TrainingTime 30 and no such slot the unit takes 30
		// seconds.
		int restTime = GetRestTime();
		// This event fires before the new entry has its slot assigned.
		OnUnitStartTraining.Invoke(item);
		item.timeSlot = TimeManager.instance.AddSlot(id, (int)unitProfile._data.TrainingTime + restTime);
		item.timeSlot.OnComplete += OnSlotComplete;
		_trainingPool.Add(item);
		OnUnitAddedToTrainingQueue.Invoke(item);
		Save();
	}

	public int GetTrainingUnitsCount(UnitProfile unitProfile)
	{
		int count = 0;
		foreach (UnitProfile item in _trainingPool)
		{
			if (item._data.Id == unitProfile._data.Id)
			{
				count++;
			}
		}
		return count;
	}

	public void CancelTraining(UnitProfile unitProfile, int count)
	{
		// Each call removes one entry, so count calls cancel count units.
		if (count > 1)
		{
			CancelTraining(unitProfile, count - 1); // the others of the count, the last ones first
		}
		// The pool must hold a unit with this id.
		UnitProfile lastUnitProfielOfType = GetLastUnitProfielOfType(unitProfile.Id);
		int restSeconds = lastUnitProfielOfType.timeSlot.restSeconds;
		lastUnitProfielOfType.timeSlot.Cancel();
		DeleteTimeSlot(lastUnitProfielOfType.timeSlot);
		_trainingPool.Remove(lastUnitProfielOfType);
		// Every remaining entry gets a new slot with the same id and its time left reduced by the
		// cancelled unit's time left. For example, 50 seconds left minus 20 gives 40.
		foreach (UnitProfile item in _trainingPool)
		{
			int newRestSeconds = item.timeSlot.restSeconds - restSeconds;
			string id = item.timeSlot.id;
			TimeSlot slot = TimeManager.instance.AddSlot(id, newRestSeconds);
			DeleteTimeSlot(item.timeSlot);
			item.timeSlot = slot;
			slot.OnComplete += OnSlotComplete;
		}
		Save();
		OnUnitCancelTraining.Invoke(lastUnitProfielOfType);
	}

	/// <summary>
	/// Scanning from the end returns the newest queued unit with this id, or null if there is none.
	/// </summary>
	private UnitProfile GetLastUnitProfielOfType(int id)
	{
		for (int i = _trainingPool.Count - 1; i >= 0; i--)
		{
			if (_trainingPool[i].Id == id)
			{
				return _trainingPool[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The trained count comes from the given profile's count field, not from the pool.
	/// </summary>
	public int GetTrainedUnitsCount(UnitProfile unitProfile)
	{
		return unitProfile.count;
	}

	public void FinishTrainImmediately(UnitProfile unitProfile, int count)
	{
		// Walking backward lets entries be removed without skipping unvisited ones. The newest
		// matches finish first, until count reaches zero or no match is left.
		for (int i = _trainingPool.Count - 1; i >= 0 && count > 0; i--)
		{
			UnitProfile trainedUnit = _trainingPool[i];
			if (trainedUnit.Id != unitProfile.Id)
			{
				continue;
			}
			count--;
			IncreaseUnitsCount(trainedUnit);
			DeleteTimeSlot(trainedUnit.timeSlot);
			_trainingPool.Remove(trainedUnit);
			Save();
			OnUnitFninshTraining.Invoke(trainedUnit);
		}
	}

	/// <summary>
	/// The finished unit is found by matching slot id.
	/// </summary>
	private void OnSlotComplete(TimeSlot slot)
	{
		UnitProfile profileBySlot = GetProfileBySlot(slot);
		IncreaseUnitsCount(profileBySlot);
		DeleteTimeSlot(slot);
		_trainingPool.Remove(profileBySlot);
		Save();
		OnUnitFninshTraining.Invoke(profileBySlot);
	}

	/// <summary>
	/// This only detaches OnSlotComplete and makes no TimeManager call.
	/// </summary>
	private void DeleteTimeSlot(TimeSlot slot)
	{
		if (slot != null)
		{
			slot.OnComplete -= OnSlotComplete;
			slot = null;
		}
	}

	private UnitProfile GetProfileBySlot(TimeSlot timeSlot)
	{
		for (int i = 0; i < _trainingPool.Count; i++)
		{
			if (string.Equals(_trainingPool[i].timeSlot.id, timeSlot.id))
			{
				return _trainingPool[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the matching unit with the fewest seconds left, or null. On a tie the earlier entry
	/// wins.
	/// </summary>
	public UnitProfile findFirstTrainingUnit(int unitID)
	{
		UnitProfile unitProfile = null;
		int minRestSeconds = int.MaxValue;
		for (int i = 0; i < _trainingPool.Count; i++)
		{
			if (unitID != _trainingPool[i].Id)
			{
				continue;
			}
			UnitProfile trainingUnit = _trainingPool[i];
			int restSeconds = trainingUnit.timeSlot.restSeconds;
			if (restSeconds < minRestSeconds)
			{
				minRestSeconds = restSeconds;
				unitProfile = trainingUnit;
			}
		}
		return unitProfile;
	}

	/// <summary>
	/// The whole pool is rewritten each time, one GetTrainerJSONTemplate entry per unit, and the
	/// constructor reads these back by id and tsId.
	/// </summary>
	private void Save()
	{
		JSONTemplate jSONTemplate = new JSONTemplate();
		jSONTemplate.trainProfiles = new UnitProfile.TrainedJSONTemplate[_trainingPool.Count];
		for (int i = 0; i < jSONTemplate.trainProfiles.Length; i++)
		{
			jSONTemplate.trainProfiles[i] = _trainingPool[i].GetTrainerJSONTemplate();
		}
		string value = JsonMapper.ToJson(jSONTemplate);
		PlayerPrefs.SetString("TrainProfile", value);
	}

	private int GetTrainedUnitsCountByRace(RaceKind unitRace)
	{
		int count = 0;
		foreach (UnitProfile unit in Profile.instance.units)
		{
			if (unit._data.Race == unitRace)
			{
				count += unit.count;
			}
		}
		return count;
	}

	/// <summary>
	/// Every profile unit with this id is incremented, not only the first.
	/// </summary>
	private void IncreaseUnitsCount(UnitProfile profile)
	{
		foreach (UnitProfile unit in Profile.instance.units)
		{
			if (unit.Id == profile.Id)
			{
				unit.count++;
			}
		}
	}

	private int GetRestTime()
	{
		TimeSlot slot = TimeManager.instance.GetSlot("ITS_MY_TRAIN_SLOT");
		if (slot != null)
		{
			return slot.restSeconds;
		}
		return 0;
	}
}
