using System.Text;
using UnityEngine;
using System;

public class RaidQuantityCalculator
{
	private class UnitData
	{
		public BaseUnitProfile profile;

		public float[] powers;

		public int countOnMaxPower;

		public UnitData(BaseUnitProfile profile, float minInterval)
		{
			this.profile = profile;
			calculatePowers();
			float num = powers[powers.Length - 1];
			countOnMaxPower = ((!(num > 0f)) ? 1000 : ((int)(minInterval / num)));
		}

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

		public int fitInInterval(float interval, int startUnitsLevel)
		{
			for (int i = startUnitsLevel; i <= profile.StatMaxLevel; i++)
			{
				float num = powers[i - 1];
				int num2 = (int)(interval / num);
				if (num2 <= MAX_UNIT_COUNT || i == profile.StatMaxLevel)
				{
					profile.count = num2;
					profile.Level = i;
					break;
				}
			}
			return profile.count;
		}

		public override string ToString()
		{
			float arg = powers[powers.Length - 1];
			return string.Format("[UnitData profile={0}, countOnMaxPower={1}, maxPower={2}]", profile, countOnMaxPower, arg);
		}
	}

	private const int MAX_UNIT_COUNT = 50;

	private UnitData[] _units;

	private float _levelTotalPower;

	private int _totalUnitCount;

	public void GetUnitsQuantity(BaseUnitProfile[] availableUnits, int startUnitsLevel, float levelTotalPower)
	{
		_levelTotalPower = levelTotalPower;
		_totalUnitCount = availableUnits.Length;
		initUnits(availableUnits);
		int unitsLeft = separateWeakUnits();
		correctTotalPower(unitsLeft);
		if (unitsLeft != 0)
		{
			float[] array = allocateIntervals(unitsLeft);
			calculateQuantities(array, startUnitsLevel);
			if (unitsLeft > 1)
			{
				for (int i = 0; i < 5; i++)
				{
					int num = checkExcess();
					if (num >= 0)
					{
						reallocateExcess(array, num, unitsLeft);
						calculateQuantities(array, startUnitsLevel);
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
		float num = 0f;
		for (int i = 0; i < _units.Length; i++)
		{
			BaseUnitProfile profile = _units[i].profile;
			stringBuilder.AppendLine().AppendFormat("  id={0}, level={1}, count={2}, power={3}, allPower={4}", profile.Id, profile.Level, profile.count, _units[i].getPower(), _units[i].getPowerAll());
			num += _units[i].getPowerAll();
		}
		stringBuilder.Replace("##header##", string.Format("UNIT QUANTITY DUMP: levelTotalPower={0}, totalCalculatedPower={1}, error={2}", levelTotalPower, num, (levelTotalPower - num) / levelTotalPower));
		Debug.Log(stringBuilder.ToString());
	}

	private void reallocateExcess(float[] intervals, int excessIndex, int unitsLeft)
	{
		int num = _units[excessIndex].profile.count - 50;
		float num2 = (float)num * _units[excessIndex].getPower();
		intervals[excessIndex] -= num2;
		_units[excessIndex].setCount(50);
		num2 /= (float)(unitsLeft - 1);
		for (int i = 0; i < unitsLeft; i++)
		{
			if (i != excessIndex)
			{
				intervals[i] += num2;
			}
		}
	}

	private void calculateQuantities(float[] powerIntervals, int startUnitsLevel)
	{
		int num = powerIntervals.Length;
		float[] array = new float[num];
		Array.Copy(powerIntervals, array, num);
		int num2 = 0;
		for (int i = 0; i < num; i++)
		{
			int num3 = _units[i].fitInInterval(array[i], startUnitsLevel);
			num2 += num3;
			if (i >= num - 1)
			{
				continue;
			}
			if (num3 > 0)
			{
				array[i + 1] += array[i] - _units[i].getPowerAll();
				continue;
			}
			if (i < num - 1)
			{
				array[i] += array[i + 1];
				for (int j = i + 2; j < num; j++)
				{
					array[j - 1] = array[j];
				}
				i--;
				_units[num - 1].setCount(0);
				num--;
			}
		}
		if (num2 == 0)
		{
			Debug.LogErrorFormat("no units created. unit power too hi. one unit will be created");
			_units[0].setCount(1);
		}
	}

	private int checkExcess()
	{
		for (int i = 0; i < _units.Length; i++)
		{
			if (_units[i].profile.count > 50)
			{
				return i;
			}
		}
		return -1;
	}

	private float[] allocateIntervals(int unitCount)
	{
		float[] array = new float[unitCount];
		if (unitCount == 1)
		{
			array[0] = 1f;
		}
		else if (unitCount > 1)
		{
			float num = ((unitCount >= 5) ? 0.5f : 0.6f);
			float num2 = 1f - num;
			num /= (float)unitCount;
			float num3 = 0f;
			for (int i = 0; i < unitCount - 1; i++)
			{
				float num4 = UnityEngine.Random.Range(0f, num2);
				num2 -= num4;
				array[i] = num + num4;
				num3 += array[i];
			}
			array[unitCount - 1] = 1f - num3;
		}
		for (int j = 0; j < unitCount; j++)
		{
			array[j] *= _levelTotalPower;
		}
		return array;
	}

	private void correctTotalPower(int unitsLeft)
	{
		if (unitsLeft < _totalUnitCount)
		{
			float num = 0f;
			for (int i = unitsLeft; i < _totalUnitCount; i++)
			{
				UnitData unitData = _units[i];
				unitData.setMaxLevelAndCount();
				num += unitData.getPowerAll();
				Debug.LogWarningFormat("  weak unit id={0}, count={1}, power={2}, power allocated to all {3}", unitData.profile.Id, unitData.profile.count, unitData.getPower(), unitData.getPowerAll());
			}
			_levelTotalPower -= num;
			Debug.LogFormat("  power allocated to weak units {0}, power left {1}", num, _levelTotalPower);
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
		Array.Sort(_units, (UnitData x, UnitData y) => x.countOnMaxPower - y.countOnMaxPower);
		for (int i = 0; i < _units.Length; i++)
		{
			if (_units[i].countOnMaxPower > 50)
			{
				return i;
			}
		}
		return _units.Length;
	}

	private float getMinPowerInterval()
	{
		int num = _totalUnitCount;
		if (num == 0)
		{
			num = 1;
		}
		float num2 = ((num != 1) ? ((num >= 5) ? 0.5f : 0.6f) : 1f);
		return _levelTotalPower * num2 / (float)num;
	}
}
