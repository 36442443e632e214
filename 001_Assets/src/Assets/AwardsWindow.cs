/*
 * Builds and runs the post-battle award screen. It scales the container to the screen shape,
 * splits the non-rating resources between a left and a right award prefab, fills their scrolls in
 * order, and spawns a collector sized to the resource count. Timed Invoke calls then drive the
 * sequence: the collector shows after its own delay, then the award panels hide and fall. When the
 * collector raises OnHide, the window closes and returns to the map. A tweened backdrop fade runs
 * alongside.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Holoville.HOTween;

public class AwardsWindow : MonoBehaviour {
	public SpriteRenderer fade;
	public Transform container;

	List<ResourceCount> resources;
	bool shown = false;

	/// <summary>
	/// Holder for the float that HOTween animates by the field name "value"; the fade sprite's
	/// alpha is read from it on each tween update.
	/// </summary>
	class TweenFactor {
		public float value;
	}

	TweenFactor fadeFactor = new TweenFactor();
	Tweener fadeTween = null;

	AwardAnimation leftAnimation;
	AwardAnimation rightAnimation;

	AwardCollector collector;
	SoundID collectorSoundFX;

	Dictionary<Transform, Text> anchors = new Dictionary<Transform, Text>();

	/// <summary>
	/// Must run before Start, which reads this list. Rating entries are dropped here, so every
	/// later index counts only displayable resources.
	/// </summary>
	public void setResourcesToDisplay(List<ResourceCount> res) {
		resources = res.FindAll(x => x.kind != ResourceKind.Rating); 
	}

	void Start () {
		// r is height over width. Below 0.74 the scale locks to 0.5625 / 0.75 = 0.75 whatever r
		// is, so 1920x1080 gives 0.75. Otherwise the scale is r / 0.75, so 1024x768 gives 1.
		float r = (float)Screen.height / (float)Screen.width;
		bool isTall = r < 0.74f;

		float diff = r / 0.75f;
		if(isTall) {
			diff *= 0.5625f / r;
		}
		container.transform.localScale = Vector3.one * diff;

		int leftCount = 0;

		// Random.Range with ints excludes its upper bound, so 2 or 3 resources give 1 or 2 on the
		// left and 5 gives 2 or 3. Counts of 4, 6 and 7 give 2, 3 and 3, and any other count
		// leaves leftCount at 0.
		switch(resources.Count) {
			case 1:
				leftCount = 1;
				break;
			case 2:
				leftCount = Random.Range(1, 3);
				break;
			case 3:
			case 5:
				leftCount = Random.Range(resources.Count / 2, resources.Count / 2 + 2);
				break;
			case 4: 
			case 6:
			case 7:
				leftCount = resources.Count / 2;
				break;
		}

		int rightCount = resources.Count - leftCount;

		// Capped at 3: with 7 resources the split is 3 left and 4 right, and the right side is cut
		// to 3.
		if(rightCount > 3) {
			rightCount = 3;
		}

		string ratio = "4x3";
		if(isTall) {
			ratio = "16x9";
		}

		List<AwardScroll> scrolls = new List<AwardScroll>();

		if(leftCount > 0) {
			// The prefab name encodes the slot count, the side and the aspect, for example
			// Win2_L_16x9.
			GameObject left = (GameObject) Instantiate(Resources.Load<GameObject>("GUI/Windows/Awards/Win" + leftCount + "_L_" + ratio));
			leftAnimation = left.GetComponent<AwardAnimation>();
			left.transform.SetParent(container, false);
			left.transform.localPosition = Vector3.zero;
			scrolls.AddRange(left.GetComponent<AwardAnimation>().scrolls);
		}

		if(rightCount > 0) {
			GameObject right = (GameObject) Instantiate(Resources.Load<GameObject>("GUI/Windows/Awards/Win" + rightCount + "_R_" + ratio));
			rightAnimation = right.GetComponent<AwardAnimation>();
			right.transform.SetParent(container, false);
			right.transform.localPosition = Vector3.zero;
			scrolls.AddRange(right.GetComponent<AwardAnimation>().scrolls);
		}
	
		// Left scrolls were added first, so resources fill the left panel in order and then the
		// right one.
		for(int n = 0; n < scrolls.Count; n++) {
			scrolls[n].setResource(resources[n]);
		}

		fade.color = new Color(1f,1f,1f,0f);
		ShowFade();

		ScreenNavigation.Hide();

		string collectorName = string.Empty;

		// Collector size follows the resource count: up to 2 uses Collector1, 3 or 4 uses
		// Collector3, and 5 or more uses Collector5, each with its own sound.
		if(resources.Count <= 2) {
			collectorName = "Collector1";
			collectorSoundFX = SoundID.awardsCollector1;
		} else if(resources.Count <= 4) {
			collectorName = "Collector3";
			collectorSoundFX = SoundID.awardsCollector2;
		} else {
			collectorName = "Collector5";
			collectorSoundFX = SoundID.awardsCollector3;
		}

		collector = ((GameObject) Instantiate(Resources.Load<GameObject>("GUI/Windows/Awards/" + collectorName))).GetComponent<AwardCollector>();
		collector.transform.SetParent(container, false);
		collector.OnHide += OnCollectorHide;
		Invoke("ShowCollector", collector.showDelay);
		SoundManager.instance.playEffect(SoundID.awardsEntry);
	}

	/// <summary>
	/// Killing the running tween first stops a show and a hide from driving fadeFactor at the same
	/// time.
	/// </summary>
	void ShowFade() {
		if(fadeTween != null) {
			HOTween.Kill(fadeTween);
		}
		TweenParms parms = new TweenParms();
		parms.Prop("value", 1f);
		parms.Ease(EaseType.EaseOutBack);
		parms.OnUpdate(ShowFadeUpdate);
		parms.OnComplete(ShowFadeComplete);
		fadeTween = HOTween.To(fadeFactor, 1f, parms);
	}

	void HideFade() {
		if(fadeTween != null) {
			HOTween.Kill(fadeTween);
		}
		TweenParms parms = new TweenParms();
		parms.Prop("value", 0f);
		parms.Ease(EaseType.EaseOutBack);
		parms.OnUpdate(ShowFadeUpdate);
		parms.OnComplete(ShowFadeComplete);
		fadeTween = HOTween.To(fadeFactor, 0.7f, parms);
	}

	/// <summary>
	/// Alpha peaks at half opacity when fadeFactor reaches 1; the null check covers updates that
	/// arrive after the sprite is gone.
	/// </summary>
	void ShowFadeUpdate() {
		if(fade != null) {
			fade.color = new Color(1f,1f,1f, fadeFactor.value * 0.5f);
		}
	}

	void ShowFadeComplete() {
		fadeTween = null;
	}

	void ShowCollector() {
		for(int n = 0; n < resources.Count; n++) {
			if(resources[n].kind != ResourceKind.Rating) {
				// The second argument grows by 0.2 per item from 2.5, so the third item gets 2.9.
				collector.items[n].SetResource(resources[n], 2.5f + n * 0.2f);
			} else {
				n--;
			}
		}
		collector.Show();
		SoundManager.instance.playEffect(collectorSoundFX);
		Invoke("HideAwards", collector.hideAwardsDelay);
		Invoke("Fall", 2f);
	}

	/// <summary>
	/// The left panel hides at once and the right one after the collector's hideAwardsDelta, which
	/// staggers the two sides.
	/// </summary>
	void HideAwards() {
		if(leftAnimation != null) {
			leftAnimation.HideAwards(0f);
		}
		if(rightAnimation != null) {
			rightAnimation.HideAwards(collector.hideAwardsDelta);
		}
	}

	void Fall() {
		if(leftAnimation != null) {
			leftAnimation.Fall();
		}
		if(rightAnimation != null) {
			rightAnimation.Fall();
		}
	}

	void OnCollectorHide() {
		CloseWindow();
	}

	/// <summary>
	/// Also reached through the collector's OnHide; it resets the time scale to 1 before popping
	/// the window and returning to the map.
	/// </summary>
	public void CloseWindow() {
        Time.timeScale = 1f;
		WindowManager.PopWindow(gameObject, "PopTypeClose");
		App.instance.windowManager.ReturnToMap();
	}
}
