/*
 * Shows an opponent-search popup. Start animates it open, shows a searching label, then after four
 * seconds allows play and changes the label. Opening rotates the "Content" child and grows a scene
 * Mask to height 1000. A click on "Fade" or "Content" collapses that Mask, rotates Content away
 * and then pops the window.
 */
using Holoville.HOTween;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnemyWindow : MonoBehaviour, IEventSystemHandler, IPointerClickHandler
{
	public Transform clock;

	public Text winsValue;

	public Text losesValue;

	public Button playButton;

	public Text playLabel;

	private bool canPlay;

	private void StartClockCicle()
	{
		TweenParms tweenParms = new TweenParms().Prop("localRotation", Quaternion.Euler(0f, 0f, clock.transform.localRotation.eulerAngles.z + 350f)).Loops(-1, LoopType.YoyoInverse)
			.SpeedBased();
		HOTween.To(clock, 0.4f, tweenParms);
	}

	public void OnPointerClick(PointerEventData data)
	{
		// Compares against the exact object hit, so clicks that land on child elements such as the
		// play button do not close the window.
		if (data.pointerCurrentRaycast.gameObject == base.transform.Find("Fade").gameObject || data.pointerCurrentRaycast.gameObject == base.transform.Find("Content").gameObject)
		{
			SoundManager.instance.playEffect(SoundID.clickMenu);
			HideWindowInfo();
		}
	}

	private void ShowWindowAnim()
	{
		TweenParms tweenParms = new TweenParms().Prop("localRotation", Vector3.one).Ease(EaseType.EaseOutBack);
		HOTween.To(base.transform.Find("Content"), 0.5f, tweenParms);
		WindowShowComplete();
	}

	private void HideWindowInfo()
	{
		// Takes the first active Mask found anywhere in the scene, not necessarily one under this
		// window; WindowShowComplete uses the same lookup.
		Mask mask = Object.FindObjectOfType(typeof(Mask)) as Mask;
		RectTransform component = mask.GetComponent<RectTransform>();
		TweenParms tweenParms = new TweenParms().Prop("sizeDelta", new Vector2(component.sizeDelta.x, 0f)).Ease(EaseType.EaseOutBack);
		HOTween.To(component, 0.8f, tweenParms);
		HideWindowAnim();
	}

	private void HideWindowAnim()
	{
		// The 0.5 s delay lets the 0.8 s mask collapse run first, so the window is popped from
		// OnComplete about 0.8 s after the click.
		TweenParms tweenParms = new TweenParms().Prop("localRotation", new Vector3(0f, 0f, -90f)).Ease(EaseType.EaseOutBack).OnComplete(OnClose)
			.Delay(0.5f);
		HOTween.To(base.transform.Find("Content"), 0.3f, tweenParms);
	}

	private void WindowShowComplete()
	{
		Mask mask = Object.FindObjectOfType(typeof(Mask)) as Mask;
		RectTransform component = mask.GetComponent<RectTransform>();
		TweenParms tweenParms = new TweenParms().Prop("sizeDelta", new Vector2(component.sizeDelta.x, 1000f)).Ease(EaseType.EaseOutBack).Delay(0.1f);
		HOTween.To(component, 1f, tweenParms);
	}

	private IEnumerator Start()
	{
		playLabel.text = Strings.instance["searchOpponent"];
		ShowWindowAnim();
		// OnPlay ignores presses until this wait ends and canPlay is set.
		yield return new WaitForSeconds(4f);
		canPlay = true;
		playLabel.text = Strings.instance["windowEnemyPlay"];
	}

	public void OnClose()
	{
		WindowManager.PopWindow(base.gameObject);
	}

	public void OnPlay()
	{
		if (canPlay)
		{
			GameLauncher.startLocalGame(GameMode.SimpleGame);
		}
	}
}
