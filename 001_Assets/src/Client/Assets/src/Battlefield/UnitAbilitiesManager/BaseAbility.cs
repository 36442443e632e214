using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using taltalia;
using taltalia.model;
using taltalia.abilities;
using System.Linq;
using taltalia.abilities.events;

public abstract class BaseAbility : MonoBehaviour
{
	protected DynamicUnit unit;
	[SerializeField]
	protected GameObject _abilityPrefab;
	public GameObject abilityPrefab { get { return _abilityPrefab; } set { _abilityPrefab = value; } }

	protected DynamicUnit baseUnit;

	public SkillsInfo ability { get; protected set; }

	protected List<AbilityEvent> _abilities;
	protected int _packetIndex;

	public abstract int GetAbilityID();

	private void Start()
	{
		unit = GetComponent<DynamicUnit>();
		if (unit == null)
		{
			Debug.LogError(gameObject + " that have ability component,does not have Unit component. Please check!");
		}
		else
		{
			baseUnit = unit;
			unit.OnTerminate = OnTerminate;
		}
		ability = Info.GetSkillsById(GetAbilityID());
		_abilities = unit.getSummonAbilityEvents(GetAbilityID());
		OnInitialize();
	}

	public void setPacketIndex(int packetIndex)
	{
		this._packetIndex = packetIndex;
	}

	protected BaseUnit setUnitHealthChecked(int unitInstanceId, float health)
	{
		BaseUnit unit = Game.instance.findUnitBuyInstanceId(unitInstanceId);
		if (unit != null)
		{
			unit.setHealthChecked(_packetIndex, health);
			return unit;
		}
		return null;
	}

	public void Play()
	{
		requestAbility();
	}

	// request from server for play this ability
	protected virtual void requestAbility()
	{

	}

	public void executeAbility(AbilityEvent abilityEvent)
	{
		OnExecution(abilityEvent);
		StartCoroutine(WaitOnEndAbility(abilityEvent));
	}

	#region ABSTRACT_EVENT_METHODS
	/// <summary>
	/// Called once the ability component has been set up on its unit.
	/// </summary>
	protected virtual void OnInitialize() { }

	/// <summary>
	/// Called by server reques for enable this ability.
	/// </summary>
	protected abstract void OnExecution(AbilityEvent aEvent);

	/// <summary>
	/// Called when the ability's time has run out after execution.
	/// </summary>
	protected abstract void OnEndAbility(AbilityEvent aEvent);
	#endregion

	/// <summary>
	/// Waits the necessary amount of time for the effect to complete.
	/// </summary>
	protected virtual IEnumerator AbilityTimeTracer(AbilityEvent aEvent)
	{
		yield return new WaitForSeconds(aEvent.Seconds);
	}

	IEnumerator WaitOnEndAbility(AbilityEvent aEvent)
	{
		yield return StartCoroutine(AbilityTimeTracer(aEvent));
		OnEndAbility(aEvent);
	}
	#region TERMINATE_MOBILE_UNIT
	/// <summary>
	/// Called when unit is terminated and life time of unit is finished.
	/// </summary>
	private void OnTerminate()
	{
		OnTerminateDisable();
		this.enabled = false;
	}

	protected virtual void OnTerminateDisable() { }
	#endregion

	protected DynamicUnitCommandRequestAbility CreateAbilityCommand(List<taltalia.model.SharedUnitTarget> targets, int SubID = 0)
	{
		return new DynamicUnitCommandRequestAbility(GetAbilityID(), targets, SubID);
	}

	protected void SendRequestAbility()
	{
		SendRequestAbility(new List<SharedUnitTarget>());
	}

	protected void SendRequestAbility(List<SharedUnitTarget> targets, bool asAttack = false, int SubID = 0)
	{
		DynamicUnitCommandRequestAbility perform_command = CreateAbilityCommand(targets, SubID);
		if (asAttack)
		{
			baseUnit.addSpecialAttackCommand(perform_command);
		}
		else
		{
			baseUnit.addCommand(perform_command, true);
		}
	}
	/// Calculate the corrected increase in attack_multiply according to the level of the skill and upgrade.
	public float getCorrectedSpeedMul(string key = null)
	{
		if (string.IsNullOrEmpty(key))
		{
			key = "AttSpdMult";
		}

		return ability.GetValue(key) - 1;
	}
}
