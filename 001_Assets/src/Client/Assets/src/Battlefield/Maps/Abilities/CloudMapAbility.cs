/*
 * Works like the map chest. Until triggered, each update looks up the unit nearest the cloud. Once
 * that unclaimed unit is within 0.1 on x, the cloud claims it and queues an attack command on the
 * cloud's unit id. collect then puts a StunnedUnit effect with the dreaminess prefab on the unit,
 * switches it to passive mode and destroys the cloud.
 */
using UnityEngine;

public class CloudMapAbility : BaseMapAbility
{
	[SerializeField]
	public GameObject DreaminessEffect;

	private bool _isTriggered;

	public override void Play(object additionallyData)
	{
		_isTriggered = false;
		transform.SetParent(Game.instance.battleField.BattlefieldCenter);

		base.Play(additionallyData);
	}

	public override void OnUpdate(float dt)
	{
		if (!_isTriggered)
		{
			DynamicUnit detectedUnit = Game.instance.battleField.GetNearToPointUnit(transform.position, new System.Type[] { typeof(StunnedUnit), typeof(ChestCarrier) }) as DynamicUnit;
			if (detectedUnit != null && !detectedUnit.willCarryTheChestOrTheCloud)
			{
				if (Mathf.Abs(detectedUnit.transform.position.x - transform.position.x) < 0.1f)
				{
					Debug.Log("CHEST COLLISION DETECTED");
					_isTriggered = true;
					detectedUnit.willCarryTheChestOrTheCloud = true;
					detectedUnit.addSpecialAttackCommand(new DynamicUnitCommandAttack(getUnitId(), detectedUnit.attackType));
				}
			}
		}
		base.OnUpdate(dt);
	}

	public void collect(DynamicUnit targetUnit)
	{
		targetUnit.AddEffect(new StunnedUnit(targetUnit, DreaminessEffect));
		targetUnit.setPassiveMode();
		Destroy(this.gameObject);
	}
}
