/*
 * Turns textures into sprites and sprites back into textures. The WWW helpers wrap a downloaded
 * texture in a sprite pivoted at its centre. TextureFromSprite copies a sprite's atlas region,
 * pixel by pixel, into a texture of its own.
 */
using System;
using System.Collections;
using UnityEngine;

public static class SpriteTextureUtility
{
	public static Sprite GetTextureFromWWWAsSprite(WWW www)
	{
		Texture2D texture = www.texture;
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}

	public static IEnumerator SetSpriteFromURL(string url, int width, int height, Action<Sprite> onLoaded)
	{
		WWW www = new WWW(url);
		// Yielding the WWW resumes the coroutine only once the download has ended.
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogWarning("picture not loaded: " + url + ": " + www.error);
			// On error onLoaded is never called, so the caller gets no sprite.
			yield break;
		}
		Texture2D texture = www.texture;
		// The rect is capped at the texture's size. A 512×512 download asked for at 256×256 shows
		// its lower-left 256×256 region.
		onLoaded(Sprite.Create(texture, new Rect(0, 0, Mathf.Min(width, texture.width), Mathf.Min(height, texture.height)), new Vector2(0.5f, 0.5f)));
	}

	// the part of the atlas that the sprite shows, as a texture of its own
	public static Texture2D TextureFromSprite(Sprite sprite)
	{
		Texture2D source = sprite.texture;
		Rect rect = sprite.rect;
		// A sprite filling its whole texture returns that texture itself, so changes to the result
		// alter the source.
		if ((int)rect.width == source.width && (int)rect.height == source.height) return source;
		Texture2D result = new Texture2D((int)rect.width, (int)rect.height);
		Color32[] from = source.GetPixels32();
		Color32[] to = new Color32[result.width * result.height];
		for (int y = 0; y < result.height; y++)
			for (int x = 0; x < result.width; x++)
				to[y * result.width + x] = from[((int)rect.y + y) * source.width + (int)rect.x + x];
		result.SetPixels32(to);
		result.Apply();
		return result;
	}
}
