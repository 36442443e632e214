// Stand-in for Stan's Assets' Twitter plug-in (SPTwitter, TWResult; global namespace), only the members the game
// calls (TwitterEngine). There is no Twitter account in this build: the plug-in never becomes ready or signed in,
// and Init, AuthenticateUser and Post report failure through their events, at once.
using System;
using UnityEngine;

public class TWResult
{
    public TWResult(bool isSucceeded, string data)
    {
        IsSucceeded = isSucceeded;
        this.data = data;
    }

    public bool IsSucceeded { get; private set; }

    public string data { get; private set; }
}

public class SPTwitter : SA_Singleton<SPTwitter>
{
    const string Unavailable = "Twitter is not available in this build";

    public Action<TWResult> OnTwitterInitedAction;
    public Action<TWResult> OnAuthCompleteAction;
    public Action<TWResult> OnPostingCompleteAction;
    public Action<TWResult> OnUserDataRequestCompleteAction;

    public bool IsInited { get { return false; } }

    public bool IsAuthed { get { return false; } }

    public void Init()
    {
        if (OnTwitterInitedAction != null) OnTwitterInitedAction(new TWResult(false, Unavailable));
    }

    public void AuthenticateUser()
    {
        if (OnAuthCompleteAction != null) OnAuthCompleteAction(new TWResult(false, Unavailable));
    }

    public void Post(string status)
    {
        Post(status, null);
    }

    public void Post(string status, Texture2D texture)
    {
        if (OnPostingCompleteAction != null) OnPostingCompleteAction(new TWResult(false, Unavailable));
    }

    public void LogOut()
    {
    }
}
