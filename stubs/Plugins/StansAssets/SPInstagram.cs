// Stand-in for Stan's Assets' Instagram and share plug-ins (SPInstagram, InstagramPostResult, SPShareUtility;
// global namespace), only the members the game calls (PowerBasketTab). There is no Instagram app or share sheet
// in this build: Share reports failure through OnPostingCompleteAction, at once; TwitterShare only logs.
using System;
using UnityEngine;

public enum InstagramPostResult { Success, Failed }

public class SPInstagram : SA_Singleton<SPInstagram>
{
    public static event Action<InstagramPostResult> OnPostingCompleteAction;

    public void Share(Texture2D image)
    {
        if (OnPostingCompleteAction != null) OnPostingCompleteAction(InstagramPostResult.Failed);
    }
}

public static class SPShareUtility
{
    public static void TwitterShare(string status, Texture2D texture)
    {
        Debug.Log("SPShareUtility.TwitterShare: no share sheet in this build");
    }
}
