/// <summary>
/// Holds the game's static tables as public row classes with no logic of their own. Every table is
/// an array of rows except se, which is one SettingsTemplate object. Converters such as
/// UnitInfo.FromTemplate, TavernInfo.FromLevelTemplates, TowerUpgradeInfo.FromTemplate,
/// WindowClosingInfo.FromTemplate, ZombieLevelInfo.FromTemplate and TutorialEnemyInfo.FromTemplate
/// copy the short fields into named ones. Some row classes serve more than one table, and a few
/// rows nest arrays of sub-rows. So renaming or retyping a field here also changes every converter
/// and table that uses that class.
/// </summary>
public class StaticInfoTemplate
{
	public ItemTemplate[] it;
	public ItemSecondParamsTemplate[] ip;
	public BossTemplate[] bs;
	public HeroTemplate[] hr;
	public HeroUpgradeTemplate[] hu;
	public HeroAbilityUpgradeTemplate[] ha;
	/// <summary>
	/// TowerUpgradeInfo.FromTemplate converts rows of this table one at a time.
	/// </summary>
	public TowerTemplate[] tw;
	/// <summary>
	/// Each row becomes a UnitInfo through UnitInfo.FromTemplate, including its nested upgrade
	/// rows.
	/// </summary>
	public UnitTemplate[] un;
	public PetTemplate[] pt;
	public SkillsTemplate[] sk;
	/// <summary>
	/// TavernInfo.FromLevelTemplates builds one tavern from an array of these rows. It reads the
	/// tavern id from the first row only, so the rows of one tavern have to be passed together.
	/// </summary>
	public TavernLevelTemplate[] tv;
	/// <summary>
	/// gm and mm share MineTemplate, so a change to that class affects both tables.
	/// </summary>
	public MineTemplate[] gm;
	public MineTemplate[] mm;
	/// <summary>
	/// lv, zm and rd all use LevelTemplate, and ZombieLevelInfo.FromTemplate reads rows of this
	/// class.
	/// </summary>
	public LevelTemplate[] lv;
	public LevelTemplate[] zm;
	public LevelTemplate[] rd;
	public ExperienceTemplate[] ex;
	public GateTemplate[] gt;
	public RuneReelTemplate[] rr;
	public StoreTemplate[] st;
	public DockTemplate[] dc;
	public ChipTemplate[] ch;
	public SeaChipTemplate[] sc;
	public SeaUnitTemplate[] su;
	public SeaBoostTemplate[] sb;
	public BuildingTemplate[] bl;
	public RaidChanceTemplate[] rs;
	public RaidDangerTemplate[] rg;
	public AchieveTemplate[] ac;
	public DailyRewardTemplate[] dr;
	public SellStorageTemplate[] ss;
	public PanelDecorationTemplate[] pd;
	/// <summary>
	/// WindowClosingInfo.FromTemplate converts these rows.
	/// </summary>
	public WindowClosingTemplate[] cl;
	public PopUpMessage[] pu;
	/// <summary>
	/// This is the only table that is a single object rather than an array.
	/// </summary>
	public SettingsTemplate se;
	public RewardTemplate[] rw;
	public InviteRewardTemplate[] ir;
	public MusicTemplate[] mu;
	public ActiveLngTemplate[] al;
	public ChestTemplate[] cs;
	public RatingTemplate[] rt;
	public StartResTemplate[] sr;
	public MoneyTemplate[] mn;
	public BotPowerTemplate[] bp;
	/// <summary>
	/// TutorialEnemyInfo.FromTemplate converts these rows, and a row yields at most two enemy
	/// units.
	/// </summary>
	public TutorialEnemyTemplate[] te;

	public class ItemTemplate
	{
		public int id;
		public string ne;
		public string nr;
		public int kn;
		public int hk;
		public int rr;
		public int sc;
		public float gc;
		public float pr;
		public float rp;
		public float sm;
		public float at;
		public float ga;
		public float hp;
		public float gh;
		public float ar;
		public float gr;
		public float uc;
		public float ub;
		public int ml;
		public int al;
		public float sp;
		public int et;
	}

	public class ItemSecondParamsTemplate
	{
		public int lv;
		public float ch;
		public float at;
		public float sp;
		public float hp;
		public float ar;
		public float cc;
		public float ev;
		public float ab;
		public float pr;
	}

	public class BossTemplate
	{
		public int id;
		public int rs;
		public string ne;
		public string nr;
		public int rg;
		public float at;
		public float sp;
		public float hp;
		public float ar;
		public float rn;
		public float sr;
		public float p1;
		public float p2;
		public float p3;
		public float cl;
		public float tm;
		public float su;
		public int s1;
		public int s2;
		public float pw;
	}

	public class HeroTemplate
	{
		public int id;
		public string ne;
		public string nr;
		public int kn;
		public int rr;
		public float at;
		public float sp;
		public float hp;
		public float ar;
		public float rn;
		public float cc;
		public float ec;
		public float ga;
		public float gh;
		public float t1;
		public float t2;
		public float t3;
		public float mb;
		public float mr;
		public float mg;
		public int hd;
		public int ft;
		public int fc;
		public int a1;
		public int al1;
		public int a2;
		public int al2;
		public int a3;
		public int al3;
		public int a4;
		public int al4;
	}

	public class HeroUpgradeTemplate
	{
		public int rr;
		public int lv;
		public float pr;
		public float tm;
		public float co;
	}

	public class HeroAbilityUpgradeTemplate
	{
		public int id;
		public int lv;
		public float pr;
		public float pw;
		public string pn;
		public float iv;
	}

	/// <summary>
	/// UnitInfo.FromTemplate casts rs to RaceKind and copies rg into AttackRange and sz into Size.
	/// It copies p1 to p3 into Price1 to Price3, pr and tm into TrainingPrice and TrainingTime, vl
	/// into Value, and mn and mx into MinCount and MaxCount.
	/// </summary>
	public class UnitTemplate
	{
		public int id;
		public int tv;
		public int ab;
		public int rs;
		public string ne;
		public string nr;
		public int rg;
		public float sz;
		public float p1;
		public float p2;
		public float p3;
		public float pr;
		public float tm;
		public int vl;
		public int mn;
		public int mx;
		/// <summary>
		/// Each entry becomes one UnitInfo.UnitUpgrade. An empty array is replaced by a single
		/// default upgrade. A null array fails in UnitInfo.FromTemplate, because its Length is read
		/// without a check.
		/// </summary>
		public UnitUpgradeTemplate[] up;
	}

	/// <summary>
	/// UnitInfo.FromTemplate maps at to Attack, sp to AttackSpeed, hp to Hp, ar to Armor, rn to
	/// Range, pr to Price, tm to Time, co to CooldownCost, sk to SkillId and pw to SPower. lv stays
	/// a float in UnitUpgrade.Level.
	/// </summary>
	public class UnitUpgradeTemplate
	{
		public float lv;
		public float at;
		public float sp;
		public float hp;
		public float ar;
		public float rn;
		public float pr;
		public float tm;
		public float co;
		/// <summary>
		/// The sk of the first upgrade row becomes UnitInfo.AbilityId. UnitInfo.Skills is resolved
		/// from that id through Info.GetSkillsById.
		/// </summary>
		public int sk;
		public float pw;
	}

	public class PetTemplate
	{
		public int id;
		public int tv;
		public int rs;
		public string ne;
		public string nr;
		public float ak;
		public float sd;
		public float rn;
		public int sk;
	}

	public class SkillsTemplate
	{
		public int id;
		public float ch;
		public SkillTemplate[] sk;
	}

	public class SkillTemplate
	{
		public string tp;
		public float vl;
	}

	/// <summary>
	/// TowerUpgradeInfo.FromTemplate copies lv into level, ar into armor and pr into price; id and
	/// hp keep their names.
	/// </summary>
	public class TowerTemplate
	{
		public int id;
		public int lv;
		public float hp;
		public float ar;
		public float pr;
	}

	/// <summary>
	/// Each row becomes one TavernUpgradeInfo, with cp as Capacity, lv as Level and pr as Price.
	/// The id of any row after the first is ignored.
	/// </summary>
	public class TavernLevelTemplate
	{
		public int id;
		public int lv;
		public float cp;
		public float pr;
	}

	public class MineTemplate
	{
		public int id;
		public int lv;
		public float tm;
		public float qn;
		public float cp;
		public float rp;
		public float rt;
		public float co;
		public float pr;
		public float ot;
	}

	public class GateTemplate
	{
		public int lv;
		public float hp;
		public float ar;
	}

	public class BuildingTemplate
	{
		public int id;
		public string ne;
		public string nr;
		public float pr;
		public float du;
		public float co;
		public int un;
	}

	/// <summary>
	/// ZombieLevelInfo.FromTemplate copies mid, id, ne, nr, glv, the unit ids u1 to u5, and tp as
	/// tPower.
	/// </summary>
	public class LevelTemplate
	{
		public int mid;
		public string mne;
		public string mnr;
		public int id;
		public string ne;
		public string nr;
		public int bid;
		public int glv;
		public int u1;
		public int l1;
		public int q1;
		public int u2;
		public int l2;
		public int q2;
		public int u3;
		public int l3;
		public int q3;
		public int u4;
		public int l4;
		public int q4;
		public int u5;
		public int l5;
		public int q5;
		public int lt;
		public int ut;
		/// <summary>
		/// wr and lr are ids that ZombieLevelInfo.FromTemplate resolves through Info.GetRewardById
		/// into winReward and loseReward.
		/// </summary>
		public int wr;
		public int lr;
		/// <summary>
		/// tp is a float, unlike the integer fields around it, and becomes ZombieLevelInfo.tPower.
		/// </summary>
		public float tp;
		public float clc;
		public float clq;
	}

	public class ChipTemplate
	{
		public int id;
		public int qn;
		public float ch;
	}

	public class ExperienceTemplate
	{
		public int lv;
		public float ex;
		public int ri;
	}

	public class RuneReelTemplate
	{
		public int id;
		public string ne;
		public string nr;
		public float qn;
		public float wg;
		public float dc;
		public int tp;
		public float ch;
		public int ic;
	}

	public class StoreTemplate
	{
		public int sid;
		public int id;
		public string ne;
		public string nr;
		public float qn;
		public float tep;
		public float trp;
		public int ds;
		public float sq;
		public float pr;
		public int ic;
		public string ri;
		public string rq;
	}

	public class SellStorageTemplate
	{
		public int id;
		public float qn;
		public float pr;
	}

	public class DockTemplate
	{
		public int id;
		public int lv;
		public string ne;
		public string nr;
		public float at;
		public float hp;
		public float sp;
		public float rn;
		public float pr;
	}

	public class SeaChipTemplate
	{
		public int id;
		public int q1;
		public int q2;
		public int q3;
		public float h1;
		public float h2;
		public float h3;
		public float d1;
		public float d2;
		public float d3;
		public float f1;
		public float f2;
		public float f3;
		public float fdm;
		public float fdt;
		public float ftm;
		public float pdm;
		public float kdm;
		public float kds;
		public float sdm;
		public float sql;
		public float stm;
	}

	public class SeaUnitTemplate
	{
		public int id;
		public int ab;
		public string ne;
		public string nr;
		public float ch;
		public float fr;
		public float ds;
		public float af;
		public float cs;
		public float sf;
		public float at;
		public float sp;
		public float hp;
		public float ar;
		public float rn;
		public float sc;
		public float dm;
		public float dt;
		public float dbt;
		public float sh;
		public float ss;
	}

	public class SeaBoostTemplate
	{
		public int id;
		public string ne;
		public string nr;
		public float du;
		public float dm;
		public float ft;
		public float sq;
		public float qn;
		public float pr;
	}

	public class RaidChanceTemplate
	{
		public float pw;
		public RaidChanceLevelTemplate[] lv;
	}

	public class RaidChanceLevelTemplate
	{
		public int id;
		public float ch;
	}

	public class RaidDangerTemplate
	{
		public int id;
		public string nm;
		public float dn;
		public int wr;
		public int lr;
	}

	public class AchieveTemplate
	{
		public int bn;
		public int id;
		public int pz;
		public float sc;
		public int tp;
		public int rr;
		public float qn;
		public int tr;
		public int lv;
		public int ri;
	}

	public class DailyRewardTemplate
	{
		public int rs;
		public float ch;
		public float qn;
	}

	public class PanelDecorationTemplate
	{
		public int id;
		public float c1;
	}

	/// <summary>
	/// WindowClosingInfo.FromTemplate copies tr into torsionChance and ct into cuttingChance.
	/// </summary>
	public class WindowClosingTemplate
	{
		public int id;
		public float tr;
		public float ct;
	}

	public class PopUpMessage
	{
		public int id;
		public string tp;
		public int sh;
	}

	/// <summary>
	/// A single flat object in which every field is a float.
	/// </summary>
	public class SettingsTemplate
	{
		public float mml;
		public float mmd;
		public float mrl;
		public float mrd;
		public float mal;
		public float mad;
		public float t2p;
		public float t3p;
		public float d1p;
		public float d2p;
		public float rrp;
		public float rtm;
		public float stq;
		public float stt;
		public float atq;
		public float att;
		public float ict;
		public float ion;
		public float icc;
		public float iof;
		public float tpd;
		public float awt;
		public float mbq;
		public float mrq;
		public float mgq;
		public float rup;
		public float cst;
		public float cdt;
		public float rst;
		public float rdt;
		public float sst;
		public float sdt;
		public float fbr;
		public float stc;
		public float stp;
		public float sfd;
		public float ntl;
		public float drs;
		public float drd;
		public float bbt;
		public float dss;
		public float dsd;
		public float mfd;
		public float kmi;
		public float kma;
		public float ksu;
		public float ocb;
		public float ocs;
		public float ocm;
		public float pxg;
		public float pxi;
		public float pl1;
		public float pl2;
		public float pl3;
		public float grf;
		public float gnf;
		public float blf;
		public float rdf;
		public float prf;
		public float csuba;
		public float icabe;
		public float cabct;
		public float acrqba;
		public float crpd;
		public float artba;
		public float artd;
		public float subba;
		public float ltsmb;
		public float awfsd;
		public float tsct;
		public float jod;
	}

	public class RewardTemplate
	{
		public int id;
		public RewardResourceTemplate[] rs;
	}

	public class RewardResourceTemplate
	{
		public int id;
		public float qn;
		public float ch;
	}

	public class InviteRewardTemplate
	{
		public int sl;
		public int cn;
	}

	public class MusicTemplate
	{
		public int rg;
		public string sc;
		public string nm;
		public int ke;
		public float ch;
	}

	public class ActiveLngTemplate
	{
		public int rg;
		public string ke;
		public int vl;
	}
	public class ChestTemplate
	{
		public int id;
		public int rc;
		public int tm;
		public int op;
		public int rw;
	}
	public class RatingTemplate
	{
		public int id;
		public string nm;
		public float rw;
		public float rl;
		public float ri;
		public float ro;
		public int wr;
		public int lr;
	}
	public class StartResTemplate
	{
		public int id;
		public int cn;
	}
	public class MoneyTemplate
	{
		public int id;
		public int cn;
		public string ap;
		public string gp;
	}
	public class BotPowerTemplate
	{
		public float pw;
		public float ch;
	}

	/// <summary>
	/// Holds two unit slots, each made of an id, a level and a quantity field.
	/// </summary>
	public class TutorialEnemyTemplate
	{
		public int id;
		public int lv;
		/// <summary>
		/// A slot is kept only when both its id and its quantity are non-zero. A zero level alone
		/// does not drop the slot.
		/// </summary>
		public int u1id;
		public int u1lv;
		public int u1qn;
		public int u2id;
		public int u2lv;
		public int u2qn;
	}

}
