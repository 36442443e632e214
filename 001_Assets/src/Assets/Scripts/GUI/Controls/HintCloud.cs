/*
 * Holds per-hint settings that Hint reads when placing the character.
 */
using UnityEngine;

public class HintCloud : MonoBehaviour 
{
	public bool canHideByClick = true;
	public Vector3 charPos;
	public Animator cloudAnimator;
	public bool flipCharHorizontal;

}
