/*
 * Places a chest on the battlefield and hands it to a unit that reaches it. While not triggered,
 * each update asks the battlefield for the unit nearest the chest. When that unit is unclaimed and
 * within 0.1 on x, the chest claims it and queues an attack command on the chest's unit id.
 * collectChest detaches the chest, swaps the animation for a static copy and adds a ChestCarrier
 * effect to the unit. chestDropped returns the chest at the carrier's x and the saved height and
 * rearms detection. useChest ends the carrier's effect and destroys the chest.
 */
using UnityEngine;

public class ChestMapAbility : BaseMapAbility
{
	[SerializeField] private GameObject chest;
	[SerializeField] private GameObject chestAnim;
	private GameObject _chestStatic;
	[SerializeField] private GameObject unitEffectPrefab;

	private bool _isTriggered;
	/// <summary>
	/// Height saved in collectChest, so a dropped chest lands at its original y rather than the
	/// carrier's.
	/// </summary>
	private float _initialYPos;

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
				float posX = transform.position.x;
				// Example: with the chest at x 4.00, a unit at 3.95 gives 0.05 and triggers, while
				// a unit at 3.85 gives 0.15 and keeps waiting.
				if (Mathf.Abs(detectedUnit.transform.position.x - posX) < 0.1f)
				{
					Debug.Log("CHEST COLLISION DETECTED");
					// _isTriggered stops detection until chestDropped clears it. The unit flag
					// stops another chest or cloud from claiming the same unit.
					_isTriggered = true;
					detectedUnit.willCarryTheChestOrTheCloud = true;
					detectedUnit.addSpecialAttackCommand(new DynamicUnitCommandAttack(getUnitId(), detectedUnit.attackType));
				}
			}
		}
		base.OnUpdate(dt);
	}

	public void chestDropped(Vector3 carrierPos)
	{
		_isTriggered = false;
		transform.SetParent(Game.instance.battleField.BattlefieldCenter);
		this.gameObject.SetActive(true);
		carrierPos.y = _initialYPos;
		transform.position = carrierPos;
	}

	public void collectChest(DynamicUnit targetUnit)
	{
		_initialYPos = transform.position.y;
		transform.SetParent(null);

		// The static copy is built only on the first pickup; pickups after a drop reuse it.
		if (_chestStatic == null)
		{
			_chestStatic = Instantiate(chest);
			_chestStatic.transform.SetParent(transform);
			_chestStatic.transform.position = chest.transform.position;
			chestAnim.SetActive(false);
		}

		targetUnit.AddEffect(new ChestCarrier(targetUnit, unitEffectPrefab, this, getUnitId()));
	}

	public void useChest(DynamicUnit carrier)
	{
		// Clears the claim so map abilities can detect this unit again.
		carrier.willCarryTheChestOrTheCloud = false;
		IUnitBufEffect effect = carrier.GetEffect(ConcreteBufType.ChestEffectBuf);
		effect.timeLeft = 0;
		Debug.Log("CHEST USED");
		Destroy(this.gameObject);
	}
}
