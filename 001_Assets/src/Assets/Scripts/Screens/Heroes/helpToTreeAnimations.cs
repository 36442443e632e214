using UnityEngine;

// The heroes hall tree: each flag set by the hall fires the animator trigger of the same name on the next frame.
public class helpToTreeAnimations : MonoBehaviour
{
	public GameObject Vertolet;
	public GameObject Poloska;
	public bool pressBook;
	public bool pressGreenBotton;
	public bool newStartThisTreeBig;

	private Animator _animator;

	private void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	private void Update()
	{
		pressBook = fire(pressBook, "pressBook");
		pressGreenBotton = fire(pressGreenBotton, "pressGreenBotton");
		newStartThisTreeBig = fire(newStartThisTreeBig, "newStartThisTreeBig");
	}

	/// <summary>
	/// Always returns false, so a flag is used up after one frame even with no Animator.
	/// </summary>
	private bool fire(bool flag, string trigger)
	{
		if (flag && _animator != null) _animator.SetTrigger(trigger);
		return false;
	}

	public bool IsPoloskaActivated()
	{
		return Poloska.activeSelf;
	}
}
