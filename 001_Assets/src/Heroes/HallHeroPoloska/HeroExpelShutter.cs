/*
 * Drives a three-part shutter that slides aside to reveal hidden content for the selected hero.
 * Opening first captures the screen area between pt1 and pt2 at the end of a frame, rendered with
 * content inactive, and cuts it into three slices that become the shutter images. It then tweens
 * openFactor from 0 to 1, and each tween step lerps the parts and moves the open button with the
 * third part. Closing tweens back to 0, hides content when done and, in buy-only mode, switches
 * the parent window's tab. The opened flag, openTween and createdSprites are shared across these
 * calls, and Start must fill the pose arrays before any tween runs.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class HeroExpelShutter : MonoBehaviour
{
	public Transform pt1;
	public Transform pt2;

	public GameObject content;
	public GameObject sign;
	public Transform[] shutterParts;
	public UnityEngine.UI.Image[] shutterImages;
	
	public Transform openButton;
	public Animator buttonAnimator;
	public HeroesItemsTab heroesItemsTab;
	public GameObject doll;
	
	Vector3[] closePoses;
	Vector3[] openPoses;
	
	Tweener openTween;
	
	[HideInInspector]
	public float openFactor;
	
	bool opened;
	
	Sprite[] createdSprites = new Sprite[3];

	void Start ()
	{
		closePoses = new Vector3[3];
		openPoses = new Vector3[3];
		
		for (int i = 0; i < 3; ++i) {
			closePoses [i] = shutterParts [i].localPosition;
			// Open x positions are staggered by index: part 0 goes to -330, part 1 to -320 and
			// part 2 to -310, keeping y and z.
			openPoses [i] = new Vector3 (-310 - (2 - i) * 10, closePoses [i].y, closePoses [i].z);
		}
		
		content.SetActive (false);
		sign.SetActive (false);
	}
	
	public void OnExpelButtonClick ()
	{
		if (heroesItemsTab.selectedHero != null) {
			SoundManager.instance.playEffect (SoundID.heroExpel);
			Profile.instance.RemoveHero (heroesItemsTab.selectedHero);
		}
	}
	
	public void OnOpenButtonClick ()
	{
		if (heroesItemsTab.selectedHero != null) {
			if (!opened)
				Open ();
			else
				Close ();
		}
	}
	
	public void HighlightDoll (bool state)
	{
		// A tint applies while state is true and white otherwise, set on each renderer's material,
		// inactive children included.
		Color c = state ? new Color (0.6549804f, 0.4866275f, 0) : Color.white;
				
		var skins = doll.GetComponentsInChildren<SkinnedMeshRenderer> (true);
		foreach (var skin in skins) {
			skin.material.color = c;
		}
		
		var meshes = doll.GetComponentsInChildren<MeshRenderer> (true);
		foreach (var mesh in meshes) {
			mesh.material.color = c;
		}
		
		var sprites = doll.GetComponentsInChildren<SpriteRenderer> (true);
		foreach (var sprite in sprites) {
			sprite.material.color = c;
		}
		
		sign.SetActive (state);
	}
	
	public void Open ()
	{
		if (opened)
			return;
		
		opened = true;
		
		if (openTween != null)
			HOTween.Kill (openTween);
		
		// Active content means the slices were already captured, so the shutter can move at once.
		if (content.activeSelf) {
			OpenMove();
		} else {
			StartCoroutine (GetScreenshot(true));
		}
		
		HighlightDoll (true);
	}
	
	IEnumerator GetScreenshot (bool openAfterShoot)
	{
		// Waiting for the end of the frame lets rendering finish before the camera is redrawn into
		// the temporary texture.
		yield return new WaitForEndOfFrame ();
		
		content.SetActive (false);
		
		RenderTexture tmp = RenderTexture.GetTemporary (Screen.width, 
				Screen.height, 24, RenderTextureFormat.Default);
		RenderTexture.active = tmp;
		Graphics.SetRenderTarget (tmp);
		
		Camera renderCamera = GameObject.Find ("Canvas/UICamera").GetComponent<Camera>();
		renderCamera.targetTexture = tmp;
		renderCamera.Render ();
		renderCamera.targetTexture = null;
		
		Vector3 scrPt1 = renderCamera.WorldToScreenPoint (pt1.position);
		Vector3 scrPt2 = renderCamera.WorldToScreenPoint (pt2.position);
		
		// pt1 acts as the top-left corner and pt2 as the bottom-right in screen space, so y from
		// pt2 is the lower edge that GetPixels expects.
		int width = (int)Mathf.Round (scrPt2.x - scrPt1.x);
		int height = (int)Mathf.Round (scrPt1.y - scrPt2.y);
		
		int x = (int)Mathf.Round (scrPt1.x);
		int y = (int)Mathf.Round (scrPt2.y);
		
		// The outer slices take 32% each and the middle takes the rest, e.g. a width of 500 gives
		// 160, 180 and 160 starting at x, x+160 and x+340.
		int[] widths = new int[]{(int)(0.32f * width), 0, 0};
		widths [1] = width - widths [0] * 2;
		widths [2] = widths [0];
		
		int[] xs = new int[]{x, 0, 0};
		xs [1] = xs [0] + widths [0];
		xs [2] = xs [1] + widths [1];
		
		content.SetActive (true);
		
		Texture2D fullTexture = new Texture2D (Screen.width,
		                                  Screen.height, TextureFormat.ARGB32, false, true);
		// ReadPixels reads from RenderTexture.active, which is still the temporary texture here.
		fullTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0, false);
		fullTexture.Apply (false);
		
		for (int i = 0; i < 3; ++i) {
			Texture2D texture = new Texture2D (widths [i],
			                                  height, TextureFormat.ARGB32, false, true);			
			texture.SetPixels (fullTexture.GetPixels (xs [i], y, widths [i], height));
			texture.Apply (false);
			
			Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			shutterImages [i].sprite = sprite;
			// The previous sprite for this slot is destroyed only after its replacement is
			// assigned.
			DestroySprite (createdSprites [i]);
			createdSprites [i] = sprite;
		}
		
		Destroy (fullTexture);
		
		Graphics.SetRenderTarget (null);
		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary (tmp);
		
		if (openAfterShoot)
						OpenMove ();

	}
	
	void OpenMove ()
	{
		TweenParms tParms = new TweenParms ();
		tParms.Prop ("openFactor", 1.0f);
		tParms.Ease (EaseType.EaseInOutCubic);
		tParms.OnUpdate (OpenUpdate);
		tParms.OnComplete (OpenComplete);
		
		// The one-second tween updates this component's openFactor by name, and OpenUpdate applies
		// each step to the parts.
		openTween = HOTween.To (this, 1.0f, tParms);
		
		UpdateButtonState ();
	}
	
	public void Close ()
	{
		if (!opened)
			return;
		
		opened = false;
		
		// Killing a running tween keeps an open and a close tween from both writing openFactor.
		if (openTween != null)
			HOTween.Kill (openTween);
		
		TweenParms tParms = new TweenParms ();
		tParms.Prop ("openFactor", 0.0f);
		tParms.Ease (EaseType.EaseInOutCubic);
		tParms.OnUpdate (OpenUpdate);
		tParms.OnComplete (CloseComplete);
		
		openTween = HOTween.To (this, 1.0f, tParms);
		
		UpdateButtonState ();
		
		HighlightDoll (false);
	}
	
	void UpdateButtonState ()
	{
		buttonAnimator.SetBool ("Open", opened);
	}
			   
	void OpenUpdate ()
	{
		for (int i = 0; i < 3; ++i) {
			shutterParts [i].localPosition = Vector3.Lerp (closePoses [i], openPoses [i],
			             openFactor);
		}
		
		// The button tracks the x of the third part.
		openButton.localPosition = new Vector3 (shutterParts [2].localPosition.x, openButton.localPosition.y,
		                                  openButton.localPosition.z);
	}
	
	void OpenComplete ()
	{				
		openTween = null;
	}
	
	void CloseComplete ()
	{	
		openTween = null;
		content.SetActive (false);
        var windowContent = GetComponentInParent<HeroesWindowContent>();
        if(windowContent.isOnlyBuyMode)
        {
            windowContent.ChangeTab(2);
            windowContent.ForceActivateNavButons();
        }
	}
	
	/// <summary>
	/// This skips CloseComplete, so no tab switch happens here.
	/// </summary>
	public void CloseImmediate ()
	{
		opened = false;	
		if (openTween != null)
			HOTween.Kill (openTween);
		
		openTween = null;
		openFactor = 0.0f;

		for (int i = 0; i < 3; ++i) {
			shutterParts [i].localPosition = closePoses [i];
		}
		
		openButton.localPosition = new Vector3 (shutterParts [2].localPosition.x, openButton.localPosition.y,
		                                  openButton.localPosition.z);
		
		content.SetActive (false);
		
		HighlightDoll (false);
	}
	
	//fixing colors when updating items
	public void UpdateShutters ()
	{
		// The refresh runs only when the shutter is open and its object active, redrawing the
		// slices without moving them.
		if (opened && gameObject.activeSelf)
						StartCoroutine (GetScreenshot (false));
	}
	
	void OnEnable ()
	{
		UpdateButtonState ();
	}
	
	void OnDestroy ()
	{
		foreach (Sprite sprite in createdSprites)
			DestroySprite (sprite);
	}
	
	/// <summary>
	/// Each sprite's texture was created alongside it in GetScreenshot, so both are destroyed
	/// together.
	/// </summary>
	void DestroySprite (Sprite sprite)
	{
		if (sprite != null) {
			Destroy (sprite.texture);
			Destroy (sprite);
		}
	}
}
