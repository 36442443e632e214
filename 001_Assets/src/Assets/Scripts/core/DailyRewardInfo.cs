/// <summary>
/// Pairs a reward id with its chance, copied from a DailyRewardTemplate by FromTemplate.
/// </summary>
public class DailyRewardInfo {
    public int rewardId;
    public float chance;

    public static DailyRewardInfo FromTemplate(StaticInfoTemplate.DailyRewardTemplate template) {
        DailyRewardInfo info = new DailyRewardInfo {
            rewardId = template.rs,
            chance = template.ch
        };
        return info;
    }
}
