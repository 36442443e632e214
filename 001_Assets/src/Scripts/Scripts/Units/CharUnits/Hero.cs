/*
 * Hero unit bound to its race's hero profile: setup stores the profile, builds ability components
 * from the profile's ability ids and, after attributes are set, dresses the renderers with item
 * and body-part sprites. The AI stands idle and queues attacks on enemies it finds. Health is
 * clamped and shown on the bar, and reaching zero kills the profile. Final destruction waits for
 * the death animation to end.
 */
using UnityEngine;

public class Hero : DynamicUnit {
	public HeroKind kind;	//кого наняли, оркческого или квакального героя?

	#region GAME_ACTIONS
	protected  HeroProfile ConcreteProfile; //будет привидено к HeroProfile

	[SerializeField]
	protected SpriteRenderer Helmet;
	[SerializeField]
	protected SpriteRenderer Weapon;
	[SerializeField]
	protected SpriteRenderer Armor;
	[SerializeField]
	protected SpriteRenderer[] BodyOrFeet;
	[SerializeField]
	protected SpriteRenderer Face;

	//инициализация данных конкретной расы
	protected override sealed void InitializeData(){
		// The same profile goes to currentProfile for base logic and to ConcreteProfile, so
		// equipment code reads hero fields without casts.
		HeroProfile persist = getHeroProfile();
		currentProfile = persist;
		ConcreteProfile = persist;
	}

	protected override sealed void SettingUpMotor() {
		base.SettingUpMotor ();
		state = UnitState.idle;
	}

	public HeroProfile getHeroProfile(){
		return currentRace.getHeroProfile (id);
	}

	protected override void checkAbilities(){
		// Ability components come from the ids listed in the hero profile and are added onto this
		// unit.
		HeroProfile hp = currentRace.getHeroProfile (id);
		int[] refId = hp.AbilityIds;
		HeroAbilityCreator.createAbilityComponents (refId, this);
	}

	//вызывается после установки атрибутов
	protected override sealed void AfterSettings() {
		SetEquipment ();
	}
		
	/// <summary>
	/// Item sprites replace the defaults only for slots the profile flags as custom, and the weapon
	/// id also reaches the animator; face and body parts are always set from the profile's part
	/// ids.
	/// </summary>
	protected virtual void SetEquipment(){
		if (ConcreteProfile.isCustomHelmet) {
			Helmet.sprite = SpriteLoader.instance.getSprite(SpriteType.heroItemsProfile, ConcreteProfile.helmetItem.info.id);
		}

		if (ConcreteProfile.isCustomWeapont) {
			Weapon.sprite = SpriteLoader.instance.getSprite(SpriteType.heroItemsProfile, ConcreteProfile.weaponItem.info.id);
			_motor.Animator.SetInteger ("WeaponID", ConcreteProfile.weaponItem.info.id);
		}

		if (ConcreteProfile.isCutomArmor) {
			Armor.sprite = SpriteLoader.instance.getSprite(SpriteType.heroItemsProfile, ConcreteProfile.armorItem.info.id);
		}

		Face.sprite = SpriteLoader.instance.getSprite (SpriteType.heroPartProfile, Profile.instance.GetPartId(ConcreteProfile.info.kind,  HeroItemKind.Beard, ConcreteProfile.info.headId));
		// Several renderers all get the boots part for feetId, a single renderer gets the clothes
		// part for the same id, and an empty array gets nothing.
		if (BodyOrFeet.Length > 1) {
			for (int i = 0; i < BodyOrFeet.Length; i++) {
				BodyOrFeet [i].sprite = SpriteLoader.instance.getSprite (SpriteType.heroPartProfile, Profile.instance.GetPartId( ConcreteProfile.info.kind, HeroItemKind.Boots, ConcreteProfile.info.feetId));
			}
		} else if(BodyOrFeet.Length > 0){
			BodyOrFeet [BodyOrFeet.Length-1].sprite = SpriteLoader.instance.getSprite (SpriteType.heroPartProfile, Profile.instance.GetPartId( ConcreteProfile.info.kind, HeroItemKind.Clothes, ConcreteProfile.info.feetId));
		}
	}

	protected override void processAI(){
		base.processAI ();
		// Idle only reacts to a found enemy by queueing an attack; in attack, the first two
		// outcomes both drop back to idle, and only the first also re-enables attacking.
		switch (state) {
		case UnitState.idle:
			var attackFunc = new System.Action (() => {
				addAttackCommand ();
			});
			checkForEnemy (null,null,attackFunc);
			break;

		case UnitState.attack:
			checkForEnemy (
				new System.Action(()=>{
					addChangeStateCommand(UnitState.idle,false); //должен стоять и нападать на врагов
					_canAttack = true;
				}),
				new System.Action(()=>{
					addChangeStateCommand(UnitState.idle,false); //должен стоять и нападать на врагов
				}),
				new System.Action(()=>{
					addAttackCommand ();
				})
			);
			break;
		}
	}


	public override void DestroyUnit(){
		Debug.Log ("HERO DESTROYED");
		SoundManager.instance.playEffect (SoundID.heroDeath);

		// The callback is set before entering death, so base destruction waits for the death
		// animation's end event instead of removing the hero at once.
		_motor.OnDeath = (type)=>{if(type == AnimatorEventType.end){ base.DestroyUnit();}};
		state = UnitState.death;
	}


	public override float Health {
		get {
			return base.Health;
		}
		protected set {
			float old = _health;
			// With MaxHealth 100, a set of 150 stores 100 and updates the bar; a set of -20 stores
			// 0, skips the bar and onTakeDamage, and kills the profile.
			_health = Mathf.Clamp (value, 0, MaxHealth);
			Debug.LogFormat ("Hero health property[Health:{0}]", _health);
			if (_health > 0) {
				_healthBar.UpdateValue (_health);
				if(onTakeDamage != null) onTakeDamage(old,_health);

			}else{
				ConcreteProfile.Kill ();
			}
		}
	}

	#endregion
}
