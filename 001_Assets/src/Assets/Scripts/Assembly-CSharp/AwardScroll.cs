/*
 * Displays one awarded resource as an icon with a count label. setResource must be called before
 * Start, because Start reads the resource. The icon starts at scale zero and, after showDelay,
 * tweens back to its original scale over 0.5 seconds with EaseOutBack. Hide turns the icon off at
 * once or after a delay.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class AwardScroll : MonoBehaviour
{
	public AwardSwitokSize redFlag;

	public bool moveFlagToLeft;

	public Text label;

	public float showDelay;

	private ResourceCount resource;

	private SpriteRenderer icon;

	private Transform iconTransform;

	private Vector3 showScale;

	public void setResource(ResourceCount res)
	{
		resource = res;
	}

	private void Start()
	{
		iconTransform = base.transform;
		showScale = iconTransform.localScale;
		iconTransform.localScale = Vector3.zero;
		showResourceIcon();
		label.text = string.Empty + resource.count;
		// A count with 3 or more characters shifts the label and widens the flag.
		if (label.text.Length > 2)
		{
			ChangeLabelPostion();
		}
		Invoke("Show", showDelay);
	}

	private void showResourceIcon()
	{
		icon = GetComponent<SpriteRenderer>();
		icon.sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)resource.kind);
	}

	private void ChangeLabelPostion()
	{
		// For "250", two extra characters put the label at x = 20, or -20 when moveFlagToLeft is
		// set.
		int extraChars = label.text.Length - 1;
		label.transform.localPosition = new Vector3((float)((moveFlagToLeft ? (-10) : 10) * extraChars), 0f, 0f);
		redFlag.SetTextSize(label.text.Length);
	}

	public void Show()
	{
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localScale", showScale);
		tweenParms.Ease(EaseType.EaseOutBack);
		HOTween.To(iconTransform, 0.5f, tweenParms);
	}

	public void Hide(float delay)
	{
		// A delay of 0 hides the icon immediately; any other value schedules _Hide.
		if (delay == 0f)
		{
			icon.gameObject.SetActive(false);
		}
		else
		{
			Invoke("_Hide", delay);
		}
	}

	private void _Hide()
	{
		icon.gameObject.SetActive(false);
	}
}
