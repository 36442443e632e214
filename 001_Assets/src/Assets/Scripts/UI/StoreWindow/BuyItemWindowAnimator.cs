/*
 * Spawns store purchase effects from template components: flying star particles sent toward a
 * target, and a round burst. Each is a fresh copy that destroys itself. It also starts the storage
 * button icon animation.
 */
using UnityEngine;

public class BuyItemWindowAnimator : MonoBehaviour
{
	[SerializeField]
	private StorageButtonIconAnimator buttonAnimator;

	[SerializeField]
	private BuyAnimEffect buyEffect;

	[SerializeField]
	private BoughtAnimEffect boughtEffect;

	public void ShowSecondaryBuyEffect(Vector3 startPosition)
	{
		CreateStarsEffect(startPosition, Vector3.zero);
	}

	public void ShowPrimaryBuyEffect(Vector3 startPosition, Vector3 endPosition)
	{
		CreateStarsEffect(startPosition, endPosition);
	}

	public void ShowStorageButtonIcon()
	{
		buttonAnimator.OpenAnimStart();
	}

	public void ShowAchieveEffect(Vector3 circleStartPosition, float speedCoef = 1f)
	{
		// Achievement stars fly to the origin at z -11, while the round burst plays at the start
		// point.
		Vector3 vector = new Vector3(0f, 0f, -11f);
		CreateStarsEffect(circleStartPosition, vector, speedCoef);
		CreateRoundButtonEffect(circleStartPosition);
	}

	private void CreateStarsEffect(Vector3 startPosition, Vector3 endPosition, float speedCoef = 1f)
	{
		// The template itself is left untouched. Activating the copy lets it play even if the
		// template is inactive.
		GameObject gameObject = UnityEngine.Object.Instantiate(buyEffect.gameObject);
		gameObject.SetActive(true);
		gameObject.GetComponent<BuyAnimEffect>().StartMoving(startPosition, endPosition, speedCoef);
	}

	private void CreateRoundButtonEffect(Vector3 startPosition)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(boughtEffect.gameObject);
		gameObject.SetActive(true);
		gameObject.GetComponent<BoughtAnimEffect>().ShowAnimation(startPosition);
	}
}
