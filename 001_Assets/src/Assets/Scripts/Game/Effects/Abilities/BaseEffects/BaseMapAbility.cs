/*
 * Map effect that keeps the SummonedUnitData passed to Play and reports its type name for the Play
 * log. Play's argument must be a SummonedUnitData or the cast throws, and getUnitId reads from it,
 * so it must be called after Play.
 */
using UnityEngine;
using taltalia.network.data;

public class BaseMapAbility : BaseEffect
{
	protected SummonedUnitData _effectUnitData;

	[SerializeField]
    protected MapAbilityType _type;

    public MapAbilityType type
    {
		get { return _type; }
	}

	protected override void Awake()
	{
		base.Awake();
	}

    protected override string typeDescription
    {
        get
        {
            return type.ToString();
        }
    }

    public override void Play(object additionallyData)
	{		
		_effectUnitData = (SummonedUnitData)additionallyData;
		base.Play(additionallyData);
	}

	public int getUnitId ()
	{
		return _effectUnitData.Unit.ID;
	}

	public override void Disable()
	{
		base.Disable();
	}
}
