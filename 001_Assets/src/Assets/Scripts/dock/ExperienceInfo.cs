/// <summary>
/// Maps a level to its experience value and reward; FromTemplate resolves the reward id through
/// Info.GetRewardById once, at creation.
/// </summary>
public class ExperienceInfo {
    public int level;
    public float experience;
    public RewardInfo reward;

    public static ExperienceInfo FromTemplate(StaticInfoTemplate.ExperienceTemplate template) {
        ExperienceInfo info = new ExperienceInfo {
            level = template.lv,
            experience = template.ex,
            reward = Info.GetRewardById(template.ri)
        };

        return info;
    }
}
