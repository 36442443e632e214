using System;

/// <summary>
/// Holds a skill set made of an id, a chance and a list of typed values, where each Skill pairs a
/// type string with a float. The Type_ constants are the strings that GetValue and setValue search
/// for. Lookups are linear and match the first entry of a type. FromTemplate builds the list from
/// the template entries in order. clone gives a copy whose values can change without touching the
/// original.
/// </summary>
public class SkillsInfo
{
	public const string Type_AttackMult = "";  
	public const string Type_ActiveChMult = "ActiveChMult";
	public const string Type_Duration = "Duration";
	public const string Type_Distance = "Distance";
	public const string Type_GetAttackMult = "GetAttackMult";
	public const string Type_Health = "Health";
	public const string Type_AttSpdMult = "AttSpdMult";
	public const string Type_Heal = "Heal";
	public const string Type_AvAbilLvl = "AvAbilLvl";
	public const string Type_CD = "CD";
	public const string Type_LvlBuff = "LvlBuff"; 
	public const string Type_Speed = "Speed"; 
	public const string Type_Stack = "Stack";
	public const string Type_Number = "Number";
	public const string Type_AttackMultPerS = "AttackMultPerS";
	public const string Type_HealMult = "HealMult"; 
	public const string Type_MultPerMeter = "MultPerMeter"; 
    public const string Type_DPS = "DPS";
    public const string Type_Area = "Area";
    public const string Type_HealthPerSec = "HealthPerSec"; 
    public const string Type_HealthMult = "HealthMult"; 
    public const string Type_KillChance = "KillChance"; 
    public const string Type_HealRevived = "HealRevived";
    public const string Type_BlindDur = "BlindDur";
	public const string Type_Chance = "Chance";
	public const string Type_ArmorAdd = "ArmorAdd";
	public const string Type_Range = "Range";
	public const string Type_ArmorMult = "ArmorMult";
	public const string Type_CritChance = "CritChance";
	public const string Type_AttackMultMin = "AttackMultMin";
	
	public int Id;
	public float Chance;
	public Skill[] Skills;
	
	/// <summary>
	/// Array.Clone copies the Skill structs themselves, so calling setValue on the copy leaves this
	/// instance's values unchanged.
	/// </summary>
	public SkillsInfo clone()
	{
		return new SkillsInfo
		{
			Id = Id,
			Chance = Chance,
			Skills = (Skill[])Skills.Clone()
		};
	}

	public static SkillsInfo FromTemplate(StaticInfoTemplate.SkillsTemplate template)
	{
		SkillsInfo skillsInfo = new SkillsInfo();
		skillsInfo.Id = template.id;
		skillsInfo.Chance = template.ch;
		skillsInfo.Skills = new Skill[template.sk.Length];
		for (int i = 0; i < template.sk.Length; i++)
		{
			// Skill is a struct, so it can be used without new once both of its fields have been
			// assigned.
			Skill skill;
			skill.Type = template.sk[i].tp;
			skill.Value = template.sk[i].vl;
			skillsInfo.Skills[i] = skill;
		}
		return skillsInfo;
	}

	public float GetValue(string type)
	{
		// FindIndex returns the first match, so when a type appears twice the later entries are
		// never read. A result of -1 means no match.
		int index = Array.FindIndex<Skill>(this.Skills, (Skill x) =>
		{
			return x.Type == type;
		});
		if (index >= 0)
		{
			return this.Skills[index].Value;
		}
		// A missing type logs an error and reads as 0, so callers cannot tell a missing type from
		// a stored 0.
		UnityEngine.Debug.LogErrorFormat("type {0} not found in skill {1}. 0 will be returned", new object[]
		{
			type, 
			this.Id
		});
		return 0f;
	}

	public void setValue(string type, float value)
	{
		// The Chance type is routed to the Chance field rather than to an entry in the list.
		if (type == SkillsInfo.Type_Chance)
		{
			this.Chance = value;
		}
		else
		{
			int index = Array.FindIndex<Skill>(this.Skills, (Skill x) =>
			{
				return x.Type == type;
			});
			if (index >= 0)
			{
				// Indexing the array writes the element in place; changing a local Skill copy
				// would alter nothing stored.
				this.Skills[index].Value = value;
			}
			else
			{
				// An unknown type logs an error and leaves every stored value unchanged.
				UnityEngine.Debug.LogErrorFormat("type {0} not found in skill {1}. 0 will be returned", new object[]
				{
					type, 
					this.Id
				});
			}
		}
	}

	public struct Skill
	{
		public string Type;
		public float Value;
	}
}
