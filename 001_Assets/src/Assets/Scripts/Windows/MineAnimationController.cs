using UnityEngine;

// The mine picture of the mine window: the object of the mine's level is shown; an upgrade plays the animator's "Upgrade".
public class MineAnimationController : MonoBehaviour
{
	public GameObject[] levelObjects;
	public Animator animator;

	public void SetMinesLevel(int level, bool immediate)
	{
		int shown = Mathf.Clamp(level - 1, 0, levelObjects.Length - 1);
		for (int i = 0; i < levelObjects.Length; i++)
		{
			levelObjects[i].SetActive(i == shown);
		}
		if (!immediate && animator != null) animator.SetTrigger("Upgrade");
	}
}
