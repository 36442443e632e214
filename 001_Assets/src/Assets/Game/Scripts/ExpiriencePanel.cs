/*
 * Flips the Animator's "pressArrow" bool on each arrow press, using the Animator that Awake finds
 * on the same object.
 */
using UnityEngine;

public class ExpiriencePanel : MonoBehaviour
{
    Animator _anim;

    public ExpiriencePanel()
    {
        
    }

    void Awake()
    {
        _anim = GetComponent<Animator>();
    }

    public void ArrowPressed()
    {
        _anim.SetBool("pressArrow", !_anim.GetBool("pressArrow"));
    }

}
