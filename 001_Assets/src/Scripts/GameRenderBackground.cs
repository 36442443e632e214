/*
 * Takes a one-off snapshot of what renderCamera sees and shows it as a static RawImage, then
 * destroys its own object. The image stays hidden until the snapshot is ready.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameRenderBackground : MonoBehaviour {

	public Camera renderCamera;
	public RawImage image;
	
	// Use this for initialization
	void Start ()
	{
		image.gameObject.SetActive(false);
		StartCoroutine("Render");
	}

	IEnumerator Render()
	{
		yield return new WaitForEndOfFrame();
		
		RenderTexture texture = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.Default);
		RenderTexture.active = texture;
		Graphics.SetRenderTarget(texture);
		
		renderCamera.targetTexture = texture;
		renderCamera.Render ();
		
		Texture2D screen = new Texture2D(texture.width, texture.height, TextureFormat.ARGB32, false); 
		// ReadPixels copies from the active render target, which is why texture was made active
		// first.
		screen.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0, false);
		screen.Apply ();

		image.texture = screen;
		image.gameObject.SetActive(true);
		
		renderCamera.targetTexture = null;
		image = null;
		
		RenderTexture.active = null;
		Graphics.SetRenderTarget(null);

		Destroy(gameObject);
	}

}
