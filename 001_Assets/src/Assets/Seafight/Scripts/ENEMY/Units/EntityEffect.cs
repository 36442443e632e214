// What an arrow leaves on the entity it hit, for a while.
public abstract class EntityEffect
{
	/// <summary>
	/// Entity ticks its effects each FixedUpdate and drops an effect when Update returns false.
	/// </summary>
	protected readonly Entity target;

	protected EntityEffect(Entity target)
	{
		this.target = target;
	}

	// false once the effect is over
	public abstract bool Update(float deltaTime);
}

public class FireDamageEffect : EntityEffect
{
	private float _timeLeft;
	private readonly float _damagePerSecond;

	public FireDamageEffect(Entity target, float duration, float damagePerSecond) : base(target)
	{
		_timeLeft = duration;
		_damagePerSecond = damagePerSecond;
	}

	public override bool Update(float deltaTime)
	{
		// The last step is cut to the time left, so total damage is exactly duration ×
		// damagePerSecond; 2 s at 5 per second deals 10.
		float time = deltaTime < _timeLeft ? deltaTime : _timeLeft;
		_timeLeft -= time;
		target.TakeDamage(_damagePerSecond * time);
		return _timeLeft > 0f;
	}
}

public class SlowingEffect : EntityEffect
{
	public SlowingEffect(Entity target, float duration, float slowingRate) : base(target)
	{
		// The slow is set on the entity at once. Update returns false, so the effect is dropped on
		// its first tick while Entity counts the slow down.
		target.Slow(duration, slowingRate);
	}

	public override bool Update(float deltaTime)
	{
		return false;
	}
}

// throws the entity back, distance at speed
public class ThrowEffect : EntityEffect
{
	private float _distanceLeft;
	private readonly float _speed;

	public ThrowEffect(Entity target, float distance, float speed) : base(target)
	{
		_distanceLeft = distance;
		_speed = speed;
	}

	public override bool Update(float deltaTime)
	{
		// Clamped the same way. A distance of 3 at speed 10 with 0.02 s steps pushes 0.2 a step
		// for 15 steps.
		float step = _speed * deltaTime < _distanceLeft ? _speed * deltaTime : _distanceLeft;
		_distanceLeft -= step;
		target.Push(step);
		return _distanceLeft > 0f;
	}
}
