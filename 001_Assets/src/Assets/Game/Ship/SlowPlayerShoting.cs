using UnityEngine;

// carried by a sea creature that slows the ship's shooting after it hits: the ship shoots every attackSpeedTime seconds for duration
public class SlowPlayerShoting : MonoBehaviour
{
	/// <summary>
	/// These defaults apply unless the component overrides them in the inspector.
	/// </summary>
	public float attackSpeedTime = 5f;
	public float duration = 3f;
}
