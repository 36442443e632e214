/*
 * Runs the character part of a hint: it loops a start sound, can show a teeth resource indicator
 * half a second after being asked, and on Hide swaps to the hide sound and sets the animator's
 * Hide flag. Its own OnHide is raised when the HintCharacterAnimation reports the hide animation
 * complete.
 */
using UnityEngine;
using System.Collections;

public delegate void HintCharacterEventHandler();

public class HintCharacter : MonoBehaviour 
{
	public event HintCharacterEventHandler OnHide;

	public Animator characterAnimator;
	public HintCharacterAnimation characterAnimation;
    	public WindowIndicators indicators;

  	public SoundID hintStartSoundID;
  	public SoundID hintHideSoundID;

  	private bool _isIndicatorsShown;

	void Start()
	{
		characterAnimation.OnHide += OnCharacterAnimationHide;
        	if (SoundManager.instance)
            		SoundManager.instance.playEffectLoop(hintStartSoundID);
	}

    public void ShowIndicators()
    {
        StartCoroutine(ShowResources());
    }

    private IEnumerator ShowResources()
    {
        yield return new WaitForSeconds(0.5f);
        if (indicators != null)
        {
            _isIndicatorsShown = true;
            indicators.Show();
            indicators.init(new ResourceKind[] { ResourceKind.Teeth });
        }
    }

	public void Hide()
	{
        	// Once the Hide flag is set further calls return early, so sounds and indicators are
        	// not switched twice.
        	if (characterAnimator.GetBool("Hide")) 
			return;

        	if (_isIndicatorsShown)
    			indicators.Hide();
	
        SoundManager.instance.stopEffectLoop(hintStartSoundID);
        SoundManager.instance.playEffectLoop(hintHideSoundID);

		characterAnimator.SetBool("Hide", true);
	}
	
	void OnCharacterAnimationHide()
	{
		if(OnHide != null)
		{
			OnHide();
		}
	}

    void OnDestroy()
    {
        if (SoundManager.instance)
        {
        	SoundManager.instance.stopEffectLoop(hintStartSoundID);
        	SoundManager.instance.stopEffectLoop(hintHideSoundID);
        }
    }
}
