/// <summary>
/// Holds one level's gate hp and armor, copied from a GateTemplate.
/// </summary>
public class GateInfo {
    public int level;
    public float hp;
    public float armor;

    public static GateInfo FromTemplate(StaticInfoTemplate.GateTemplate template) {
        GateInfo info = new GateInfo {
            level = template.lv,
            hp = template.hp,
            armor = template.ar
        };
        return info;
    }
}
