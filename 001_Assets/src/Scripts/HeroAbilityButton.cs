/*
 * Hides or shows an ability button by playing Animator states and setting canUse to match.
 */
using UnityEngine;

public class HeroAbilityButton : MonoBehaviour
{
	[SerializeField]
	public bool canUse = true;

	private Animator _anim;
	
	// Use this for initialization
	void Start ()
	{
		_anim = GetComponent<Animator>();
	}

	void Hide()
	{
		canUse = false;
		_anim.Play("HideButton");
	}

	void Show()
	{
		canUse = true;
		_anim.Play("ShowButton");
	}
}
