/*
 * Central store of unit tuning constants plus per-unit movement settings. The static constructor
 * parses the UnitsConfig JSON resource into a list once, before the first non-constant member is
 * used. GetUnitConfig searches that list by id, and GetCustomUnitInfoBuild packs explicit stats
 * into a one-upgrade UnitInfo.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class UnitConfig {
    
    public const float BUTTERFLY_ATTACK_POWER = 5;
    
    public const float BUTTERFLY_ATTACK_SPEED = 2;
    
    public const float BUTTERFLY_ARMOR = 3;
    
    public const float BUTTERFLY_DISTANCE = 2;
    
    public const float BUTTERFLY_HEALTH = 250;
    
    public const float BUTTERFLY_ATTACK_RANGE = 2f;
    
    public const float SEA_SHAKER_SHAKE_SPEED = 4;
    
    public const float SEA_SHAKER_SHAKE_ANGLE_NOIZE = 5;
    
    public const int SHAHMAN_SPERELIGHT_COUNT = 3;
    
    public const float SHAHMAN_SPHERELIGHT_FLY_SPEED = 2;
    
    public const float FOLLOW_OFFSET = -1.5f;

    public const float DEFAULT_HEALTH_POSITION_OFSET = 4;//default w/o special position y offset
    
    public const float DETECTION_OFFSET = 0.1f;
	
	public const float MAX_ATTACK_SPEED = 4f;

	public const float MIN_ATTACK_SPEED = 0.2f;

	/// <summary>
	/// Pixels beyond the screen edge that a unit must pass before it is removed.
	/// </summary>
	public const int LEAVE_SCREEN_DESTROY_OFFSET = 75;	

	public const float BOAR_THROW_DISTANCE = 2.0f;

	public const float BOAR_THROW_SPEED = 2.0f;
	//golem
	public const float GOLEM_APEAR_X_OFFSET = 2;

    public const float FROG_JUMP_SPEED = 1.3f;

	public const string PATH = "Game/Units/";

	static  List<UnitMovementConfig> AllMovements;
	
	static UnitConfig(){
		AllMovements = new List<UnitMovementConfig>();
		// If the resource is missing, data is null and the constructor throws, so every later call
		// into the class fails with TypeInitializationException.
		TextAsset data = Resources.Load(PATH + "UnitsConfig") as TextAsset;
		AllMovements = JsonMapper.ToObject<List<UnitMovementConfig>> (data.text);
	}


	//get stats for unit (before buff and level)
	public static UnitInfo GetCustomUnitInfoBuild(float AttackPower, float AttackSpd, float Armr, float Dist, float Health, float AttackRange, RaceKind race)
    {
        UnitInfo.UnitUpgrade newUpgrade = new UnitInfo.UnitUpgrade()
        {
            Attack = AttackPower,
            AttackSpeed = AttackSpd,
            Armor = Armr,
            Distance = Dist,
            Hp = Health,
            Range = AttackRange
        };

        // Distance is stored both on the upgrade and on the info itself.
        UnitInfo instance = new UnitInfo()
        {
            upgrades = new[] {newUpgrade},
            Distance = Dist,
            Race = race
        };
        return instance;
    }

	public static UnitMovementConfig GetUnitConfig(int unitID)
	{
		// Returns null when no entry has this id.
		return AllMovements.Find(unit => unit.id==unitID);
	}

}
