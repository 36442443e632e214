/*
 * Picks a level and count for each available unit so that their summed power approaches
 * levelTotalPower, and writes the results straight into the passed profiles. A unit that would
 * need more than 50 copies at max level to fill a minimum share counts as weak: it is fixed at max
 * level with 50 copies, and its power is taken off the target. The rest of the target is split
 * into randomised power intervals, one per strong unit. Each unit takes the lowest level from
 * startUnitsLevel at which its interval needs at most 50 copies, and any leftover rolls on to the
 * next unit. Up to five passes then cap any unit above 50 copies and spread its excess over the
 * others.
 */
using System.Text;
using UnityEngine;
using System;

public class RaidQuantityCalculator
{
	private class UnitData
	{
		public BaseUnitProfile profile;

		/// <summary>
		/// Power of one unit at each level, stored at index level-1.
		/// </summary>
		public float[] powers;

		/// <summary>
		/// Copies needed at max level to fill the minimum interval. It is 1000 when max power is
		/// not positive, which always marks the unit as weak.
		/// </summary>
		public int countOnMaxPower;

		public UnitData(BaseUnitProfile profile, float minInterval)
		{
			this.profile = profile;
			calculatePowers();
			float maxPower = powers[powers.Length - 1];
			countOnMaxPower = ((!(maxPower > 0f)) ? 1000 : ((int)(minInterval / maxPower)));
		}

		/// <summary>
		/// Reads TotalPower by setting the profile to each level in turn, then restores the
		/// original level.
		/// </summary>
		private void calculatePowers()
		{
			powers = new float[profile.StatMaxLevel];
			int level = profile.Level;
			for (int i = 1; i <= profile.StatMaxLevel; i++)
			{
				profile.Level = i;
				powers[i - 1] = profile.TotalPower;
			}
			profile.Level = level;
		}

		public void setMaxLevelAndCount()
		{
			if (powers[powers.Length - 1] > 0f)
			{
				profile.count = MAX_UNIT_COUNT;
				profile.Level = profile.StatMaxLevel;
			}
			else
			{
				profile.count = 0;
			}
		}

		public void setCount(int count)
		{
			profile.count = count;
		}

		public float getPowerAll()
		{
			return powers[profile.Level - 1] * (float)profile.count;
		}

		public float getPower()
		{
			return powers[profile.Level - 1];
		}

		/// <summary>
		/// Example: an interval of 1000, with power 10 at level 1 and 25 at level 2, needs 100
		/// copies at level 1, which is over 50, so the unit takes level 2 with 40 copies. At the
		/// top level the count is kept even when it is above 50.
		/// </summary>
		public int fitInInterval(float interval, int startUnitsLevel)
		{
			for (int i = startUnitsLevel; i <= profile.StatMaxLevel; i++)
			{
				float power = powers[i - 1];
				int count = (int)(interval / power);
				if (count <= MAX_UNIT_COUNT || i == profile.StatMaxLevel)
				{
					profile.count = count;
					profile.Level = i;
					break;
				}
			}
			return profile.count;
		}

		public override string ToString()
		{
			float maxPower = powers[powers.Length - 1];
			return string.Format("[UnitData profile={0}, countOnMaxPower={1}, maxPower={2}]", profile, countOnMaxPower, maxPower);
		}
	}

	private const int MAX_UNIT_COUNT = 50;

	private UnitData[] _units;

	private float _levelTotalPower;

	private int _totalUnitCount;

	/// <summary>
	/// The fields are set before initUnits because getMinPowerInterval reads them.
	/// </summary>
	public void GetUnitsQuantity(BaseUnitProfile[] availableUnits, int startUnitsLevel, float levelTotalPower)
	{
		_levelTotalPower = levelTotalPower;
		_totalUnitCount = availableUnits.Length;
		initUnits(availableUnits);
		// After sorting, the indexes below unitsLeft hold the strong units, and only those are
		// given intervals.
		int unitsLeft = separateWeakUnits();
		correctTotalPower(unitsLeft);
		if (unitsLeft != 0)
		{
			float[] intervals = allocateIntervals(unitsLeft);
			calculateQuantities(intervals, startUnitsLevel);
			if (unitsLeft > 1)
			{
				for (int i = 0; i < 5; i++)
				{
					int excessIndex = checkExcess();
					if (excessIndex >= 0)
					{
						reallocateExcess(intervals, excessIndex, unitsLeft);
						calculateQuantities(intervals, startUnitsLevel);
						continue;
					}
					break;
				}
			}
			dumpResults(levelTotalPower);
		}
		else
		{
			Debug.LogErrorFormat("can't to adjust levels. levelTotalPower ({0}) too big and won't be filled. power left={1}", levelTotalPower, _levelTotalPower);
		}
	}

	private void dumpResults(float levelTotalPower)
	{
		StringBuilder stringBuilder = new StringBuilder(256);
		stringBuilder.Append("##header##");
		float totalCalculatedPower = 0f;
		for (int i = 0; i < _units.Length; i++)
		{
			BaseUnitProfile profile = _units[i].profile;
			stringBuilder.AppendLine().AppendFormat("  id={0}, level={1}, count={2}, power={3}, allPower={4}", profile.Id, profile.Level, profile.count, _units[i].getPower(), _units[i].getPowerAll());
			totalCalculatedPower += _units[i].getPowerAll();
		}
		// The header is written last, once the total is known; error is the shortfall as a
		// fraction of the target.
		stringBuilder.Replace("##header##", string.Format("UNIT QUANTITY DUMP: levelTotalPower={0}, totalCalculatedPower={1}, error={2}", levelTotalPower, totalCalculatedPower, (levelTotalPower - totalCalculatedPower) / levelTotalPower));
		Debug.Log(stringBuilder.ToString());
	}

	/// <summary>
	/// Example: 60 copies of power 10 give 100 excess power. The unit is capped at 50, and with 3
	/// strong units each of the other two intervals gains 50. This runs only when unitsLeft is
	/// above 1, so the divisor is never zero.
	/// </summary>
	private void reallocateExcess(float[] intervals, int excessIndex, int unitsLeft)
	{
		int excessCount = _units[excessIndex].profile.count - MAX_UNIT_COUNT;
		float excessPower = (float)excessCount * _units[excessIndex].getPower();
		intervals[excessIndex] -= excessPower;
		_units[excessIndex].setCount(MAX_UNIT_COUNT);
		excessPower /= (float)(unitsLeft - 1);
		for (int i = 0; i < unitsLeft; i++)
		{
			if (i != excessIndex)
			{
				intervals[i] += excessPower;
			}
		}
	}

	/// <summary>
	/// Works on a copy of the intervals, so each pass starts again from the caller's values.
	/// </summary>
	private void calculateQuantities(float[] powerIntervals, int startUnitsLevel)
	{
		int unitCount = powerIntervals.Length;
		float[] intervals = new float[unitCount];
		Array.Copy(powerIntervals, intervals, unitCount);
		int totalCount = 0;
		for (int i = 0; i < unitCount; i++)
		{
			int count = _units[i].fitInInterval(intervals[i], startUnitsLevel);
			totalCount += count;
			if (i >= unitCount - 1)
			{
				continue;
			}
			if (count > 0)
			{
				// The unused part of the interval, its power minus count times unit power, is
				// carried into the next unit's interval.
				intervals[i + 1] += intervals[i] - _units[i].getPowerAll();
				continue;
			}
			if (i < unitCount - 1)
			{
				// A unit that fits zero copies takes over the next interval, and the later
				// intervals shift down one place. The last unit in range is set to count 0 and
				// dropped, and the same index is retried with the larger interval.
				intervals[i] += intervals[i + 1];
				for (int j = i + 2; j < unitCount; j++)
				{
					intervals[j - 1] = intervals[j];
				}
				i--;
				_units[unitCount - 1].setCount(0);
				unitCount--;
			}
		}
		if (totalCount == 0)
		{
			Debug.LogErrorFormat("no units created. unit power too hi. one unit will be created");
			// Fallback so that at least one unit appears, at whatever level fitInInterval left it.
			_units[0].setCount(1);
		}
	}

	private int checkExcess()
	{
		for (int i = 0; i < _units.Length; i++)
		{
			if (_units[i].profile.count > MAX_UNIT_COUNT)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Each unit gets an even part of a base share, 0.6 under 5 units or 0.5 otherwise, plus a
	/// random part drawn from what remains. The last unit gets 1 minus the others, so the shares
	/// sum to 1. For example, with 2 units the base is 0.3 each; if the first draws 0.1 it gets 0.4
	/// and the second gets 0.6. The shares are then scaled by the power left after the weak units.
	/// </summary>
	private float[] allocateIntervals(int unitCount)
	{
		float[] intervals = new float[unitCount];
		if (unitCount == 1)
		{
			intervals[0] = 1f;
		}
		else if (unitCount > 1)
		{
			float baseShare = ((unitCount >= 5) ? 0.5f : 0.6f);
			float randomShareLeft = 1f - baseShare;
			baseShare /= (float)unitCount;
			float allocatedShare = 0f;
			for (int i = 0; i < unitCount - 1; i++)
			{
				float randomShare = UnityEngine.Random.Range(0f, randomShareLeft);
				randomShareLeft -= randomShare;
				intervals[i] = baseShare + randomShare;
				allocatedShare += intervals[i];
			}
			intervals[unitCount - 1] = 1f - allocatedShare;
		}
		for (int j = 0; j < unitCount; j++)
		{
			intervals[j] *= _levelTotalPower;
		}
		return intervals;
	}

	private void correctTotalPower(int unitsLeft)
	{
		if (unitsLeft < _totalUnitCount)
		{
			// Weak units with no power get count 0 and add nothing.
			float weakUnitsPower = 0f;
			for (int i = unitsLeft; i < _totalUnitCount; i++)
			{
				UnitData unitData = _units[i];
				unitData.setMaxLevelAndCount();
				weakUnitsPower += unitData.getPowerAll();
				Debug.LogWarningFormat("  weak unit id={0}, count={1}, power={2}, power allocated to all {3}", unitData.profile.Id, unitData.profile.count, unitData.getPower(), unitData.getPowerAll());
			}
			_levelTotalPower -= weakUnitsPower;
			Debug.LogFormat("  power allocated to weak units {0}, power left {1}", weakUnitsPower, _levelTotalPower);
		}
	}

	private void initUnits(BaseUnitProfile[] availableUnits)
	{
		float minInterval = getMinPowerInterval();
		_units = new UnitData[availableUnits.Length];
		for (int i = 0; i < availableUnits.Length; i++)
		{
			_units[i] = new UnitData(availableUnits[i], minInterval);
		}
	}

	private int separateWeakUnits()
	{
		// Sorts ascending by countOnMaxPower, so all weak units come after the strong ones, and
		// the first index above 50 equals the number of strong units.
		Array.Sort(_units, (UnitData x, UnitData y) => x.countOnMaxPower - y.countOnMaxPower);
		for (int i = 0; i < _units.Length; i++)
		{
			if (_units[i].countOnMaxPower > MAX_UNIT_COUNT)
			{
				return i;
			}
		}
		return _units.Length;
	}

	/// <summary>
	/// The minimum interval is the even base share of the full target over all units: 1200 with 3
	/// units gives 1200*0.6/3 = 240. A unit whose max-level power is 4 would need 60 copies, so it
	/// is weak.
	/// </summary>
	private float getMinPowerInterval()
	{
		int unitCount = _totalUnitCount;
		if (unitCount == 0)
		{
			unitCount = 1;
		}
		float share = ((unitCount != 1) ? ((unitCount >= 5) ? 0.5f : 0.6f) : 1f);
		return _levelTotalPower * share / (float)unitCount;
	}
}
