using UnityEngine;

// The bird that carries a hired hero across the heroes hall; its clips call the two private methods below.
public class managerLess4 : MonoBehaviour
{
	public delegate void VertoletDel();

	public event VertoletDel OnHeroButtonActivate;
	public event VertoletDel OnHeroFlyComplete;

	/// <summary>
	/// Clips reach these private methods by name, so renaming one breaks their animation events.
	/// </summary>
	private void HeroButtonActivate()
	{
		if (OnHeroButtonActivate != null)
			OnHeroButtonActivate();
	}

	private void HeroFlyComplete()
	{
		if (OnHeroFlyComplete != null)
			OnHeroFlyComplete();
	}
}
