/*
 * Shows a gate repair effect 3 units above a race's gate, either at once or after a delay. When
 * its animation completes, it hides and raises OnAnimationComplete. If there is no gate, Show
 * reports completion at once, so listeners are still notified.
 */
using UnityEngine;

public delegate void RepairGateEventHandler(RepairGate effect);
public class RepairGate : MonoBehaviour
{
	public event RepairGateEventHandler OnAnimationComplete;
	public EffectAnimation effectAnimation;

	private Race race;

	private void Awake()
	{
		effectAnimation.OnAnimationComplete += OnEffectAnimationComplete;
		this.gameObject.SetActive(false);
	}

	public void Show(Race race, float delay = 0)
	{
		if (race.Gate != null)
		{
			this.race = race;
			Vector3 gatePos = race.Gate.transform.position + new Vector3(0f, 3f, 0f);
			transform.localPosition = gatePos;

			// Cancels any pending delayed show, so repeated calls do not stack.
			this.CancelInvoke("DeferredShow");
			if (delay == 0)
			{
				DeferredShow();
			}
			else
			{
				Invoke("DeferredShow", delay);
			}
		}
		else
		{
			OnEffectAnimationComplete(null);
		}
	}

	private void DeferredShow()
	{
		// Checks the gate again because it can become null while the delay runs.
		if (race.Gate == null)
		{
			return;
		}
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		CancelInvoke("DeferredShow");
		this.gameObject.SetActive(false);
	}

	private void OnEffectAnimationComplete(EffectAnimation effectAnimation)
	{
		gameObject.SetActive(false);
		if (OnAnimationComplete != null)
		{
			OnAnimationComplete(this);
		}
	}
}
