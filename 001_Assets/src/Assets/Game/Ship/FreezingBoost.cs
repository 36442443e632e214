using UnityEngine;

// the visible effect of a sea booster: it stays for duration seconds (set again when the booster is used again)
public class FreezingBoost : MonoBehaviour
{
	public float duration;

	private void Update()
	{
		duration -= Time.deltaTime;
		if (duration <= 0f) Destroy(gameObject);
	}
}
