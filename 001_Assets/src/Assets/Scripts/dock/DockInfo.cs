/// <summary>
/// Describes a dock level: DockInfo holds id, level, names, a gold price and a ShipAbilitySkills
/// bonus set, built by FromTemplate. ShipAbilitySkills is a value type whose + adds attack, hp,
/// arrow speed and range field by field.
/// </summary>
public struct ShipAbilitySkills {
    public float attack;
    public float hp;
    public float arrowSpeed;

    public float range;

    public static ShipAbilitySkills operator +(ShipAbilitySkills a, ShipAbilitySkills b) {
        // a is a by-value copy, so adding into it leaves the caller's operands unchanged.
        a.attack += b.attack;
        a.hp += b.hp;
        a.arrowSpeed += b.arrowSpeed;
        a.range += b.range;
        return a;
    }
}

public class DockInfo {
    public int id;
    public int level;
    public string nameEn;
    public string nameRu;

    public ResourceCount price;

    public ShipAbilitySkills skills;

    public static DockInfo FromTemplate(StaticInfoTemplate.DockTemplate template) {
        DockInfo info = new DockInfo {
            id = template.id,
            level = template.lv,
            nameEn = template.ne,
            nameRu = template.nr,

            price = new ResourceCount(ResourceKind.Gold, (int)template.pr)
        };
        // These assignments change the stored struct in place because skills is a field, not a
        // property.
        info.skills.attack = template.at;
        info.skills.hp = template.hp;
        info.skills.arrowSpeed = template.sp;
        info.skills.range = template.rn;

        return info;
    }
}
