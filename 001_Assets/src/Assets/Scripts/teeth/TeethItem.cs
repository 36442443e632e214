/*
 * Drives one buyable currency entry in the teeth shop. init fills the price and amount labels from
 * the store product and hides the decorative effects. It then subscribes to the owning window's
 * scroll events, so the effects appear once the scroll finishes opening and are destroyed when it
 * starts closing. Pressing buy passes this entry's purchase id to the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class TeethItem : MonoBehaviour
{
	public Transform[] effects;

	public Text cost;
	public Text count;

	private MoneyInfo _moneyInfo;
	private TeethWindow _owner;

	public void init(MoneyInfo moneyInfo, TeethWindow owner, Product product)
	{
		_moneyInfo = moneyInfo;
		_owner = owner;

		// With no product (no purchase manager, or an unknown id), the labels keep their prefab
		// text.
		if(product != null) {
			cost.text = product.metadata.localizedPrice + "\n" + product.metadata.isoCurrencyCode;
			count.text = Utils.formatCountText(moneyInfo.getResource().count).ToString();
		}

		EffectActive(false);
		_owner.OnScrollDeploy += OnDeployParent;
		_owner.OnScrollErade += OnEradicateParent;
	}

	private void OnEradicateParent()
	{
		DestroyEffects();
	}

	private void OnDestroy()
	{
		_owner.OnScrollDeploy -= OnDeployParent;
		_owner.OnScrollErade -= OnEradicateParent;
	}

	private void EffectActive(bool state)
	{
		foreach (var e in effects)
			if (e)
				e.gameObject.SetActive(state);
	}

	private void OnDeployParent()
	{
		EffectActive(true);
	}

	private void DestroyEffects()
	{
		foreach (var e in effects)
			Destroy(e.gameObject);
	}

	public void buyPressed()
	{
		_owner.buyMoney(_moneyInfo.getPurchaseId());
	}
}
