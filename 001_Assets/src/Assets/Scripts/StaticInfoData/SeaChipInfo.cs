/// <summary>
/// Holds a sea chip's tiered values, three each for quantity, health, damage and freeze, plus its
/// fire, pierce, stave and slow effect values. FromTemplate copies each template field into one
/// field here with no scaling, so the numbered fields keep the template's numbering: q1 goes to
/// quantity1 and h3 goes to health3.
/// </summary>
public class SeaChipInfo
{
	public int id;
	public int quantity1;
	public int quantity2;
	public int quantity3;
	public float health1;
	public float health2;
	public float health3;
	public float damage1;
	public float damage2;
	public float damage3;
	public float freeze1;
	public float freeze2;
	public float freeze3;
	public float fireDamage;
	public float fireDot;
	public float fireDotTime;
	public float pierceDamage;
	public float staveDamage;
	public float staveDistance;
	public float slowDamage;
	public float slowQuality;
	public float slowTime;
	
	public static SeaChipInfo FromTemplate(StaticInfoTemplate.SeaChipTemplate template)
	{
		return new SeaChipInfo
		{
			id = template.id,
			quantity1 = template.q1,
			quantity2 = template.q2,
			quantity3 = template.q3,
			health1 = template.h1,
			health2 = template.h2,
			health3 = template.h3,
			damage1 = template.d1,
			damage2 = template.d2,
			damage3 = template.d3,
			freeze1 = template.f1,
			freeze2 = template.f2,
			freeze3 = template.f3,
			fireDamage = template.fdm,
			fireDot = template.fdt,
			fireDotTime = template.ftm,
			pierceDamage = template.pdm,
			staveDamage = template.kdm,
			staveDistance = template.kds,
			slowDamage = template.sdm,
			slowQuality =  template.sql,
			slowTime = template.stm
		};
	}
}
