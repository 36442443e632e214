/*
 * Arena loading screen that takes its fade state from an ArenaLoadingAnimation. Start subscribes
 * to the animation's events and plays one of two loader sounds at random. When the show phase
 * completes, the fade-in counts as done, scene loading is allowed and the fade-out-start event is
 * raised, and when the hide phase completes the fade-out is marked done and its completion event
 * fires. Each frame the button is clamped so it cannot move past its target in the chosen
 * direction.
 */
using UnityEngine;

public class ArenaLoadingWindow : BaseLoadingWindow 
{
    public bool moveDown = false;

    public ArenaLoadingAnimation arenaLoadingAnimation;
    public Transform buttonContainer;
    public Transform button;
    public Transform buttonTarget;

    private bool _canLoadScene = false;
    private bool _isFadeInComplete = false;
    private bool _isFadeOutComplete = false;

    void Start()
	{
        arenaLoadingAnimation.OnShowStart += OnAnimationShowStart;
        arenaLoadingAnimation.OnShowComplete += OnAnimationShowComplete;
        arenaLoadingAnimation.OnHideComplete += OnAnimationHideComplete;

        // Int Range excludes its upper bound, so this draws 0 or 1 and each sound has an even
        // chance.
        if (UnityEngine.Random.Range(0, 2) == 0)
            SoundManager.instance.playEffect(SoundID.arenaLoader1);
        else SoundManager.instance.playEffect(SoundID.arenaLoader2);
    }
    void Update()
    {
        if (button != null)
            if (moveDown)
            {
                // With moveDown the button's y is capped at the target's y; otherwise it is kept
                // at or above it.
                button.position = new Vector3(button.position.x,  Mathf.Min(button.position.y, buttonTarget.position.y), button.position.z);
            }
            else
            {
                button.position = new Vector3(button.position.x, Mathf.Max(button.position.y, buttonTarget.position.y), button.position.z);
            }
    }

    private void OnAnimationShowStart()
	{

	}

    private void OnAnimationShowComplete()
	{
        _isFadeInComplete = true;
        _canLoadScene = true;
		FireOnFadeOutStart();
	}
	
    private void OnAnimationHideComplete()
	{
        _isFadeOutComplete = true;
		FireOnFadeOutComplete();
    }

    public override void CloseFadeAnimation()
    {

    }

    public override bool CanLoadScene()
    {
        return _canLoadScene;
    }

    public override bool IsFadeInComplete()
    {
        return _isFadeInComplete;
    }

    public override bool IsFadeOutComplete()
    {
        return _isFadeOutComplete;
    }
}
