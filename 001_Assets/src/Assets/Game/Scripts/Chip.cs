/*
 * Pooled match-board piece: ChipsCache hands it out inactive, ShowAt places and activates it, and
 * HOTween tweens animate falling, moving and shaking. Hiding, directly or after HideFall drops it
 * off the board, resets traps and color, kills every tween and returns the chip to its cache. Show
 * and hide calls cancel each other's pending delayed invokes, so the latest call decides the end
 * state.
 */
using UnityEngine;

using Holoville.HOTween;

public class Chip : MonoBehaviour
{
	public ChipsCache chipsCache;
	public ChipKindLocal kind;
	public GameObject[] levelImages;
	public bool isTrapHero;
	public bool isTrapEnemy;

    public int index;

    /// <summary>
    /// True for the plain rune, empty, chest and dreaminess kinds, plus RedSpecial; the other bonus
    /// kinds are not normal.
    /// </summary>
    public bool isNormal
    {
        get
        {
            return kind == ChipKindLocal.Blue
                || kind == ChipKindLocal.Green
                || kind == ChipKindLocal.Purple
                || kind == ChipKindLocal.Red
                || kind == ChipKindLocal.RedSpecial
                || kind == ChipKindLocal.Empty
                || kind == ChipKindLocal.Chest
                || kind == ChipKindLocal.Dreaminess;
        }
    }
    
	[HideInInspector]
	public Transform chipTransform;
	[HideInInspector]
	public GameObject chipObject;
	
	void Awake ()
	{
		chipTransform = transform;
		chipObject = gameObject;
		// Starts hidden until ShowAt.
		chipObject.SetActive(false);
	}

	private Tweener fallTween;
	private Tweener shakeTween;
	private Tweener moveTween;
	
	private int mBonusLevel;
	/// <summary>
	/// For RedBonus a level L is stored as 2(L-1) plus 1 or 2 at random, so L = 2 gives 3 or 4. For
	/// the listed bonus kinds the image at index level-1 is the only one left active; level 0
	/// leaves all images off.
	/// </summary>
	public int bonusLevel
	{
		get { return mBonusLevel; }
		set 
		{
			mBonusLevel = value;
			if (kind == ChipKindLocal.RedBonus)
			{
				int rndLevel = Random.Range(1, 3);
				mBonusLevel = (mBonusLevel - 1) * 2 + rndLevel;
			}
			switch (kind)
			{
				case ChipKindLocal.Lightning:
				case ChipKindLocal.BlueBonus:
				case ChipKindLocal.GreenBonus:
				case ChipKindLocal.RedBonus:
				case ChipKindLocal.RedSpecial:
				for (int i = 0; i < levelImages.Length; i++)
					levelImages[i].SetActive(i == mBonusLevel - 1);
				break;
			}
		}
	}

	public void ShowAt(Vector3 pos, float delay = 0f)
	{
		chipTransform.localPosition = pos;
		
		CancelInvoke("DeferredShow");
		CancelInvoke("DeferredHide");
		
		if (delay == 0f)
			DeferredShow();
		else
			Invoke("DeferredShow", delay);
	}
	
	private void DeferredShow()
	{
		chipObject.SetActive(true);
	}

	public void Hide(float delay = 0f)
	{
		CancelInvoke("DeferredShow");
		CancelInvoke("DeferredHide");
		
		if (delay == 0f)
			DeferredHide();
		else
			Invoke("DeferredHide", delay);
	}
	
	private void DeferredHide ()
	{
		isTrapHero = false;
		isTrapEnemy = false;

		if (GetComponentInChildren<Renderer>() != null)
			GetComponentInChildren<Renderer>().material.color = Color.white;
		
		CancelInvoke("DeferredShow");
		CancelInvoke("DeferredDeactivate");
		CancelFall();
		StopShake();
		CancelMove();
		chipObject.SetActive(false);
		chipsCache.Put(this);
	}

	/// <summary>
	/// Hides the object without returning the chip to the cache or touching its tweens.
	/// </summary>
	public void Deactivate(float delay = 0f)
	{
		CancelInvoke("DeferredDeactivate");

		if (delay == 0f)
			DeferredDeactivate();
		else
			Invoke("DeferredDeactivate", delay);
	}
	
	private void DeferredDeactivate ()
	{
		chipObject.SetActive(false);
	}
	
	/// <summary>
	/// Bounces into pos over 0.75 s after any shake, fall or move is stopped.
	/// </summary>
	public void FallTo(Vector3 pos, float delay = 0f)
	{
		StopShake();
		CancelFall();
		CancelMove();
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", pos);
		parms.Ease(EaseType.EaseOutBounce);
		parms.Delay(delay);
		parms.OnComplete(FallComplete);
		fallTween = HOTween.To(chipTransform, 0.75f, parms);
	}

	void FallComplete ()
	{
		CancelFall();
	}
	
	
	void CancelFall()
	{
		if (fallTween != null) HOTween.Kill(fallTween);
		fallTween = null;
	}
	
	/// <summary>
	/// Drops the chip by one board height (MAP_HEIGHT times CELL_HEIGHT) with a back-ease, then
	/// hides it and returns it to the cache.
	/// </summary>
	public void HideFall(float delay = 0f)
	{
		StopShake();
		CancelFall();
		CancelMove();
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new Vector3(chipTransform.localPosition.x,
		                                        chipTransform.localPosition.y - Game.instance.MAP_HEIGHT * Game.instance.CELL_HEIGHT, 
		                                        chipTransform.localPosition.z));
		parms.Ease(EaseType.EaseInBack);
		parms.Delay(delay);
		parms.OnComplete(HideFallComplete);
		fallTween = HOTween.To(chipTransform, 0.75f, parms);
	}
	
	void HideFallComplete ()
	{
		DeferredHide();
	}
	
	/// <summary>
	/// Unlike FallTo this leaves a running shake in place.
	/// </summary>
	public void MoveTo(Vector3 pos, float delay = 0f)
	{
		CancelFall();
		CancelMove();
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", pos);
		parms.Ease(EaseType.EaseInOutCubic);
		parms.Delay(delay);
		parms.OnComplete(MoveComplete);
		moveTween = HOTween.To(chipTransform, 0.7f, parms);
	}
	
	void MoveComplete ()
	{
		CancelMove();
	}
	
	void CancelMove()
	{
		if (moveTween != null) HOTween.Kill(moveTween);
		moveTween = null;
	}
	
	/// <summary>
	/// Swings scale to 1.1 and tilt to 5 degrees back and forth with no end; a second call while
	/// shaking does nothing until StopShake.
	/// </summary>
	public void StartShake(float delay = 0f)
	{
		CancelFall();
		if (shakeTween != null)
            return;

		TweenParms parms = new TweenParms();
		parms.Prop("localScale", Vector3.one * 1.1f);
		parms.Prop("localEulerAngles", new Vector3(0f, 0f, 5f));
		parms.Ease(Holoville.HOTween.EaseType.EaseInOutQuad);
		parms.Delay(delay);
		parms.Loops(-1, LoopType.YoyoInverse);
		parms.OnComplete(FallComplete);
		shakeTween = HOTween.To(chipTransform, 0.2f, parms);
	}
	
	/// <summary>
	/// Also resets rotation and scale, since a killed looping tween leaves them mid-swing.
	/// </summary>
	public void StopShake ()
	{
		if (shakeTween != null) HOTween.Kill(shakeTween);
		shakeTween = null;
		chipTransform.localEulerAngles = Vector3.zero;
		chipTransform.localScale = Vector3.one;
	}
}
