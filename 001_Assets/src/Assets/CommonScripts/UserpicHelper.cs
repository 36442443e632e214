/*
 * Shows a user's profile picture in a UI element. showPlayerPicture checks the social login and
 * asks SocialManager for the user. It then starts showRemoteImage on App.instance, which downloads
 * the URL with WWW and passes the response to setImageFromWWW. The optional result callback
 * receives whether the picture was set.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class UserpicHelper
{
	public static void showPlayerPicture(UnityEngine.Object uiElement, string userId, Action<bool> result = null)
	{
		if (SocialManager.instance == null || !SocialManager.instance.IsLoggedIn)
		{
			if (result != null)
			{
				result(false);
			}
			return;
		}

		SocialManager.instance.loadUser(userId, delegate (FBUserData user)
            {
            	// uiElement is a UnityEngine.Object, so this test also fails if the element was
            	// destroyed while the user lookup was pending.
            	if (user != null && uiElement != null)
				{
					App.instance.StartCoroutine(showRemoteImage(uiElement, user.getPictureUrl(), result));
				}
				else if (result != null)
				{
					result(false);
				}
			});
	}

	public static IEnumerator showRemoteImage(UnityEngine.Object uiElement, string imageUrl, Action<bool> result = null)
	{
		WWW www = new WWW(imageUrl);
		yield return www;

		bool isOk = string.IsNullOrEmpty(www.error);
		if (isOk)
		{
			setImageFromWWW(uiElement, www);
		}
		else
		{
			Debug.LogErrorFormat("downloading image error: {0}, url={1}", www.error, imageUrl);
		}

		if (result != null)
		{
			result(isOk);
		}
	}

	/// <summary>
	/// For element types other than Image, RawImage and SpriteRenderer nothing changes, yet
	/// showRemoteImage still reports success.
	/// </summary>
	private static void setImageFromWWW(UnityEngine.Object uiElement, WWW www)
	{
		Image image = uiElement as Image;
		if (image != null)
		{
			image.sprite = SpriteTextureUtility.GetTextureFromWWWAsSprite(www);
		}
		else
		{
			RawImage rawImage = uiElement as RawImage;
			if (rawImage != null)
			{
				rawImage.texture = www.texture;
			}
			else
			{
				SpriteRenderer spriteRender = uiElement as SpriteRenderer;
				if (spriteRender != null)
				{
					spriteRender.sprite = SpriteTextureUtility.GetTextureFromWWWAsSprite(www);
				}
			}
		}
	}
}
