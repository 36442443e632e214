/*
 * Records which hero abilities a player has equipped by checking each incoming profile's id
 * against fixed passive and active lists built in the constructor. Accepted profiles fill up to
 * two active and two passive slots. The theft and trap profiles also copy their chance, cooldown
 * and availability into fields. InfluenceToUnit finds a profile through GetAbility and applies it
 * to allied or enemy units according to which side of x = 0 they stand on. StartCooldown runs a
 * callback once a delay has passed.
 */
using System.Collections.Generic;
using customCollection;

public class HeroAbilities
{
	public bool canStealChips;
	public float stealChance;
	public bool isCreateTrapTapped;
	public int trapCount;
	public int theftButtonIdx;
	
	public bool isFirstActiveAbilityDetected;
	public bool isSecondActiveAbilityDetected;
	public HeroAbilityProfile firstActiveAbility;
	public HeroAbilityProfile secondActiveAbility;

	public bool isFirstPassiveAbilityDetected;
	public bool isSecondPassiveAbilityDetected;
	public HeroAbilityProfile firstPassiveAbility;
	public HeroAbilityProfile secondPassivedAbility;

	private float wealthChance;
	public List<HeroAbilityType> passiveAbilitiesIDs;
	public List<HeroAbilityType> activeAbilitiesIDs;
	private List<Player.PlayerAbilityHandler> abilityList;
	public bool isTrapAbilityCanUse;
	public bool isTheftAbilityCanUse;

	public float theftCD;
	public float trapCD;
	public Player hero;

	public HeroAbilities ()
	{
		trapCount = 5;
		// Membership here decides whether CheckPassiveAbility accepts a profile and which slot
		// pair GetAbility searches.
		passiveAbilitiesIDs = new List<HeroAbilityType> () {HeroAbilityType.Wealth,
			HeroAbilityType.Luck,
			HeroAbilityType.AttackSymbol,
			HeroAbilityType.Manna,
			HeroAbilityType.RegenerationSymbol,
			HeroAbilityType.Regeneration,
			HeroAbilityType.FearSymbol,
			HeroAbilityType.BeastAttack,
			HeroAbilityType.Vampirism,
			HeroAbilityType.InaccessibilityAura,
			HeroAbilityType.NecromancyObelisk,
			HeroAbilityType.ShieldAgainstArrows
		};

		activeAbilitiesIDs = new List<HeroAbilityType> () {HeroAbilityType.Theft,
			HeroAbilityType.TrapChips,
			HeroAbilityType.WarriorTree,
			HeroAbilityType.Fireball,
			HeroAbilityType.ArrowRain,
			HeroAbilityType.PowerfulShield,
			HeroAbilityType.ExplosiveArrows,
			HeroAbilityType.Vortex
		};

		abilityList = new List<Player.PlayerAbilityHandler> ();


	}

	public void StartCooldown (float timeCD, System.Action setFlag)
	{
		// The functor manager calls the delegate after timeCD; the delegate ignores its argument
		// and only runs setFlag.
		HOFunctorMgr.Instance.AddFunctor (timeCD, new Func (delegate(object arg) {
			setFlag ();
			return 0f;
		}));
	}

	public void CheckActiveAbility (HeroAbilityProfile ability)
	{
		// Profiles store the ability id as an int, so it is cast to the enum before the list
		// lookup.
		HeroAbilityType missingAbility = (HeroAbilityType)ability.id;

		if (activeAbilitiesIDs.Contains (missingAbility)) {
			switch (missingAbility) {
			case HeroAbilityType.Theft:
				canStealChips = true;
				stealChance = ability.innerChance;
				theftCD = ability.cooldown;
				break;

			case HeroAbilityType.TrapChips:
				trapCD = ability.cooldown;
				trapCount = 5;
				isTrapAbilityCanUse = true;
				break;

			case HeroAbilityType.WarriorTree:
				break;

			case HeroAbilityType.Fireball:
				break;

			case HeroAbilityType.LordOfNight:
				break;

			case HeroAbilityType.ArrowRain:
				break;

			case HeroAbilityType.PowerfulShield:
				break;

			case HeroAbilityType.Net:
				break;

			case HeroAbilityType.MarinePunishment:
				break;

			case HeroAbilityType.Fog:
				break;

			case HeroAbilityType.ExplosiveArrows:
				break;

			case HeroAbilityType.Vortex:
				break;

			default:
				break;
			}
			
			
			// The first accepted active profile takes slot 0, and every later one overwrites slot
			// 1, so a third call replaces the second. theftButtonIdx records which of these slots
			// theft took.
			if (!isFirstActiveAbilityDetected) {
				isFirstActiveAbilityDetected = true;
				firstActiveAbility = ability;

				if (missingAbility == HeroAbilityType.Theft) {
					theftButtonIdx = 0;
				}

			} else {
				isSecondActiveAbilityDetected = true;
				secondActiveAbility = ability;
				if (missingAbility == HeroAbilityType.Theft) {
					theftButtonIdx = 1;
				}

			}
		}

	}

	public void CheckPassiveAbility (HeroAbilityProfile ability)
	{
		HeroAbilityType missingAbility = (HeroAbilityType)ability.id;

		if (passiveAbilitiesIDs.Contains (missingAbility)) {
			// Same slot rule as for active abilities: the first match fills slot one, and each
			// later match overwrites slot two.
			if (!isFirstPassiveAbilityDetected) {
				firstPassiveAbility = ability;
				isFirstPassiveAbilityDetected = true;
			} else {
				secondPassivedAbility = ability;
				isSecondPassiveAbilityDetected = true;

			}
		}

	}

	void InfluenceToUnit (HeroAbilityType abilityType, bool useOnEnemyUnits)
	{
		HeroAbilityProfile ability = GetAbility (abilityType);
		UnitCollection<DynamicUnit> unitsGroup = useOnEnemyUnits ? hero.race.against_race.created_units : hero.race.created_units;
		
		// The product's sign tells whether a unit is on the race's side. With the race at x = -10,
		// a unit at -3 gives 30, which is on its side, and a unit at 4 gives -40, which is not.
		// Zero counts as not on its side.
		float mulNum = hero.race.transform.position.x;
		for (int i = 0; i < unitsGroup.Count; i++) {
			
			bool isPositiv = mulNum * unitsGroup [i].gameObject.transform.position.x > 0;
			switch (abilityType) {
			case HeroAbilityType.Manna:
				unitsGroup [i].HeroAbilityHealthInfluence (ability.hp, isPositiv, false);
				break;

			case HeroAbilityType.RegenerationSymbol:
				// Units on the race's side start regenerating, and the rest have any regeneration
				// cancelled.
				if (isPositiv) {
					unitsGroup [i].TakeHealthRegeneration (ability.hp);
				} else {
					unitsGroup [i].CancelHealthRegeneration ();
				}
				break;
			}
		}
	}

	private HeroAbilityProfile GetAbility (HeroAbilityType needType)
	{
		bool isPassive = passiveAbilitiesIDs.Contains (needType);
		HeroAbilityProfile needAbility = null;

		if (isPassive) {
			// If the first slot's id does not match, the second slot is returned without being
			// checked. The first slot of the pair must already be set before this is called.
			needAbility = firstPassiveAbility.id == (int)needType ? firstPassiveAbility : secondPassivedAbility;
		} else {
			needAbility = firstActiveAbility.id == (int)needType ? firstActiveAbility : secondActiveAbility;
		}
		
		return needAbility;
	}

	public void ResetValuesToDefault ()
	{
		// Only the trap count is restored; flags, slots and cooldowns keep their values.
		trapCount = 5;
	}
}
