/// <summary>
/// Holds a building's id, names, gold rebuild price, duration, cooldown cost and unit id, copied
/// from a BuildingTemplate.
/// </summary>
public class BuildingInfo {
    public int id;
    public string nameEn;
    public string nameRu;
    public ResourceCount rebuildPrice;
    public float duration;
    public float cooldownCost;
    public int UnitId;

    /// <summary>
    /// The template price is cast to int for the gold ResourceCount, which drops any fractional
    /// part.
    /// </summary>
    public static BuildingInfo FromTemplate(StaticInfoTemplate.BuildingTemplate template) {
        BuildingInfo info = new BuildingInfo {
            id = template.id,
            nameEn = template.ne,
            nameRu = template.nr,
            rebuildPrice = new ResourceCount(ResourceKind.Gold, (int)template.pr),
            duration = template.du,
            cooldownCost = template.co,
            UnitId = template.un
        };
        return info;
    }

    public override string ToString() {
        string value = " building ";
        // Gives text like " building id:4,price250", with no separator after "price".
        value += string.Format("id:{0},price{1}", id, rebuildPrice.count);
        return value;
    }
}
