/// <summary>
/// Holds one unit type copied from a UnitTemplate row, together with its upgrade steps as
/// UnitUpgrade objects. Skill values are not stored here. Skills is fetched on first use from
/// Info.GetSkillsById with the SkillId of the first upgrade, cached, and then read by key through
/// the named getters. Each UnitUpgrade does the same with its own SkillId, so an upgrade can
/// resolve a different skill set than the unit. On both classes, Distance returns a value set
/// through its setter, or the skill's Distance value otherwise.
/// </summary>
public class UnitInfo
{
	/// <summary>
	/// Only FromTemplate can assign it, because the setter is private.
	/// </summary>
	public int Id { get; private set; }

	public RaceKind Race;
	public string NameEn;
	public string NameRu;

	public int AttackRange;
	public float Size;

	public float Price1;
	public float Price2;
	public float Price3;
	
	public float TrainingPrice;
	public float TrainingTime;

	public int Value;

	public int MinCount;
	public int MaxCount;

	private SkillsInfo _skills;
	private float _distance = 0;

	public int AbilityId
	{
		// Depends on upgrades[0] existing. FromTemplate always fills at least one entry, and the
		// default entry has SkillId 0.
		get { return upgrades[0].SkillId; }

	}

	public SkillsInfo Skills
	{
		get
		{
			// The lookup is cached once it returns a non-null set; a null result is looked up
			// again on the next access.
			if (_skills == null)
			{
				_skills = Info.GetSkillsById(AbilityId);
			}

			return _skills;
		}
	}
	
	public float Distance
	{
		get
		{
			// Zero doubles as "not set". Assigning 0 falls back to the skill value, while a value
			// such as 2.5 overrides it.
			if (_distance == 0)
			{
				return Skills.GetValue("Distance");
			}

			return _distance;
		}
		set { _distance = value; }
	}

	public float Chance
	{
		get { return Skills.GetValue("Chance"); }
	}
	
	public float Duration
	{
		get { return Skills.GetValue("Duration"); }
	}
	
	public float AttackInc
	{
		get { return Skills.GetValue(""); }
	}
	
	public float AttackSpeedInc
	{
		get { return Skills.GetValue("AttSpdMult"); }
	}
	
	public float Stack
	{
		get { return Skills.GetValue("Stack"); }
	}
	
	public float Heal
	{
		get { return Skills.GetValue("Heal"); }
	}
	
	public float SpecialHp
	{
		get { return Skills.GetValue("Health"); }
	}
	
	public float SpecialArmor
	{
		get { return Skills.GetValue("ArmorMult"); }
	}
	
	public float SpecialCritChance
	{
		get { return Skills.GetValue("CritChance"); }
	}

	public UnitUpgrade[] upgrades;
	
	public static UnitInfo FromTemplate(StaticInfoTemplate.UnitTemplate template)
	{
		UnitInfo info = new UnitInfo();
		info.Id = template.id;
		// The integer rs is cast to RaceKind without a range check.
		info.Race = (RaceKind) template.rs;
		info.NameEn = template.ne;
		info.NameRu = template.nr;
		info.AttackRange = template.rg;
		info.Size = template.sz;
		info.Price1 = template.p1;
		info.Price2 = template.p2;
		info.Price3 = template.p3;
		info.TrainingPrice = template.pr;
		info.TrainingTime = template.tm;
		info.Value = template.vl;
		info.MinCount = template.mn;
		info.MaxCount = template.mx;
		// When the row has no upgrades, a one-element array of default values is used instead,
		// which keeps upgrades[0] valid for AbilityId.
		if (template.up.Length > 0)
		{
			info.upgrades = new UnitUpgrade[template.up.Length];
			for (int i = 0; i < template.up.Length; i++)
			{
				UnitUpgrade unitUpgrade = new UnitUpgrade();
				unitUpgrade.Level = template.up[i].lv;
				unitUpgrade.Attack = template.up[i].at;
				unitUpgrade.AttackSpeed = template.up[i].sp;
				unitUpgrade.Hp = template.up[i].hp;
				unitUpgrade.Armor = template.up[i].ar;
				unitUpgrade.Range = template.up[i].rn;
				unitUpgrade.Price = template.up[i].pr;
				unitUpgrade.Time = template.up[i].tm;
				unitUpgrade.CooldownCost = template.up[i].co;
				unitUpgrade.SkillId = template.up[i].sk;
				unitUpgrade.SPower = template.up[i].pw;
				info.upgrades[i] = unitUpgrade;
			}
		}
		else
		{
			info.upgrades = new UnitInfo.UnitUpgrade[1];
			info.upgrades[0] = new UnitInfo.UnitUpgrade();
		}
		return info;
	}

	public override string ToString()
	{
		string result = "Unit";
		// For Id 3 and Race Warriors this yields "Unitid:3,race:Warriors", with no separator after
		// "Unit".
		result += string.Format("id:{0},race:{1}", Id, Race);
		return result;
	}
	
	/// <summary>
	/// One upgrade step. Its Skills, Distance, ActiveChance and Stack come from the skill set of
	/// its own SkillId, not from the unit's AbilityId.
	/// </summary>
	public class UnitUpgrade
	{
		public float Level;
		
		public float Attack;				
		public float AttackSpeed;
		public float Hp;
		public float Armor;
		public float Range;
		public float Price;
		public float Time;
		public float CooldownCost;
		public int SkillId;
		public float SPower;

		
		private SkillsInfo _skills;
		private float _distance = 0;

		public SkillsInfo Skills
		{
			get
			{
				if (_skills == null)
				{
					_skills = Info.GetSkillsById(SkillId);
				}

				return _skills;
			}
		}
	
		public float Distance
		{
			get
			{
				// Uses the same zero-means-unset rule as UnitInfo.Distance, but it falls back to
				// this upgrade's own skill set.
				if (_distance == 0)
				{
					return Skills.GetValue("Distance");
				}

				return _distance;
			}
			set { _distance = value; }
		}

		public float ActiveChance
		{
			get { return Skills.GetValue("Chance"); }
		}

		public float SpecialAttack
		{
			get { return Skills.GetValue(""); }
		}
		
		public float Stack
		{
			get { return Skills.GetValue("Stack"); }
		}
	}
}
