/*
 * Static helpers that post a link or send notifications through App.fbEngine, logging in first
 * when no session exists.
 */
using System;

public class SharingHelper
{
	public static void publish(string link, string text, Action<string> callback = null)
	{
		const string caption = "TODO";
		string descr = Strings.instance ["sharingDesc"];
		if (App.fbEngine.isLoggedIn ())
		{
			App.fbEngine.publish (link, text, caption, descr, callback);
		}
		else
		{
			// The post is made only if login succeeds; on failure the callback is never invoked.
			App.fbEngine.login ((bool isSuccess) => {
				if (isSuccess)
				{
					App.fbEngine.publish (link, text, caption, descr, callback);
				}
			});
		}
	}

	/// <summary>
	/// fbIds is handed unchanged to sendNotification; login handling matches publish.
	/// </summary>
	public static void shareAsNotification(string sharingMessage, string[] fbIds, Action<string, string[]> callback = null)
	{
		UnityEngine.Debug.LogWarning("shareAsNotification");
		const string caption = "TODO";
		if (App.fbEngine.isLoggedIn())
		{
			App.fbEngine.sendNotification(caption, sharingMessage, fbIds, callback);
		}
		else
		{
			App.fbEngine.login((bool isSuccess) =>
				{
					if (isSuccess)
					{
						App.fbEngine.sendNotification(caption, sharingMessage, fbIds, callback);
					}
				});
		}
	}
}
