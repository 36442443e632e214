/// <summary>
/// Holds a chip's id with its special quantity and chance, copied from a ChipTemplate by
/// FromTemplate.
/// </summary>
public class ChipInfo {
    public int id;
    public int specialQuantity;
    public float specialChance;

    public static ChipInfo FromTemplate(StaticInfoTemplate.ChipTemplate template) {
        ChipInfo info = new ChipInfo {
            id = template.id,
            specialQuantity = template.qn,
            specialChance = template.ch
        };
        return info;
    }
}
