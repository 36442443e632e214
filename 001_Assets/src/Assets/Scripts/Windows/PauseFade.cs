/*
 * Fades a pause overlay through its CanvasGroup while a light image blinks, all on unscaled time
 * so both keep moving when Time.timeScale is zero. A background click raises OnStartHide and fades
 * out, then the window is popped and OnHide is raised. Holding the button drives the light to full
 * alpha.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class PauseFade : MonoBehaviour
{
	private enum PauseFadeMode
	{
		Hidden,
		Show,
		Shown,
		Hide
	}

	public LayoutElement							backCenterColumn;
	public LayoutElement							backCenter;
	public GameObject								image;
	public Image									light;

	private CanvasGroup								canvasGroup;
	private PauseFadeMode							mode;
	private float									alphaTime;
	private float									currentAlpha;
	private TweenVar								alphaTweenVar;
	
	private float									lightTime;
	private float									lightDuration;
	private float									destLightAlpha;
	private float									currentLightAlpha;
	private TweenVar								lightTweenVar;

	private bool									pressed;

	void Awake()
	{
		light.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		canvasGroup = gameObject.GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0.0f;
	}

	void Start ()
	{
		// Scales by how much taller than 4:3 the screen is: 1024x768 gives 1, and 1920x1080 gives
		// 0.5625 / 0.75 = 0.75.
		float ratio = (float)Screen.height / (float)Screen.width;
		float scale = ratio / (3.0f / 4.0f);
		
		image.transform.localScale = Vector3.one * scale;
		Vector2 newSize = new Vector2(Mathf.Round(backCenter.preferredWidth) * scale, Mathf.Round(backCenter.preferredHeight) * scale);
		backCenter.preferredWidth = newSize.x;
		backCenter.preferredHeight = newSize.y;

		backCenterColumn.preferredWidth = newSize.x;

		Show();
		// Starts the first blink, which also creates lightTweenVar before Update reads it.
		LightAlphaTweenComplete();
	}

	void Show()
	{
		// Fades last one second and start from the alpha already reached, so a Hide during the
		// fade-in does not jump.
		alphaTweenVar = new TweenVar(currentAlpha, 1.0f, 1.0f, EaseType.EaseOutCubic);
		alphaTime = 0.0f;
		mode = PauseFadeMode.Show;
	}

	void Hide()
	{
		alphaTweenVar = new TweenVar(currentAlpha, 0.0f, 1.0f, EaseType.EaseOutCubic);
		alphaTime = 0.0f;
		mode = PauseFadeMode.Hide;
	}

	void Update()
	{
		switch(mode)
		{
			// Shown and Hidden leave alphaTime at 1, so the tween keeps returning its end value.
			case PauseFadeMode.Show :
				alphaTime += Time.unscaledDeltaTime;
				if (alphaTime >= 1.0f)
				{
					alphaTime = 1.0f;
					mode = PauseFadeMode.Shown;
				}
				break;
			case PauseFadeMode.Hide :
				alphaTime += Time.unscaledDeltaTime;
				if (alphaTime >= 1.0f)
				{
					alphaTime = 1.0f;
					mode = PauseFadeMode.Hidden;
					// The mode leaves Hide here, so the pop and OnHide happen once per Hide.
					HideTweenComplete();
				}
				break;
		}

		currentAlpha = alphaTweenVar.Update(alphaTime);
		canvasGroup.alpha = currentAlpha;
		
		lightTime += Time.unscaledDeltaTime;
		if (lightTime >= lightDuration)
		{
			lightTime = lightDuration;
			LightAlphaTweenComplete();
		}
		
		currentLightAlpha = lightTweenVar.Update(lightTime);
		LightAlphaTweenUpdate ();
	}

	private void HideTweenComplete()
	{
        WindowManager.PopWindow(gameObject, "PopTypeClose");
		if (OnHide != null)
			OnHide();
	}

	private void Blink()
	{
		// 0.3 seconds to reach full alpha, 0.5 for any other target.
		lightDuration = destLightAlpha == 1.0f ? 0.3f : 0.5f;
		lightTweenVar = new TweenVar(currentLightAlpha, destLightAlpha, lightDuration, EaseType.EaseInOutCubic);
		lightTime = 0.0f;
	}

	private void LightAlphaTweenUpdate()
	{
		light.color = new Color(1.0f, 1.0f, 1.0f, currentLightAlpha);
	}

	private void LightAlphaTweenComplete()
	{
		// When pressed, the target is 1. Otherwise the light alternates between 0 and a random
		// 0.1–0.25, and a release from 1 takes the last branch and fades to 0.
		if (pressed)
			destLightAlpha = 1.0f;
		else if (destLightAlpha == 0.0f)
			destLightAlpha = UnityEngine.Random.Range(0.1f, 0.25f);
		else
			destLightAlpha = 0.0f;
		Blink();
	}

	public void OnBackgroundClick()
	{
		if (OnStartHide != null)
			OnStartHide();
		Hide();
	}

	public void OnButtonDown()
	{
		pressed = true;
		LightAlphaTweenComplete();
	}

	public void OnButtonUp()
	{
		pressed = false;
		LightAlphaTweenComplete();
	}

	public event PauseFadeEventHandler OnHide;
	public event PauseFadeEventHandler OnStartHide;
}
