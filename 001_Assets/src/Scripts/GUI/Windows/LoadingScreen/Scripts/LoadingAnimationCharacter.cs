/*
 * Awake finds the child Animator, turns on one random background from the serialized list and
 * plays the configured sound. IsAnimationEnded reports true once the current state on layer 0 is
 * past 95% of its normalized time.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingAnimationCharacter : MonoBehaviour 
{
    private Animator _anim;
    public SoundID animSoundID;

    [SerializeField]
    private List<GameObject> _backgrounds;
    
    void Awake()
    {
        _anim = GetComponentInChildren<Animator>();

		_backgrounds [Random.Range (0, _backgrounds.Count)].SetActive(true);

        SoundManager.instance.playEffect(animSoundID);
	}

    public bool IsAnimationEnded()
    {
        return _anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f;
    }
}
