/*
 * Builds a blurred backdrop. After the frame ends, it renders three scene cameras into a small
 * render texture, runs a blur camera over it, and copies the lower part into a sprite for the
 * screen image. It then shows the backdrop and raises OnShow. Start hides the image and backdrop
 * until that capture is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class BlurBackground : MonoBehaviour
{
	public GameObject back;

	public Image screen;

	public Camera blurCamera;

	private void Start()
	{
		// Captures at one-eighth resolution, so 1920x1080 gives 240x135. Blur size scales with
		// that width: 240/512 is about 0.47.
		int width = (int)Mathf.Ceil((float)Screen.width / 8f);
		int height = (int)Mathf.Ceil((float)Screen.height / 8f);
		float blurSize = (float)width / 512f;
		blurCamera.GetComponent<BlurOptimized>().blurSize = blurSize;
		screen.gameObject.SetActive(false);
		back.SetActive(false);
		StartCoroutine(GetScreenshot(width, height));
	}

	private IEnumerator GetScreenshot(int width, int height)
	{
		// The capture runs only after the current frame finishes rendering.
		yield return new WaitForEndOfFrame();
		RenderTexture renderTexture = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.Default);
		RenderTexture.active = renderTexture;
		Graphics.SetRenderTarget(renderTexture);
		List<Camera> cameras = new List<Camera>
		{
			GameObject.Find("MainCamera").GetComponent<Camera>(),
			GameObject.Find("GUI/Camera").GetComponent<Camera>(),
			GameObject.Find("EffectsCamera").GetComponent<Camera>()
		};
		foreach (Camera camera in cameras)
		{
			camera.targetTexture = renderTexture;
			camera.Render();
			camera.targetTexture = null;
		}
		blurCamera.enabled = true;
		blurCamera.targetTexture = renderTexture;
		blurCamera.Render();
		blurCamera.targetTexture = null;
		blurCamera.enabled = false;
		Texture2D fullTexture = new Texture2D(width, height, TextureFormat.ARGB32, false, true);
		// ReadPixels copies from RenderTexture.active, which is why the texture was made active
		// above.
		fullTexture.ReadPixels(new Rect(0f, 0f, fullTexture.width, fullTexture.height), 0, 0, false);
		fullTexture.Apply(false);
		// Keeps only the bottom 47% of rows, since GetPixels starts at the lower-left corner. For
		// example, a height of 135 yields 63.
		Texture2D texture = new Texture2D(width, (int)((float)height * 0.47f), TextureFormat.ARGB32, false, true);
		texture.SetPixels(fullTexture.GetPixels(0, 0, texture.width, texture.height));
		texture.Apply(false);
		Graphics.SetRenderTarget(null);
		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary(renderTexture);
		screen.gameObject.SetActive(true);
		Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		screen.sprite = sprite;
		back.SetActive(true);
		if (this.OnShow != null)
		{
			this.OnShow();
		}
	}

	public event BlurBackgroundEventHandler OnShow;
}
