using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour
{
	public bool continuePlaying; 
	//If we have Time.TimeScale = 0 then particle don't update, it's base unity mechanick
	//but we want to add new abilities with new particle effect, which we can be play ever > 0 time scale
	private ParticleSystem particleSystem;

	void Awake ()
	{
		particleSystem = gameObject.GetComponent<ParticleSystem>();
	}

	void Update ()
	{
		if (Time.timeScale == 0 || continuePlaying)
		{
			//Updates the particle system in playmode independent of timeScale
			particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
		}
	}
}
