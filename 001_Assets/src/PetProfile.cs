/*
 * Exposes a pet as a unit whose id, race and attack stats come straight from PetInfo, with armor,
 * power and HP fixed at zero. Only the id is saved, and loading restores nothing else.
 */
using taltalia.enums;
using UnityEngine;
using taltalia;

public class PetProfile : BaseUnitProfile
{
	public readonly PetInfo _data;

	public PetProfile(PetInfo data)
	{
		_data = data;
	}

	public event PetProfileEventHandler OnChange;

	/// <summary>
	/// Reads always return the data id; writes go to the base property.
	/// </summary>
	public override int Id { get { return _data.id; } protected set { base.Id = value; } }
	public override RaceKind Race { get { return _data.race; } }

	public override int StatAttackRange { get { return (int)_data.range; } }
	public override int StatAttack { get { return (int)_data.attack; } }
	public override float StatAttackSpeed { get { return _data.attackSpeed; } }

	public override int StatArmor { get { return 0; } }

	public override float StatPower { get { return 0; } }

	public override int StatHP { get { return 0; } }

    public class JSONTemplate
	{
        public int id;
	}

	public void UnpdateFromJSONTemplate(JSONTemplate template)
    {
	}

	public JSONTemplate GetJSONTemplate()
    {
        return new JSONTemplate()
        {
            id = _data.id,
        };
    }
}
