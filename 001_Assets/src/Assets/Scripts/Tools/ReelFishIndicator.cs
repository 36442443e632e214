/*
 * Plays the MoveArrowFish state on this object's Animator each time Play is called.
 */
using UnityEngine;

public class ReelFishIndicator : MonoBehaviour {

    Animator _anim;

    void Start()
    {
        _anim = GetComponent<Animator>();    
    }

    public void Play()
    {
        _anim.Play("MoveArrowFish");
    }
}
