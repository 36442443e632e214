/*
 * Cages a boss and drives the cage's animator-based lifecycle. Start registers handlers with the
 * animator's CageEvents behaviour, keyed by state name. SetBossToCage places the boss and hooks
 * its death, which triggers "End" on the animator. When the "exit" state ends, the cage raises
 * OnCageEradicateComplete and destroys itself.
 */
using UnityEngine;

public class Cage : MonoBehaviour {

	[SerializeField]
	Transform BossContainer;
	public Transform bossContainer { get { return BossContainer; } }

	[SerializeField]
	private Animator animator;

	private CageEvents ce;

	private Boss currentSlave;

	public CageEvent OnCageDeployComplete;

	public CageEvent OnCageEradicateComplete;

	public void SetBossToCage(Boss slave) {
		// Assigning OnUnitDeath replaces any handler the boss already had, so only the cage hears
		// the death. Zeroing local x centres the boss horizontally.
		currentSlave = slave;
		Vector3 p = currentSlave.transform.localPosition;
		p.x = 0;
		currentSlave.transform.localPosition = p;
		currentSlave.OnUnitDeath = OnSlaveDeath;
	}

	void OnSlaveDeath(BaseUnit unit) {
		animator.SetTrigger("End");
	}

	void Start() {
		ce = animator.GetBehaviour<CageEvents>();
		// The keys must match the state names in the animator; the handlers only react when that
		// state ends.
		ce.Shooters.Add("Enslavement_Hero_start", OnCageDeploy);
		ce.Shooters.Add("exit", OnCageEradicated);
	}

	void OnCageDeploy(AnimatorEventType type)
	{
		if (type == AnimatorEventType.end) {
			if(OnCageDeployComplete != null) {
				OnCageDeployComplete();
			}
		}
	}

	void OnCageEradicated(AnimatorEventType type)
	{
		if (type == AnimatorEventType.end) {
			if (OnCageEradicateComplete != null) {
				OnCageEradicateComplete();
			}
			Object.Destroy(gameObject);
		}
	}
}
