/*
 * Uses the absence of a PlayerPrefs key to detect a first login, and on that login adds
 * RewardAmount teeth to the profile.
 */
using UnityEngine;

public class SocialFirstLogin
{
    private const string FirstTimeKey = "FIRST_TIME_KEY";

    public static bool IsFirstLogin()
    {
        return !PlayerPrefs.HasKey(FirstTimeKey);
    }

    /// <summary>
    /// The key is written before the reward is added, so IsFirstLogin returns false from then on.
    /// </summary>
    public static void SetFirstLoginAndGetReward()
    {
        PlayerPrefs.SetInt(FirstTimeKey, 1);
        GetReward();
    }

    static void GetReward()
    {
        var curTeeth = Profile.instance.GetResource(ResourceKind.Teeth);

        Profile.instance.SetResource(ResourceKind.Teeth, curTeeth += RewardAmount());
    }

    public static int RewardAmount()
    {
        return (int)Info.fbFirstLoginTeethReward;
    }
}
