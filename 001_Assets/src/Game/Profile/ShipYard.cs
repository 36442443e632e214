/*
 * Keeps a sorted map from enabled slot id to the ability placed in it (0 for empty), plus a level
 * per ability, and keeps both in step as slots are enabled and abilities selected or upgraded.
 * Ability 8050 at level 0 acts as a filler: it fills a slot when one frees up and gives way when
 * another ability needs a slot. Each real change raises the matching delegate and then OnChange.
 * The JSONTemplate pair saves and restores both maps without raising any event.
 */
using System.Collections.Generic;

public class ShipYardProfile {
	public event ShipYardProfileEventHandler OnChange;
	public OnSlotStateUpdated OnSlotAbilityUpdated = delegate {};
	public OnAbilityUpgraded OnAbilityUpgraded = delegate {};
	public OnAbilitySelected OnAbilitySelected = delegate {};

	/// <summary>
	/// Iteration is in ascending slot id, so GetEmptySlot always picks the lowest free slot.
	/// </summary>
	private SortedDictionary<int, int> _enabledSlots = new SortedDictionary<int, int>();
	/// <summary>
	/// A missing entry counts as level 0 (see GetAbilityLevel).
	/// </summary>
	private Dictionary<int,int> _abilityLevels = new Dictionary<int, int>();

	public bool IsSlotEnabled(int slotId) {
		return _enabledSlots.ContainsKey(slotId);
	}
	
	/// <summary>
	/// Events fire only on a real change. The check below also selects ability 8050 whenever the
	/// enabled slot is the only one, even if it was already enabled.
	/// </summary>
	public void SetSlotEnabled(int slotId, bool isEnabled) {
		bool current = IsSlotEnabled(slotId);
		if (current && !isEnabled)
		{
			_enabledSlots.Remove(slotId);
		}
		else if (!current && isEnabled)
		{
			_enabledSlots.Add(slotId, 0);
		}

		if (current ^ isEnabled)
		{
			OnSlotAbilityUpdated(slotId, isEnabled);
			if (OnChange!=null) OnChange(this);
		}

		if (isEnabled && _enabledSlots.Count == 1)
		{
			SetAbilitySelected(8050, true);
		}
	}

	/// <summary>
	/// Example: slots {1:8050, 2:0} gives 2. Slots {1:8050} with 8050 at level 0 gives 1, the
	/// filler's slot. 0 means no slot.
	/// </summary>
	public int GetEmptySlot()
	{
		foreach (var slot in _enabledSlots)
		{
			if (slot.Value == 0)
			{
				return slot.Key;
			}
		}

		if (GetAbilityLevel(8050) == 0 && GetAbilitySlot(8050) > 0)
		{
			return GetAbilitySlot(8050);
		}

		return 0;
	}

	public int GetSlotAbility(int slotId) {
		return IsSlotEnabled(slotId) ? _enabledSlots[slotId] : 0;
	}

	/// <summary>
	/// Returns the lowest slot holding the ability, or 0, so slot id 0 cannot be told apart from
	/// "not placed".
	/// </summary>
	public int GetAbilitySlot(int abilityId) {
		var slots = _enabledSlots.GetEnumerator();
		while (slots.MoveNext())
		{
			var current = slots.Current;
			if (current.Value == abilityId)
			{
				return current.Key;
			}
		}
		
		return 0;
	}

	public int GetAbilityLevel(int abilityId)
	{
		int result;
		if (_abilityLevels.TryGetValue(abilityId, out result))
		{
			return result;
		}
		return 0;
	}

	/// <summary>
	/// Stores any level, even an unchanged one, and always raises both events.
	/// </summary>
	public void SetAbilityLevel(int abilityId, int level)
	{
		this._abilityLevels[abilityId] = level;
		this.OnAbilityUpgraded(abilityId, level);
		if (OnChange!=null) OnChange(this);
	}
	
	public bool IsAbilitySelected(int abilityId) {
		return _enabledSlots.ContainsValue(abilityId);
	}

	public void SetAbilitySelected(int abilityId, bool isSelected)
	{
		// Abilities other than 8050 must have a level above 0 to be selected or cleared.
		if (abilityId != 8050 && GetAbilityLevel(abilityId) == 0)
		{
			return;
		}

		// A level-0 ability 8050 can only be displaced by another ability, never cleared by
		// itself.
		if (!isSelected && 
		    abilityId == 8050 && 
		    GetAbilityLevel(abilityId) == 0)
		{
			return;
		}

		bool current = IsAbilitySelected(abilityId);
		if (current && !isSelected)
		{
			int slot = GetAbilitySlot(abilityId);
			
			_enabledSlots[slot] = 0;

			// Refills the freed slot with the filler if it is at level 0 and not already placed.
			if (GetAbilityLevel(8050) == 0 && GetAbilitySlot(8050) == 0)
			{
				_enabledSlots[slot] = 8050;

				OnAbilitySelected(8050, true);
				if (OnChange!=null) OnChange(this);
			}
		}
		else if (!current && isSelected)
		{
			int slot = GetEmptySlot();
			if (slot == 0)
			{
				return;
			}

			// If the chosen slot is the filler's, the filler is removed first, with its own
			// events, before this ability goes in.
			if (GetAbilityLevel(8050) == 0 && GetAbilitySlot(8050) == slot)
			{
				_enabledSlots[GetAbilitySlot(8050)] = 0;
				
				OnAbilitySelected(8050, false);
				if (OnChange!=null) OnChange(this);
			}

			_enabledSlots[slot] = abilityId;
		}
		
		if (current ^ isSelected)
		{
			OnAbilitySelected(abilityId, isSelected);
			if (OnChange!=null) OnChange(this);
		}
	}

	/// <summary>
	/// Unselected abilities count as level 0.
	/// </summary>
	public int GetCurrentAbilityLevel(int abilityId) {
		return IsAbilitySelected(abilityId) ? GetAbilityLevel(abilityId) : 0;
	}

	public void upgradeAbility(int abilityId) {
        var newLevel = this.GetAbilityLevel(abilityId) + 1;
        SetAbilityLevel(abilityId,newLevel);
    }

	public ShipAbilitySkills GetCurrentSkills()
	{
		// Every id is looked up. An unselected one is looked up at level 0, and all results are
		// summed with +.
		int[] skillIds = new int[] {8100, 8200, 8050, 8150};

		ShipAbilitySkills skills = new ShipAbilitySkills();
		for (int i = 0; i < skillIds.Length; i++)
		{
			skills += Info.getDockInfo(skillIds[i], GetCurrentAbilityLevel(skillIds[i])).skills;
		}
		return skills;
	}

	/// <summary>
	/// Replaces both maps outright. Duplicate ids make Add throw, and no events fire.
	/// </summary>
	public void UpdateFromJSONTemplate(JSONTemplate template) {
		this._enabledSlots = new SortedDictionary<int, int>();
		foreach (var slot in template.sl)
		{
			this._enabledSlots.Add(slot.id, slot.ab);
		}

		this._abilityLevels = new Dictionary<int, int>();
		foreach (var slot in template.ab)
		{
			this._abilityLevels.Add(slot.id, slot.lv);
		}
    }

	public JSONTemplate GetJSONTemplate()
	{
		JSONTemplate result = new JSONTemplate();

		// Slots are written in ascending id order. Levels are written in dictionary order.
		result.sl = new SlotUnlockedJSONTemplate[this._enabledSlots.Count];
		int count = 0;
		foreach (var slot in this._enabledSlots)
		{
			var templateSlot = new SlotUnlockedJSONTemplate();
			templateSlot.id = slot.Key;
			templateSlot.ab = slot.Value;
			result.sl[count] = templateSlot;

			count++;
		}

		result.ab = new AbilityJSONTemplate[this._abilityLevels.Count];
		count = 0;
		foreach (var item in this._abilityLevels)
		{
			var templateItem = new AbilityJSONTemplate();
			templateItem.id = item.Key;
			templateItem.lv = item.Value;
			result.ab[count] = templateItem;

			count++;
		}

		return result;
	}

	public class JSONTemplate {
		public SlotUnlockedJSONTemplate[] sl;
		public AbilityJSONTemplate[] ab;
	}

	public class SlotUnlockedJSONTemplate
	{
		public int id;
		public int ab;
	}

	public class AbilityJSONTemplate
	{
		public int id;
		public int lv;
	}
}
