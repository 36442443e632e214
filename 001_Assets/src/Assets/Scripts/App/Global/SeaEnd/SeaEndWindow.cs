/*
 * Shows the end-of-sea screen over a frozen snapshot of the game. At the end of the first frame,
 * Render draws every enabled camera into a temporary texture, turns it into a sprite, hides the
 * Game and GUI objects, shows the content and fills up to three digit slots with the doubloon
 * count. Once the show animation completes, the lamp timer starts. Either its completion or the
 * collect button calls Collect, which acts once, hides the animation and returns to the map.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SeaEndWindow : MonoBehaviour
{
	public GameObject content;
	public SpriteRenderer screen;
	public SeaEndAnimation seaEndAnimation;
    public AwardCollectButton collectButton;
    public LampButton lampButton;
	public GameObject[] doubloonSlots;
	public Text[] doubloonValues;
    private float contentScale;
    private bool hidden;

    void Awake()
    {
        float aspect = (float)Screen.height / (float)Screen.width;
        // This scales relative to a 4:3 screen; on a 1920x1080 landscape screen the aspect is
        // 0.5625, giving 0.75 and a content scale of 75.
        contentScale = aspect / 0.75f;
        content.transform.localScale = new Vector3(100f * contentScale, 100f * contentScale, 1f);
        content.SetActive(false);
    }

	void Start()
	{
		StartCoroutine(Render());
        SoundManager.instance.playEffect(SoundID.seaEnd);
	}

	private IEnumerator Render()
	{
		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height = Screen.height;

		RenderTexture renderTexture = RenderTexture.GetTemporary(width, height, 24);
		
		// ReadPixels below copies from the active render texture, so it stays active until that
		// copy is done.
		RenderTexture.active = renderTexture;

		var cameras = new System.Collections.Generic.List<Camera>(Camera.allCameras);

		foreach(Camera camera in cameras)
		{
			if(camera.enabled)
			{
				float fov = camera.fov;

				camera.targetTexture = renderTexture;
				camera.Render();
				camera.targetTexture = null;
				camera.fov = fov;
			}
		}

		Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);

		texture.ReadPixels(new Rect(0f, 0f, width, height), 0, 0, false);
		texture.Apply();
		
		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary(renderTexture);

		// The sprite covers the whole capture with its pivot at the centre.
		Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, Screen.width, Screen.height), new Vector2(0.5f, 0.5f));

		screen.sprite = sprite;

		// The sprite is scaled against a 2048-pixel reference width and divided by contentScale; a
		// 1024-wide screen gives 2 before that division.
		float screenScale = 2048f / Screen.width;
		screen.transform.localScale = Vector3.one * screenScale / contentScale;

		// GameObject.Find returns only active objects, so both must be active at this point.
		GameObject.Find("Game").SetActive(false);
        GameObject.Find("GUI").SetActive(false);

		content.SetActive(true);

		seaEndAnimation.OnShowComplete += OnSeaEndAnimationShowComplete;
		seaEndAnimation.OnHide += OnSeaEndAnimationHide;

        collectButton.OnPress += OnCollectButtonPress;

		int doubloons = Game.instance.doubloons;

		// Digits are shown as hundreds, tens and ones, keeping only the last three; 1234 shows 2,
		// 3, 4, and 7 hides the first two slots.
		if(doubloons >= 100)
			doubloonValues[0].text = ("" + doubloons % 1000 / 100);
		else
			doubloonSlots[0].SetActive(false);

		if(doubloons >= 10)
			doubloonValues[1].text = ("" + doubloons % 100 / 10);
		else
			doubloonSlots[1].SetActive(false);

		doubloonValues[2].text = ("" + doubloons % 10);
	}

    private void OnSeaEndAnimationShowComplete()
    {
        Debug.Log("OnSeaEndAnimationShowComplete");
        lampButton.StartTimer();
        lampButton.OnComplete += Collect;
    }

	private void OnSeaEndAnimationHide()
	{
	}

	private void OnCollectButtonPress(AwardCollectButton button)
    {
        Collect();
    }

    private void Collect()
    {
        // The hidden flag makes Collect act once, whether it is reached from the button or from
        // the lamp timer.
        if(hidden)
            return;
        
        hidden = true;
        lampButton.StopTimer();
        seaEndAnimation.Hide();
        App.instance.windowManager.ReturnToMap();
    }
}
