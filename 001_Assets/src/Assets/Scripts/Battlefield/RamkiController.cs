/*
 * Plays one named Animator state on Show and another on Hide, both through the serialized _anim.
 */
using UnityEngine;

public class RamkiController : MonoBehaviour
{
	[SerializeField]
	private Animator _anim;

	public void Hide()
	{
		this._anim.Play("Ramka_Zaezd");
	}

	public void Show()
	{
		this._anim.Play("Ramka_Viezd");
	}
}
