/*
 * Builds win and lose reward lists from reward tables and unit profiles. calculateReward rolls
 * each conditional resource against its chance, trims the winners to three at random, then adds
 * unconditional resources until the list reaches six entries, merging entries of the same kind
 * through addreward. Chest rewards depend on the premium flag: premium chests roll the table, and
 * other chests draw unit rewards for the chest's race through RewardBuild.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardCalculator
{
	/// <summary>
	/// Rolls the win and lose tables separately, so the two lists can differ even when both
	/// arguments are the same object.
	/// </summary>
	public static Reward calculateReward(RewardInfo winReward, RewardInfo loseReward)
	{
		List<RewardInfo.RewardResource> win = RewardCalculator.calculateReward(winReward);
		List<RewardInfo.RewardResource> lose = RewardCalculator.calculateReward(loseReward);
		return new Reward(win, lose);
	}

	/// <summary>
	/// Non-premium chests ignore rewardInfo, and one rolled list is shared by win and lose, so
	/// changing one list changes the other.
	/// </summary>
	public static Reward calculateChestReward(RewardInfo rewardInfo, ChestProfile chest)
	{
		if (!chest.isPremiumChest) {
			List<RewardInfo.RewardResource> list = calculateSimpleChestReward(chest.info.race);
			return new Reward(list, list);
		}
		return calculateReward(rewardInfo, rewardInfo);
	}

	public static List<RewardInfo.RewardResource> calculateReward(RewardInfo possibleRewards)
	{
		List<RewardInfo.RewardResource> list = new List<RewardInfo.RewardResource>();
		for (int i = 0; i < possibleRewards.resources.Length; i++) {
			RewardInfo.RewardResource rewardResource = possibleRewards.resources[i];
			// Unconditional entries are skipped here and added after the trim, so they can never
			// be the ones removed. A chance of 25 passes about one roll in four.
			if (!rewardResource.isUnconditional() && Random.Range(0f, 100f) < rewardResource.chance) {
				addreward(list, rewardResource);
			}
		}
		// Example: five conditional kinds pass, two random removals leave three, and unconditional
		// kinds can then fill the list to six.
		while (list.Count > 3) {
			list.RemoveAt(Random.Range(0, list.Count));
		}
		for (int j = 0; j < possibleRewards.resources.Length; j++) {
			RewardInfo.RewardResource rewardResource2 = possibleRewards.resources[j];
			if (rewardResource2.isUnconditional()) {
				addreward(list, rewardResource2);
				// Merging into a kind already in the list doesn't grow it, so the list can still
				// hold fewer than six entries after every unconditional entry is added.
				if (list.Count == 6) {
					break;
				}
			}
		}
		return list;
	}

	private static void addreward(List<RewardInfo.RewardResource> rewards, RewardInfo.RewardResource r)
	{
		// Zero or negative counts are dropped. A kind already in the list is added into that
		// existing entry with +=, and the existing entry keeps its own chance.
		if (r.resource.count <= 0) {
			return;
		}
		RewardInfo.RewardResource rewardResource = rewards.Find((RewardInfo.RewardResource x) => x.resource.kind == r.resource.kind);
		if (rewardResource != null) {
			rewardResource.resource += r.resource;
		} else {
			rewards.Add(new RewardInfo.RewardResource { resource = r.resource, chance = r.chance });
		}
	}

	private static List<RewardInfo.RewardResource> calculateSimpleChestReward(RaceKind race)
	{
		List<RewardInfo.RewardResource> list = new List<RewardInfo.RewardResource>();
		UnitProfile[] availableUnits = Profile.instance.AvialableUnitsInRace(race);
		// A null or empty unit list gives an empty reward. Three or fewer units each give one
		// reward, and more units go through a random pick of three.
		if (availableUnits != null && availableUnits.Length > 0) {
			if (availableUnits.Length <= 3) {
				foreach (UnitProfile unitProfile in availableUnits) {
					list.Add(RewardBuild(unitProfile.Id, 100));
				}
			} else {
				list = GetCompleteUnitsCompilation(availableUnits);
			}
		}
		return list;
	}

	private static List<RewardInfo.RewardResource> GetCompleteUnitsCompilation(UnitProfile[] avialableUnits)
	{
		List<RewardInfo.RewardResource> list = new List<RewardInfo.RewardResource>();
		// Makes full passes over the units until three distinct ones pass. A unit passes when a
		// roll from 0 to 99 is at most its _data.Value, so a Value of 100 always passes, and the
		// Find check keeps an Id from being added twice.
		while (list.Count < 3) {
			UnitProfile un;
			foreach (UnitProfile item in avialableUnits) {
				un = item;
				if (UnityEngine.Random.Range(0, 100) <= un._data.Value && list.Find((RewardInfo.RewardResource rw) => (int)rw.resource.kind == un.Id) == null) {
					list.Add(RewardBuild(un.Id, 100));
					if (list.Count == 3) {
						break;
					}
				}
			}
		}
		return list;
	}

	private static List<RewardInfo.RewardResource> GetCompleteResourcesCompilation(RewardInfo.RewardResource[] engagedResources)
	{
		List<RewardInfo.RewardResource> list = new List<RewardInfo.RewardResource>();
		int roll = UnityEngine.Random.Range(0, 100);
		int valueSum = 0;
		foreach (RewardInfo.RewardResource rewardResource in engagedResources) {
			int id = (int)rewardResource.resource.kind;
			UnitProfile unitById = Profile.instance.GetUnitById(id);
			if (unitById != null && unitById.available) {
				valueSum += unitById._data.Value;
				if (roll % valueSum <= roll) {
					list.Add(rewardResource);
				}
			}
			if (list.Count > 2) {
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, so the count falls between MinCount
	/// and MaxCount - 1.
	/// </summary>
	public static RewardInfo.RewardResource RewardBuild(int rewardResourceID, int chance = 100)
	{
		UnitProfile unitById = Profile.instance.GetUnitById(rewardResourceID);
		RewardInfo.RewardResource rewardResource = new RewardInfo.RewardResource();
		rewardResource.chance = chance;
		rewardResource.resource = new ResourceCount((ResourceKind)unitById.Id, UnityEngine.Random.Range(unitById._data.MinCount, unitById._data.MaxCount));
		return rewardResource;
	}

	/// <summary>
	/// Picks the win or lose list by IsWiner. If that list holds six entries and none of them is
	/// Rating, the list is sorted by ascending chance and its lowest-chance entry is removed before
	/// the new one is added, so the list is reordered as a side effect. If a Rating entry is
	/// present, nothing is removed and the list grows past six.
	/// </summary>
	public static void addResourceToReward(ref Reward reward, bool IsWiner, int chance, ResourceKind kind, int count)
	{
		RewardInfo.RewardResource rewardResource = new RewardInfo.RewardResource();
		rewardResource.chance = chance;
		rewardResource.resource = new ResourceCount(kind, count);
		List<RewardInfo.RewardResource> list = (!IsWiner) ? reward.lose : reward.win;
		if (list.Count == 6 && list.Find((RewardInfo.RewardResource a) => a.resource.kind == ResourceKind.Rating) == null) {
			list.Sort((RewardInfo.RewardResource a, RewardInfo.RewardResource b) => (int)(a.chance - b.chance));
			list.RemoveAt(0);
		}
		if (IsWiner) {
			reward.win.Add(rewardResource);
		} else {
			reward.lose.Add(rewardResource);
		}
	}
}
