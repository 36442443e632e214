/*
 * Holds one boss's static stats, prices and enslave settings, copied by FromTemplate from a
 * StaticInfoTemplate.BossTemplate. Abilities turns the two skill id fields into BossAbility
 * objects on first read. Each BossAbility fetches its SkillsInfo from Info.GetSkillsById on first
 * use and answers its numeric properties by looking up named values in it.
 */
using System;

public class BossInfo {
    public int Id;
    public RaceKind Race;
    public string NameEn;
    public string NameRu;
    public int AttackRange;
    public float Attack;
    public float AttackSpeed;
    public float HP;
    public float Armor;
    public float Range;
    public float SpecialRange;
    public float Price1;
    public float Price2;
    public float Price3;
    public float ChainLinks;
    public float EnslaveTime;
    public float FastEnslavePrice;
    public int SkillId1;
    public int SkillId2;
    public float SPower;

    public BossAbility[] _abilities;

    /// <summary>
    /// Race is a plain cast of the stored number, so a value outside RaceKind's members still
    /// converts without error.
    /// </summary>
    public static BossInfo FromTemplate(StaticInfoTemplate.BossTemplate template) {
        BossInfo bossInfo = new BossInfo {
            Id = template.id,
            Race = (RaceKind)template.rs,
            NameEn = template.ne,
            NameRu = template.nr,
            AttackRange = template.rg,
            Attack = template.at,
            AttackSpeed = template.sp,
            HP = template.hp,
            Armor = template.ar,
            Range = template.rn,
            SpecialRange = template.sr,
            Price1 = template.p1,
            Price2 = template.p2,
            Price3 = template.p3,
            ChainLinks = template.cl,
            EnslaveTime = template.tm,
            FastEnslavePrice = template.su,
            SkillId1 = template.s1,
            SkillId2 = template.s2,
            SPower = template.sp
        };
        return bossInfo;
    }

    public BossAbility[] Abilities {
        get {
            // Built only on the first read; later changes to SkillId1 or SkillId2 do not rebuild
            // the array.
            if (_abilities == null) {
                int n = 0;
                if (SkillId1 > 0)
                    n++;
                if (SkillId2 > 0)
                    n++;
                // Only ids above zero get an entry, SkillId1 first. SkillId1 = 0 and SkillId2 = 7
                // give one entry with Id 7, and both at zero give an empty array, not null.
                _abilities = new BossAbility[n];

                int i = 0;

                if (SkillId1 > 0) {
                    _abilities[i] = new BossAbility { Id = SkillId1 };
                    i++;
                }
                if (SkillId2 > 0) {
                    _abilities[i] = new BossAbility { Id = SkillId2 };
                    i++;
                }
            }
            return _abilities;
        }
    }

    public class BossAbility {
        public int Id;

        private SkillsInfo _skills;

        public SkillsInfo Skills {
            get {
                // Cached only when the lookup returns non-null; while it returns null, every read
                // looks up again.
                if (_skills == null)
                    _skills = Info.GetSkillsById(Id);
                return _skills;
            }
        }

        public float Cooldown {
            get {
                // Zero means no cooldown was assigned, so the skill's CD value is used. Assigning
                // 0 goes back to that value; any other value overrides it.
                if (_cooldown == 0) {
                    return Skills.GetValue("CD");
                }
                return _cooldown;
            }
            set {
                _cooldown = value;
            }
        }
        public float Duration {
            get { return Skills.GetValue("Duration"); }
        }


        private float _cooldown;

        /// <summary>
        /// Each of these getters reads through Skills on every call, so a SkillsInfo must exist for
        /// Id.
        /// </summary>
        public float AttackChance {
            get { return Skills.GetValue("Chance"); }
        }
        public float Attack {
            get { return Skills.GetValue(""); }
        }
        public float AttackSpeed {
            get { return Skills.GetValue("AttSpdMult"); }
        }
        public float Range {
            get { return Skills.GetValue("Range"); }
        }
        public float Armor {
            get { return Skills.GetValue("ArmorMult"); }
        }
        public float Dot {
            get { return Skills.GetValue("AttackMultPerS"); }
        }
        public float DotTime {
            get { return Skills.GetValue("Duration"); }
        }
        public float HealChance {
            get { return Skills.GetValue("Chance"); }
        }
        public float Heal {
            get { return Skills.GetValue("Heal"); }
        }
        public float SPower {
            get { return Skills.GetValue("CD"); }
        }
    }
}
