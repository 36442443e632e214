/*
 * Tracks a unit's health, max health, armor, regeneration and a temporary percentage bonus, and
 * shows them on a health bar prefab created in Start. Damage flows through TakeDamage, which
 * applies the onTakeHit absorb fraction and an armor coefficient, then lowers Health. The Health
 * setter clamps the value, updates the bar and raises onTakeDamage. Reaching zero calls
 * DestroyUnit, which raises OnUnitDeath and destroys the object. Server-sent health goes through
 * setHealthChecked, which only accepts newer versions.
 */
using UnityEngine;

public class BaseUnit : MonoBehaviour
{
	[SerializeField]
	private int m_id = 0;
	[SerializeField]
	private Transform HealthAnchor;

	public virtual int id 
	{ 
		get { return m_id; } 
		set { m_id = value; }
	}

	public int instanceId;

    public Transform healthAnchor { get { return HealthAnchor; } }

	public bool isIgnored
	{
		get;
		set;
	}

	protected string sortLayerName;

	private GameObject DamageHit;


	private GameObject HealthBar;
	protected HealthBar _healthBar;

	private float _maxHealth;
	protected float _health;
	public bool isInjured { get { return Health < MaxHealth; } }

	public float MaxHealth
	{
		get { return _maxHealth; }
		// Setting max health also refills current health to the new maximum.
		protected set 
		{
			_maxHealth = value;
			_health = _maxHealth; 
			if (_healthBar != null)
				_healthBar.SetValue(_maxHealth);
		}
	}

	public virtual float Health
	{
		get { return _health; }
		protected set 
		{	
			float healthBeforeChange = _health;

			// Clamped to 0..MaxHealth. onTakeDamage fires only while a health bar exists and the
			// result stays above zero, so a lethal change raises no event.
			_health = Mathf.Clamp(value, 0, MaxHealth); 
			if (_healthBar != null){
				_healthBar.UpdateValue (_health);

				if(_health>0)
				if (onTakeDamage != null) onTakeDamage (healthBeforeChange, _health);
			}
		}
	}

	/// <summary>
	/// Writes the fields directly, skipping the clamp and onTakeDamage.
	/// </summary>
	public void configureHp(float hp, float maxHp)
	{
		_health = hp;
		_maxHealth = maxHp;
		if (_healthBar != null)
		{
			_healthBar.SetValue(_maxHealth);
			_healthBar.UpdateValue(_health);
		}
	}

	public virtual void blockAll()
	{

	}

	public float Armor { get; protected set; }

	public float healthFactor { get { return _health / MaxHealth; } }

	/// <summary>
	/// Состояние непобедимости, не учитывается при получении урона
	/// </summary>
	protected virtual bool IsUndestroyable { get { return false; } }

	protected bool isVampirism;
	protected float vampirismPercent;

	public UnitDeathEvent OnUnitDeath;
	public UnitTakeHitEvent onTakeHit;
	public UnitDamageEvent onTakeDamage;
	public UnitEvent OnTerminate;
	public UnitEvent OnHit;

	protected float regenPercent;
	private bool _startRegen;

	private bool _alreadySetHealthBonus;
	private float _bonusHealth, _bonusMaxHealth;

    /// <summary>
    /// Номер последней принятой команды от сервера (сравнивается с client_server_desync_version только для SimpleUnit)
    /// </summary>
	private int _healthVersion = -1;

	public virtual void Start()
	{
		CreateHealthBar();
		// CreateHealthBar must run first, because it creates the object this reads the component
		// from.
		_healthBar = HealthBar.GetComponent<HealthBar>();
		_healthBar.SetValue(MaxHealth);
		Shade();
	}

	public virtual void Update()
	{
		
	}

	public virtual void DestroyUnit()
	{
		if(OnUnitDeath!=null)
			OnUnitDeath(this);
		Destroy(gameObject);
	}

	/// <summary>
	/// True если юнит не может получить урон (обычно это башенка при состоянии выключенности)
	/// </summary>
	/// <value><c>true</c> if this instance is untouchable; otherwise, <c>false</c>.</value>
	public virtual bool isUntouchable
	{
		get { return false; }
	}

    /// <summary>
    /// Наносимый урон
    /// </summary>
    /// <param name="damage"></param>
	public void TakeDamage(float damage)
	{
		if (IsUndestroyable)
			return;

		float absorb = 0;
		if (onTakeHit != null)
			absorb = onTakeHit();

		// absorb is a fraction, and the absorbed amount is truncated to an integer. For example,
		// damage 10 with absorb 0.25 absorbs 2 (not 2.5), leaving 8.
		float damagePercent = damage - (int)(damage * absorb);


		float armorCoef = 1f;
		if (Armor != 0)
		{
			// Armor 16 gives 16^0.25 = 2, then 1 - (2 - 0.8) * 0.27 = 0.676. Armor 1 gives 0.946.
			armorCoef = 1f - (Mathf.Pow(Armor, 0.25f) - 0.8f) * 0.27f;
		}

		Debug.LogFormat("Unit {0}: Armor coef {1} final damage {2}", this, armorCoef, damagePercent * armorCoef);

		// A dead unit is skipped, so DestroyUnit is not reached again after health has clamped to
		// 0.
		if (Health > 0)
		{
			Health -= damagePercent * armorCoef;
			if (Health <= 0)
			{
				DestroyUnit();
			}
		}
	}

    /// <summary>
    /// Установка нового значения здоровья (только в случае если еще не приняли другое значение позже --version)
    /// </summary>
    /// <param name="version"></param>
    /// <param name="health"></param>
	public void setHealthChecked(int version, float health)
	{
		// Versions must strictly increase, so a duplicate or older version is discarded. Starting
		// at -1 means version 0 is accepted.
		if (_healthVersion < version) {
			Debug.LogFormat ("<color=cyan>unit({0}, {1}).setHealthChecked({2}, {3}->{4})</color>", id, instanceId, version, Health, health);
			_healthVersion = version;
			Health = health;
			if (Health <= 0) {
				DestroyUnit ();
			}
		} else {
			Debug.LogFormat ("<color=yellow>unit({0}, {1}).setHealthChecked discarded({2}, {3}->{4})</color>", id, instanceId, version, Health, health);
		}
	}

	public void TakeHeal(int heal)
	{
		// Writes _health directly, so onTakeDamage is not raised. It needs _healthBar, which is
		// set in Start.
		_health = Mathf.Min(_health + heal, MaxHealth);
		_healthBar.UpdateValue(_health);
	}

	public void TakeHeal(float heal)
	{
		_health = Mathf.Min(_health + heal, MaxHealth);
		_healthBar.UpdateValue(_health);
	}

	/// <summary>
	/// Регенерация здоровья, процент хп в секунду
	/// </summary>
	/// <param name="percent">Percent.</param>
	public void TakeHealthRegeneration(float percent)
	{
		// Only the first call starts regeneration. Later calls keep the old percent until
		// CancelHealthRegeneration clears the flag.
		if (!_startRegen)
		{
			_startRegen = true;
			regenPercent = percent;
			// Runs by method name immediately, then once per second.
			InvokeRepeating("HealthRegenerationStart", 0, 1);
		}
	}

	protected void HealthRegenerationStart()
	{
		if(_health < MaxHealth)
		{
			// Heals percent of max health per tick. At 5% of 200 max, that is 10 per second.
			_health += MaxHealth / 100f * regenPercent;
			if(_health > MaxHealth)
			{
				_health = MaxHealth;
			}
			_healthBar.UpdateValue(_health);
		}
	}

	public void CancelHealthRegeneration()
	{
		_startRegen = false;
		CancelInvoke("HealthRegenerationStart");
	}

	public void HeroAbilityHealthInfluence(float healthPercent, bool useInfluence, bool isNegativeInfluence)
	{
		// Units below 1 health are left unchanged.
		if (_health < 1)
		{
			return;
		}

		// The bonus is a percentage of current values: max 200, health 150 and 10% add 20 and 15.
		// A negative influence only records the amounts and changes nothing.
		if (!_alreadySetHealthBonus && useInfluence)
		{
			_bonusHealth = (_health / 100) * healthPercent;
			_alreadySetHealthBonus = true;

			_bonusMaxHealth = (_maxHealth / 100) * healthPercent;

			if(!isNegativeInfluence)
			{
				_maxHealth += _bonusMaxHealth;

				_health += _bonusHealth;
			}

		}
		else if (_alreadySetHealthBonus && !useInfluence)
		{
			_alreadySetHealthBonus = false;
			// Removal subtracts the stored amounts, which can kill the unit.
			if(!isNegativeInfluence)
			{
				_maxHealth -= _bonusMaxHealth;
				_health = Mathf.Clamp(_health - _bonusHealth, 0, _maxHealth);
				if (_healthBar != null)
					_healthBar.UpdateValue(_health);
				if (_health <= 0)
					DestroyUnit();
			}
		}
	}

	private void CreateHit()
	{
		// Spawns the hit prefab as an inactive child of this unit.
		DamageHit = Instantiate(Resources.Load("Game/Hit"), transform.position, Quaternion.identity) as GameObject;
		DamageHit.transform.parent = transform;
		DamageHit.SetActive(false);
	}

	// методы установки для быстроты вампиризма, включается и выключается даже во время удара, так что в событии нанесения удара нужно проверять установку
	public void SetVampirism(bool flag, float percent)
	{
		isVampirism = flag;
		vampirismPercent = percent;
	}

	protected void CreateHealthBar()
	{
		// The bar is only created once per unit.
		if (!HealthBar)
		{
			HealthBar = Instantiate(Resources.Load("Game/HealthBar/HealthBar"), transform.position, Quaternion.identity) as GameObject;
			HealthBar.GetComponent<HealthBar>().Init(this);

			if (!HealthAnchor)
			{
				HealthBar.transform.SetParent(transform);
				// Without an anchor, the bar sits 4 units above the unit's origin.
				HealthBar.transform.localPosition = Vector3.up * 4f;
			}
			else
			{
				HealthBar.transform.SetParent(HealthAnchor);
				HealthBar.transform.localPosition = Vector3.zero;
			}
		}
	}

	private void Shade()
	{
		if (BattleBackground.isNight)
		{
			// At night, each renderer that has a _Color property is darkened 20% toward black.
			float ds = 0.2f;
			var gos = gameObject.GetComponentsInChildren<Renderer>(true);
			foreach (var r in gos)
			{
				if (r.material.HasProperty("_Color"))
				{
					Color c = r.material.color;
					c = Color.Lerp(c, Color.black, ds);
					r.material.color = c;
				}
				else
				{
				}
			}
		}
	}
}
