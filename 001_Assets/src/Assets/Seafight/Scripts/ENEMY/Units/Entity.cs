/*
 * Each FixedUpdate first ticks the arrow effects, then counts down slow and freeze; a frozen
 * entity does nothing more that step. In run it walks left and switches to attack once within
 * reach. In attack it builds up time and strikes once every 1/attackSpeed seconds. Health starts
 * from hp in Start and falls through TakeDamage; at zero, DestroyUnit plays the death animation
 * and removes the entity from the enemy's list.
 */
using System.Collections.Generic;
using UnityEngine;

// A sea creature or thing that comes from the right towards the player's ship: it moves while it is out of reach,
// attacks the ship once it is within AttackDistance of the ballista, and dies when the ship's arrows take its hp.
public abstract class Entity : MonoBehaviour
{
	public float attack = 1f;
	public float hp = 10f;
	public float attackSpeed = 1f;
	public float moveSpeed = ShipConstants.unitMoveSpeed;
	[SerializeField]
	protected float AttackDistance = 1f;

	protected Ship aim;
	[SerializeField]
	protected HealthBar _healthBar;
	/// <summary>
	/// Starts in run, turns to attack near the ballista, and to death when killed.
	/// </summary>
	protected UnitState state = UnitState.run;
	/// <summary>
	/// Set by subclasses; a one-shot attacker is destroyed right after its first blow.
	/// </summary>
	protected bool isOneShotAttack;

	private EnemyS _enemy;
	private float _health;
	private float _attackTime;
	/// <summary>
	/// _slowTime and _freezeTime count down in seconds; _slowRate is a percentage from 0 to 100.
	/// </summary>
	private float _slowTime;
	private float _slowRate;
	private float _freezeTime;
	private bool _isGameOver;
	private bool _isDead;
	private readonly List<EntityEffect> _effects = new List<EntityEffect>();

	/// <summary>
	/// An invulnerable entity never switches to attack and ignores arrows, but it still moves and
	/// can pass the ship.
	/// </summary>
	public abstract bool isInvulnerability { get; }

	/// <summary>
	/// Must run before updates matter: without a ship the entity does nothing, and without an enemy
	/// no list entry is removed on death.
	/// </summary>
	public void Init(EnemyS enemy, Ship ship)
	{
		_enemy = enemy;
		aim = ship;
	}

	public virtual void Start()
	{
		// _health is the running value; hp stays the starting amount.
		_health = hp;
		if (_healthBar == null) _healthBar = GetComponentInChildren<HealthBar>(true);
		if (_healthBar != null) _healthBar.SetValue(hp);
	}

	private void FixedUpdate()
	{
		if (_isGameOver || _isDead || aim == null) return;

		// A copy is walked because finished effects are removed inside the loop.
		foreach (EntityEffect effect in _effects.ToArray())
		{
			if (!effect.Update(Time.deltaTime)) _effects.Remove(effect);
		}
		// An effect's damage can kill the entity during the loop above.
		if (_isDead) return;

		// Slow time passes even while frozen, since it is counted before the freeze check.
		if (_slowTime > 0f) _slowTime -= Time.deltaTime;
		if (_freezeTime > 0f)
		{
			_freezeTime -= Time.deltaTime;
			return;
		}

		if (state == UnitState.run)
		{
			Move();
			// Reach is measured along x only, to the ballista rather than the ship.
			if (!isInvulnerability && distanceToBalista() <= AttackDistance) state = UnitState.attack;
		}
		else if (state == UnitState.attack)
		{
			OnAttack(AnimatorEventType.update);
			// Time builds up slowed. With attackSpeed 2 and a 50% slow, the 0.5 s threshold takes
			// 1 real second.
			_attackTime += Time.deltaTime * speedFactor();
			if (_attackTime >= 1f / attackSpeed)
			{
				// Resetting to 0 drops any overshoot past the threshold.
				_attackTime = 0f;
				OnAttack(AnimatorEventType.end);
			}
		}
	}

	// a blow at the ship: each attack ends with one, and a one-shot attacker is gone after it
	protected virtual void OnAttack(AnimatorEventType type)
	{
		if (type != AnimatorEventType.end) return;
		aim.Damage(this);
		if (isOneShotAttack) DestroyUnitImid();
	}

	protected void Move()
	{
		Vector3 position = transform.position;
		// Moves towards smaller x; moveSpeed 2 at a 30% slow moves 1.4 units a second.
		position.x -= moveSpeed * speedFactor() * Time.deltaTime;
		transform.position = position;
		// gone past the ship
		if (position.x < aim.transform.position.x - 7f) DestroyUnitImid();
	}

	public void Push(float distance)
	{
		Vector3 position = transform.position;
		// A positive distance moves the entity right, away from the ship; ThrowEffect uses this.
		position.x += distance;
		transform.position = position;
	}

	private float distanceToBalista()
	{
		return Mathf.Abs(transform.position.x - aim.balista.transform.position.x);
	}

	private float speedFactor()
	{
		// A rate of 30 gives 0.7; a rate of 100 stops both movement and attack timing.
		return _slowTime > 0f ? 1f - _slowRate / 100f : 1f;
	}

	public EntityTypeRace getRaceType()
	{
		return isInvulnerability ? EntityTypeRace.Box : EntityTypeRace.Monster;
	}

	public void notifyGameOver()
	{
		_isGameOver = true;
	}

	// slowingRate in percent of the speed
	public void Slow(float duration, float slowingRate)
	{
		// A new slow replaces the old time and rate rather than stacking.
		_slowTime = duration;
		_slowRate = Mathf.Clamp(slowingRate, 0f, 100f);
	}

	public void Freeze(float duration)
	{
		// Freezes don't add up; the longer remaining time wins, so 2 s left and Freeze(1) keeps 2
		// s.
		_freezeTime = Mathf.Max(_freezeTime, duration);
	}

	public void GetArrow(Arrow arrow)
	{
		if (isInvulnerability || _isDead) return;
		TakeDamage(arrow.attack);
		EntityEffect effect = arrow.getEntityEffect(this);
		// The effect is kept only if the hit did not kill.
		if (effect != null && !_isDead) _effects.Add(effect);
	}

	public void TakeDamage(float damage)
	{
		_health -= damage;
		// The bar never shows below zero.
		if (_healthBar != null) _healthBar.UpdateValue(Mathf.Max(_health, 0f));
		if (_health <= 0f) DestroyUnit();
	}

	public void DestroyUnit()
	{
		if (_isDead) return;
		_isDead = true;
		state = UnitState.death;
		Animator animator = GetComponentInChildren<Animator>();
		if (animator != null) animator.Play(UnitState.death.ToString());
		if (_enemy != null) _enemy.currentEntitiesList.Remove(this);
		// The object stays one more second for the death animation; _isDead stops its updates
		// meanwhile.
		Destroy(gameObject, 1f);
	}

	public void DestroyUnitImid()
	{
		// Removes the object at once, without the death animation.
		_isDead = true;
		if (_enemy != null) _enemy.currentEntitiesList.Remove(this);
		Destroy(gameObject);
	}
}
