/// <summary>
/// Holds one achievement's banner, type, target, quantity, score and reward, built by FromTemplate,
/// which looks up the reward through Info during conversion.
/// </summary>
public class AchieveInfo{
    public int bannerId;
    public int id;
    public bool isPuzzle;
    public float score;
    public AchieveType type;
    public int rarity;
    public float quantity;
    public int targetId;
    public int level;
    public RewardInfo reward;


    /// <summary>
    /// isPuzzle is true only when pz equals 1; any other value gives false.
    /// </summary>
    public static AchieveInfo FromTemplate(StaticInfoTemplate.AchieveTemplate template) {
        AchieveInfo info = new AchieveInfo {
            bannerId = template.bn,
            id = template.id,
            isPuzzle = template.pz == 1,
            score = template.sc,
            type = (AchieveType)template.tp,
            rarity = template.rr,
            quantity = template.qn,
            targetId = template.tr,
            level = template.lv,
            reward = Info.GetRewardById(template.ri)
        };

        return info;
    }
}
