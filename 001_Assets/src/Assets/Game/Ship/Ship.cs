/*
 * Runs the player ship's per-step logic. It accumulates distance, counts the shield down and fires
 * ballista shots on a cooldown, taking each shot from a queue of ShipShotDesc entries or falling
 * back to a default single simple arrow. Init must run after Awake and before the first
 * FixedUpdate, because it sets the enemy, skills, health and health bar used there. Boosters
 * arrive through activateBooster and hits through Damage(Entity). Damage(Entity) counts treasure
 * for boxes, applies monster attack unless the shield is up, and applies shot-slowing effects with
 * a reference count. ArrowShot only starts the ballista with the chosen type, and RunArrow spawns
 * the arrow itself. notifyGameOver stops all per-step logic.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Водянной юнит, управление линейной логикой.
/// </summary>
public class Ship : MonoBehaviour
{
    [HideInInspector]
    public PlayerS controller;
    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public EntityState state;

    public SpriteRenderer balistaArrowSprite;

    public Balista balista;

    /// <summary>
    /// Seconds of shield left, counted down in ShieldTimer.
    /// </summary>
    private float shieldTimer;

    private GameObject arrow;

    /// <summary>
    /// Cooldown in seconds until the next shot, decremented each physics step by AttackArrow.
    /// </summary>
    private float _timeLetfToNextShot;
    /// <summary>
    /// Base delay between shots. It is halved for a group shot and replaced while a slowing effect
    /// is active.
    /// </summary>
    private float _attackSpeedTime = 2.5f;
    /// <summary>
    /// Number of slowing effects currently active. The pre-slow delay is saved in
    /// _unslowedAttackSpeedTime when the first one starts and restored when the last one ends.
    /// </summary>
    private int _slowingCount;
    private float _unslowedAttackSpeedTime;

    private EnemyS _enemy;

    private ShipShotDesc _nextShotDesc;
    /// <summary>
    /// A FIFO of pending special shots. ArrowShot takes index 0 and falls back to _defaultShotDesc
    /// when the list is empty.
    /// </summary>
    private List<ShipShotDesc> _shotList = new List<ShipShotDesc>();
    private ShipShotDesc _defaultShotDesc = new ShipShotDesc(ArrowType.One, 1, false);

    /// <summary>
    /// Grows by Time.deltaTime every non-finished physics step, so it measures scaled game time
    /// rather than position.
    /// </summary>
    private float _distance;

    private int _treasure;
    private Vector3 _treasurePos;

    public float distance { get { return _distance; } }
    public int treasure { get { return _treasure; } set { _treasure = value; } }
    public Vector3 treasurePos { get { return _treasurePos; } set { _treasurePos = value; } }

    // Здоровье корабля main ship health
    private float _health;

    private HealthBar _healthBar;

    private ShipAbilitySkills _skills;

    /// <summary>
    /// Damage used for dragon arrows in place of _skills.attack. It is set by the dragon head
    /// booster.
    /// </summary>
    private float _dragonArrowAttack;

    /// <summary>
    /// While this is set, Damage(float) is ignored entirely.
    /// </summary>
    private bool _isActivatedShield;

    /// <summary>
    /// Offset added to ArrowType.One to pick the simple arrow type.
    /// </summary>
    private int _simpleArrowLevel;
    public bool isAlive
    {
        get
        {
            return _health > 0;
        }
    }

    private bool _isGameOver;

    void Awake()
    {
        arrow = (GameObject)Resources.Load("Game/Ship/Arrow");
        // Expects the Animator on the first child of this object.
        anim = this.gameObject.transform.GetChild(0).GetComponent<Animator>();
    }

    public void Init(PlayerS playerS, EnemyS enemy)
    {
        // Falls back to a child Balista when none is assigned, and takes the arrow sprite from it.
        if (!balista)
        {
            balista = gameObject.GetComponentInChildren<Balista>();
            balistaArrowSprite = balista.arrow;
        }
        controller = playerS;
        _enemy = enemy;

        calculateShipParameters();

        CreateHealthBar();
    }

    private void calculateShipParameters()
    {
        _skills = Profile.instance.shipYard.GetCurrentSkills();

        // hp is both the starting health and the upper clamp used by setHealth.
        _health = _skills.hp;
        _simpleArrowLevel = Profile.instance.shipYard.GetCurrentAbilityLevel((int)AbilityId.AbilityDefenceRange);
    }

    public void notifyGameOver()
    {
        _isGameOver = true;
    }

    private void FixedUpdate()
    {
        if (_isGameOver)
        {
            return;
        }

        // The shield countdown runs before the attack step, so a shield that expires this step no
        // longer protects against hits later in the step.
        _distance += Time.deltaTime;
        ShieldTimer();
        AttackArrow();
    }

    public void StopInvoke()
    {
        CancelInvoke();
    }

    public void BanShoot(float time)
    {
        // Adds extra delay to the current cooldown.
        _timeLetfToNextShot = _timeLetfToNextShot + time;
    }

    public void BanShoot()
    {
        // MaxValue effectively stops shooting until UnbanShoot resets the cooldown to a full
        // _attackSpeedTime.
        _timeLetfToNextShot = float.MaxValue;
    }

    public void UnbanShoot()
    {
        _timeLetfToNextShot = _attackSpeedTime;
    }

    /// <summary>
    /// Атакующая логика корабля игрока
    /// </summary>
    public void AttackArrow()
    {
        _timeLetfToNextShot -= Time.deltaTime;

        // The cooldown can go negative by up to one step. ArrowShot then overwrites it instead of
        // carrying the overshoot forward.
        if (_timeLetfToNextShot <= 0)
        {
            ArrowShot();
        }
    }

    /// <summary>
    /// Выпускание первой стрелы из цепочки. Загружает следующую выполняемую стрелу.
    /// </summary>
    public void ArrowShot()
    {
        // The queued entry is removed before any target checks, so a simple queued shot is dropped
        // if there is no target.
        if (_shotList.Count != 0)
        {
            _nextShotDesc = _shotList[0];
            _shotList.RemoveAt(0);
        }
        else
        {
            _nextShotDesc = _defaultShotDesc;
        }

        // The cooldown is reset before the target checks, so a skipped shot still waits a full
        // cycle. For example, the base 2.5 s, or 1.25 s for a group shot.
        _timeLetfToNextShot = _attackSpeedTime;

        if (_nextShotDesc.isShotInGoup)
        {
            _timeLetfToNextShot *= 0.5f;
        }

        //could be dynamically changed
        if (_nextShotDesc.type == ArrowType.One)
        {
            Entity nearest = _enemy.getNearestEnemy();

            if (nearest == null)
            {
                return;
            }

            // The enemy's world x coordinate is compared directly with _skills.range.
            if (nearest.transform.position.x > _skills.range)
            {
                return;
            }

            // Upgrades the simple arrow by level. For example, level 2 gives ArrowType.One + 2.
            _nextShotDesc.type = getActualSimpleArrowType();
        }

        Debug.LogFormat("ArrowShot5: fire");
        RunBalista();
    }

    public void RunArrow()
    {
        // Only a count of 0 (no arrow) or 1 is handled. Higher counts just log an error.
        switch (_nextShotDesc.count)
        {
            case 0:
                // dot't create
                break;
            case 1:
                runArrow(_nextShotDesc.type);
                break;
            default:
                Debug.LogErrorFormat("arrow count {0} is not supported", _nextShotDesc.count);
                break;
        }
    }

    private void RunBalista()
    {
        balista.Run(_nextShotDesc.type);
    }

    private GameObject runArrow(ArrowType arrowType)
    {
        // Spawns at the ballista's arrow sprite but keeps the prefab's z.
        Vector3 position = GetComponentInChildren<Balista>().arrow.transform.position;
        position.z = arrow.transform.position.z;

        GameObject arrowUnit = Instantiate(arrow, position, Quaternion.identity) as GameObject;
        // Parented to the ship's parent, so the arrow does not move with the ship.
        arrowUnit.transform.SetParent(transform.parent);

        Arrow arr = arrowUnit.GetComponent<Arrow>();

        float attack = (arrowType == ArrowType.Dragon) ? _dragonArrowAttack : _skills.attack;
        // Dragon arrows use the booster's damage. All other arrows use the skill attack, and every
        // arrow uses the skill range and speed.
        arr.Init(arrowType, _skills.range, attack, _skills.arrowSpeed, this, _enemy);

        return arrowUnit;
    }

    private ArrowType getActualSimpleArrowType()
    {
        ArrowType type = (ArrowType)((int)ArrowType.One + _simpleArrowLevel);

        // An out-of-range type is only logged and is still returned.
        if (!(ArrowType.One <= type && type <= ArrowType.Six))
        {
            Debug.LogError("wrong simple arrow type: " + type);
        }

        return type;
    }

    public void AddNextArrow(ShipShotDesc shotDesc)
    {
        Debug.Log("AddNextArrow: " + shotDesc);
        _shotList.Add(shotDesc);
    }

    private void dumpArrows(string title, List<ArrowType> type)
    {
        string arrows = string.Empty;

        foreach (ArrowType arrow in type)
        {
            // Builds a comma-separated list for a debug log line.
            arrows += arrow + ", ";
        }

        Debug.Log(title + ": " + arrows);
    }

    public void CreateHealthBar()
    {
        // The bar is placed 2.4 units above the ship, then reparented keeping its world position,
        // with its local z set to -0.1.
        Vector3 pointPosition = new Vector3(transform.position.x, transform.position.y + 2.4f, transform.position.z);
        GameObject healthBar = Instantiate((GameObject)Resources.Load("Game/HealthBar/HealthBar"), pointPosition, Quaternion.identity) as GameObject;

        healthBar.transform.localScale = new Vector3(1f, 1f, 1f);
        healthBar.transform.SetParent(transform, true);
        healthBar.transform.localPosition = new Vector3(healthBar.transform.localPosition.x, healthBar.transform.localPosition.y, -0.1f);

        _healthBar = healthBar.GetComponent<HealthBar>();
        _healthBar.SetValue(_health);
        _healthBar.Init();
    }

    // время действия щита
    private void ShieldTimer()
    {
        // Once the timer reaches zero it is clamped to 0 and the shield is lowered.
        if (_isActivatedShield)
        {
            shieldTimer -= Time.deltaTime;
            if (shieldTimer <= 0)
            {
                shieldTimer = 0;
                _isActivatedShield = false;
            }
        }
    }

    #region effects

    public void FreezeEntity(int level)
    {
        Entity closerEntity = null;

        // With exactly one entity that entity is taken directly. Otherwise the nearest enemy is
        // used, which may be null, and then nothing is frozen.
        if (_enemy.currentEntitiesList.Count == 1)
        {
            closerEntity = _enemy.currentEntitiesList[0];
        }
        else
        {
            closerEntity = _enemy.getNearestEnemy();
        }

        Debug.LogFormat("FreezeEntity: level={0}, closerEntity={1}", level, Utils.createFullNameOfObject(closerEntity));

        if (closerEntity != null)
        {
            //временный костыль
            if (!(0 < level && level <= 3))
            {
                Debug.LogError("wrong effect level: " + level);
                level = 1;
            }

            closerEntity.Freeze(ShipConstants.freezeTime[level - 1]);
        }
    }

    public void AddHealth(int level)
    {
        //временный костыль
        if (!(0 < level && level <= 3))
        {
            Debug.LogError("wrong effect level: " + level);
            level = 1;
        }

        // For example, level 3 repairs 30, and setHealth caps the result at max hp.
        float repair = ShipConstants.repairHealth[level - 1];

        setHealth(_health + repair);
        Debug.LogFormat("AddHealth: level={0}, added={1}, newValue={2}", level, repair, _health);
    }
    #endregion

    private void FreezeAndSlowAll(float duration, float slowRate)
    {
        // Reuses a FreezingBoost already in the scene or creates one under the controller, so
        // repeated uses just overwrite its duration.
        FreezingBoost freezingBoost = FindObjectOfType(typeof(FreezingBoost)) as FreezingBoost;

        if (!freezingBoost)
        {
            GameObject freezingGameObject = Instantiate(Resources.Load("Game/Ship/FreezingBoost")) as GameObject;
            freezingGameObject.transform.SetParent(controller.transform, false);

            freezingBoost = freezingGameObject.GetComponent<FreezingBoost>();
        }

        freezingBoost.duration = duration;
        _enemy.freezeAndSlowAll(duration, slowRate);
    }

    private void ShieldActivate(float duration)
    {
        // _isActivatedShield is set only on the branch that creates the effect object. If one
        // already exists, only the two durations are refreshed.
        InvulnerabilityBoost invulnerabilityBoost = FindObjectOfType(typeof(InvulnerabilityBoost)) as InvulnerabilityBoost;

        if (!invulnerabilityBoost)
        {
            GameObject invulnerabilityGameObject = Instantiate(Resources.Load("Game/Ship/InvulnerabilityBoost")) as GameObject;
            invulnerabilityGameObject.transform.SetParent(controller.transform, false);
            _isActivatedShield = true;

            invulnerabilityBoost = invulnerabilityGameObject.GetComponent<InvulnerabilityBoost>();
        }

        invulnerabilityBoost.duration = duration;
        shieldTimer = duration;
    }

    public void activateBooster(SeaBoostProfile boost)
    {
        // Shield and freeze use timeRemain, which ShipUI has already extended for a repeated use.
        // Dragon head queues one dragon arrow that fires when the next cooldown expires.
        switch (boost.info.id)
        {
            case (int)BoosterType.Shield:
                ShieldActivate(boost.timeRemain);
                break;
            case (int)BoosterType.Freezing:
                FreezeAndSlowAll(boost.timeRemain, boost.info.slowQuality);
                break;
            case (int)BoosterType.DragonHead:
                _dragonArrowAttack = boost.info.damage;
                AddNextArrow(new ShipShotDesc(ArrowType.Dragon, 1, false));
                break;

            default:
                Debug.Log("unknown sea booster id: " + boost.info.id);
                break;
        }
    }

    public void Damage(Entity entity)
    {
        // Effects are applied before the race check, so they apply to boxes as well as monsters.
        processEffects(entity);

        switch (entity.getRaceType())
        {
            case EntityTypeRace.Box:
                // A box only adds treasure and never changes health.
                _treasure++;
                break;

            case EntityTypeRace.Monster:
                Damage(entity.attack);
                break;

            default:
                Debug.LogError("unknown entityRaceType: " + entity.getRaceType());
                break;
        }
    }

    private void processEffects(Entity entity)
    {
        SlowPlayerShoting slowingEffect = entity.GetComponent<SlowPlayerShoting>();
        if (slowingEffect != null)
        {
            // Only the first overlapping slow saves the base delay. Each slow sets the delay to
            // its own value, so the most recent one wins.
            if (_slowingCount == 0)
            {
                _unslowedAttackSpeedTime = _attackSpeedTime;
            }
            _slowingCount++;
            _attackSpeedTime = slowingEffect.attackSpeedTime;

            // After the effect's duration the count drops. When the last slow ends, the saved
            // delay is restored. For example, two overlapping slows restore the base only after
            // both have expired.
            HOFunctorMgr.Instance.AddFunctor(slowingEffect.duration, delegate (object arg) {
                _slowingCount--;
                if (_slowingCount == 0)
                {
                    _attackSpeedTime = _unslowedAttackSpeedTime;
                }
                return 0f;
            });
        }
    }

    public void Damage(float damage)
    {
        if (!_isActivatedShield)
        {
            SetDamage(damage);
        }
    }

    private void SetDamage(float damage)
    {
        setHealth(_health - damage);
    }

    private void setHealth(float h)
    {
        // Health is kept between 0 and max hp, and isAlive turns false at 0.
        _health = Mathf.Clamp(h, 0f, _skills.hp);
        _healthBar.UpdateValue(_health);
    }

    /// <summary>
    /// Editor-only helper that moves every child SpriteRenderer to the "Ship" sorting layer.
    /// </summary>
    [ContextMenu("Set spriterenderers layers")]
    private void DEBUG_SetSpriterenderersLayers()
    {
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer renderer in renderers)
        {
            renderer.sortingLayerName = "Ship";
        }
    }
}

/// <summary>
/// Fixed tuning values. The per-level arrays are indexed by level - 1 for levels 1 to 3.
/// </summary>
public class ShipConstants
{
    public const float infinityArrowDistance = 28;
    /// <summary>
    /// Freeze durations in seconds for effect levels 1, 2 and 3.
    /// </summary>
    public static readonly float[] freezeTime = new float[] { 5, 8, 10 };

    //fireproof
    public const float fireDuration = 3f;
    public const float fireDamagePerSec = 2;

    //slowing down
    public const float slowingRate = 40;
    public const float slowingDuration = 3;

    //crab throwing
    public const float throwDistance = 2f;
    public const float throwSpeed = 3f;

    /// <summary>
    /// Health restored by AddHealth for levels 1, 2 and 3.
    /// </summary>
    public static readonly float[] repairHealth = new float[] { 15, 20, 30 };

    public const float unitMoveSpeed = 0.6f;
    /// <summary>
    /// Matches the ship's initial _attackSpeedTime of 2.5.
    /// </summary>
    public const float shipShotDelay = 2.5f;
}
