/// <summary>
/// Describes an arena's rating values for win, loss, in and out, plus win and lose rewards resolved
/// by id through Info when the object is built. The template's id is stored as arenaId.
/// </summary>
public class RatingInfo
{
	public int arenaId;
	public string name;
	public float ratingWin;
	public float ratingLose;
	public float ratingIn;
	public float ratingOut;
	public RewardInfo winReward;
	public RewardInfo loseReward;

	public static RatingInfo FromTemplate(StaticInfoTemplate.RatingTemplate template)
	{
		return new RatingInfo
		{
			arenaId = template.id,
			name = template.nm,
			ratingWin = template.rw,
			ratingLose = template.rl,
			ratingIn = template.ri,
			ratingOut = template.ro,
			winReward = Info.GetRewardById(template.wr),
			loseReward = Info.GetRewardById(template.lr)
		};
	}
}
