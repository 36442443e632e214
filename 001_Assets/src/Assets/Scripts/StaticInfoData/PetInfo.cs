/// <summary>
/// Holds a pet's base stats and skill id, and exposes its special values through properties that
/// look up typed entries in a SkillsInfo. The skill set is fetched from Info by SkillId on first
/// access and cached, so later reads reuse the same object.
/// </summary>
public class PetInfo
{
	public int id;
	public RaceKind race;
	public string nameEn;
	public string nameRu;
	public float attack;
	public float attackSpeed;
	public float range;
	public int SkillId;
	
	/// <summary>
	/// Filled on the first read of Skills. If the lookup yields null, the next read tries the
	/// lookup again.
	/// </summary>
	private SkillsInfo _skills = null;
	public SkillsInfo Skills
	{
		get
		{
			if(_skills == null)
			{
				_skills = Info.GetSkillsById(SkillId);
			}
			return _skills;
		}
	}
	/// <summary>
	/// Each property searches the skill list by type on every read. A type that the skill set lacks
	/// logs an error and reads as 0.
	/// </summary>
	public float activeChance { get { return Skills.GetValue(SkillsInfo.Type_Chance); } }
	public float duration { get { return Skills.GetValue(SkillsInfo.Type_Duration); } }
	public float specialAttack { get { return Skills.GetValue(SkillsInfo.Type_AttackMult); } }
	public float specialAttackSpeed { get { return Skills.GetValue(SkillsInfo.Type_AttSpdMult); } }
	public float distance { get { return Skills.GetValue(SkillsInfo.Type_Distance); } }
	public float stack { get { return Skills.GetValue(SkillsInfo.Type_Stack); } }
	public float heal { get { return Skills.GetValue(SkillsInfo.Type_Heal); } }
	public float specialHp { get { return Skills.GetValue(SkillsInfo.Type_Health); } }
	public float specialArmor { get { return Skills.GetValue(SkillsInfo.Type_ArmorMult); } }
	public float specialCritChance { get { return Skills.GetValue(SkillsInfo.Type_CritChance); } }
	
	public static PetInfo FromTemplate(StaticInfoTemplate.PetTemplate template)
	{
		return new PetInfo
		{
			id = template.id,
			race = (RaceKind)template.rs,
			nameEn = template.ne,
			nameRu = template.nr,
			attack = template.ak,
			attackSpeed = template.sd,
			range = template.rn,
			SkillId = template.sk
		};
	}
}
