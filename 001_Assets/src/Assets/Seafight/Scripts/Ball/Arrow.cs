/*
 * Drives one projectile flying along +x. Init sets the type, range, force and speed, turns on the
 * matching child visual and starts the Running state. While Running, FixedUpdate advances the
 * arrow and hits each entity in the enemy's zone once. Once the arrow passes its range, it drops
 * in a short arc, leaves a water splash and destroys itself. Every removal goes through
 * DestroyArrow, which raises ArrowWillDestroy first. Special arrows fade their trail and linger
 * for 1.5 s before removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

public enum ArrowType
{
    One,
    Two,
    Three,
    Four,
    Five,
    Six,
    Fire,
    Slow,
    Throw,
    Dragon,
    All
};

public class Arrow : MonoBehaviour
{
    private StateArrow state;

    public float angle;

    private const string SORTING_LAYER = "Arrow";

    private ArrowType type;

    private Vector2 center;

    private EnemyS _enemy;

    private float attackDistance;
    private float attackForce;
    private float speed;

    private const float aimDistance = 0.1f;

    /// <summary>
    /// Only Rx gets the 1.0 initializer; Ry starts at 0 until StoppedTween sets it.
    /// </summary>
    private float Ry, Rx = 1.0f;

    /// <summary>
    /// Total x travel, compared in FixedUpdate against attackDistance to decide when the arrow
    /// stops.
    /// </summary>
    private float _passedDistance;

    public static event ArrowEventHandler ArrowWillDestroy;

    private List<Entity> _contactedEnemies = new List<Entity>();

    void SetArrow()
    {
        Transform arrow = getArrowObjectForCurrentType();
        enableArrowObject(arrow);

        if (isSimpleArrow())
        {
            arrow.FindChild("image").GetComponent<SpriteRenderer>().sprite = SpriteLoader.instance.getSprite(SpriteType.ballistaArrow, (int)type);   
        }

        Transform trail = arrow.FindChild("trail");
        if (isDragonArrow())
        {
            trail.Find("systems").GetComponent<Renderer>().sortingLayerName = SORTING_LAYER;
        }

        Renderer rend = trail.GetComponent<Renderer>();
        if (rend != null) { rend.sortingLayerName = SORTING_LAYER; }
    }

    private void enableArrowObject(Transform arrow)
    {
        Transform t = this.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.gameObject.SetActive(child == arrow);
        }
    }

    private Transform getArrowObjectForCurrentType()
    {
        // Types One..Six all map to ordinal 1, so they share the child named "Two" and differ only
        // by sprite; a special type such as Fire uses the child named "Fire".
        ArrowType objType = (ArrowType)(isSimpleArrow() ? 1 : (int)type);
        Transform arrow = transform.FindChild(objType.ToString());
        if (arrow == null)
        {
            Debug.LogError("arrow object not fount for type: " + type); 
        }
        return arrow;
    }

    private bool isSimpleArrow()
    {
        // Ordinals 0–5 are One through Six; isSpecialArrow is the exact complement.
        return (int)type <= 5; // <= ArrowTypes.Six
    }

    private bool isSpecialArrow()
    {
        return (int)type > 5; // > ArrowTypes.Six  
    }

    public bool isDragonArrow()
    {
        return type == ArrowType.Dragon;
    }

    public float attack
    {
        get { return attackForce; }
    }

    void FixedUpdate()
    {
        if (state == StateArrow.Running)
        {
            Move();
            if (_passedDistance <= attackDistance)
            {
                DetectByPlayer();
            }
            else
            {
                ChangeState(StateArrow.Stoped);
            }
        }
    }

    public void Init(ArrowType arrowType, float attackDistance, float attackForce, float speed, Ship mShip, EnemyS enemy)
    {     
        this.type = arrowType;
        if (isSpecialArrow())
        {
            // Special arrows ignore the passed range and always fly 28 units.
            attackDistance = 28f;
        }
        this.attackDistance = attackDistance;
        this.attackForce = attackForce;
        this.speed = speed;
        _enemy = enemy;
        // Clearing the hit list lets a reused arrow strike the same entities again.
        _contactedEnemies.Clear();
        SetArrow();
        ChangeState(StateArrow.Running);
    }

    private void DetectByPlayer()
    {
        for (int i = 0; i < _enemy.UnitsInTheZone.Count; i++)
        {
            Entity enemy = _enemy.UnitsInTheZone[i];
            float dist = enemy.transform.position.x - transform.position.x;
            // dist <= 0.1 holds for any entity no more than 0.1 ahead of the arrow, including ones
            // already behind it; the Contains check keeps each entity to a single contact.
            if (dist <= aimDistance && !_contactedEnemies.Contains(enemy))
            {
                _contactedEnemies.Add(enemy);
                ContactWithEntity(enemy);
            }
        }
    }

    void ShowHit()
    {
        GameObject hitPrefab = (GameObject)Resources.Load("Game/Hit");

        if (hitPrefab != null)
        {
            Renderer hitRenderer = hitPrefab.transform.FindChild("Hit").GetComponent<SpriteRenderer>();

            hitRenderer.sortingLayerName = SORTING_LAYER;

            GameObject hitParent = new GameObject();
            hitParent.name = "Hit";
            hitParent.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            // The hit effect is parented beside the arrow, not under it, so it outlives the
            // arrow's own destruction.
            hitParent.transform.SetParent(transform.parent);

            Vector3 point = new Vector3(transform.position.x, transform.position.y, 0);

            GameObject hitInstance = Instantiate(hitPrefab, point, Quaternion.identity) as GameObject;
            hitInstance.transform.SetParent(hitParent.transform);
            // The wrapper object, along with the hit instance, is removed after 0.5 s.
            HOFunctorMgr.Instance.AddFunctor(0.5f, (arg) => { Destroy(hitParent); return 0.0f; });
        }
    }

    private void ContactWithEntity(Entity entity)
    {
        entity.GetArrow(this);
        ShowHit();
        // Dragon and All arrows pierce and keep flying; every other type ends at its first
        // contact.
        if (!isDragonArrow() && type != ArrowType.All)
        {
            DestroyArrow();
        }
    }

    public EntityEffect getEntityEffect(Entity entity)
    {
        switch (type)
        {
            case ArrowType.Fire:
                return new FireDamageEffect(entity, 3f, 2f);

            case ArrowType.Slow:
                return new SlowingEffect(entity, 3f, 40);

            case ArrowType.Throw:
                return new ThrowEffect(entity, 2f, 3);

            // Simple and Dragon/All arrows carry no extra effect and return null.
            default:
                return null;
        }
    }

    private void Move()
    {
        if (state == StateArrow.Running)
        {
            float passedDistance = speed * Time.deltaTime;
            Vector3 newPos = transform.position;
            newPos.x += passedDistance;
            transform.position = newPos;
            _passedDistance += passedDistance;
        }
    }

    /// <summary>
    /// Animates angle from 90 to 0 over 0.3 s, and TweenUpdate places the arrow on an ellipse
    /// around center. At 90° the arrow sits at its current spot; at 0° it is 1 unit further along x
    /// and at y 0.6. Example: with local y 1.6, Ry is 1.0, and at 45° the arrow is at
    /// center.x+0.707, y 1.307.
    /// </summary>
    void StoppedTween()
    {
        angle = 90;

        float x = transform.localPosition.x;
        float y = 0.6f;

        center = new Vector3(x, y, transform.position.z);
        Ry = transform.localPosition.y - y;

        TweenParms parms = new TweenParms();
        // HOTween drives the public field by the name "angle", so renaming that field breaks the
        // tween.
        parms.Prop("angle", 0f);
        parms.Ease(EaseType.Linear);
        parms.Loops(1);
        parms.OnComplete(CreateWater);
        parms.OnUpdate(TweenUpdate);

        HOTween.To(this, 0.3f, parms);
    }

    void CreateWater()
    {
        var obj = Resources.Load("Game/Ship/Water") as GameObject;

        if (obj != null)
        {
            // The sorting layer is written on the loaded prefab itself so that the instance copies
            // it.
            obj.transform.GetChild(0).GetComponent<Renderer>().sortingLayerName = SORTING_LAYER;
            obj.transform.GetChild(1).GetComponent<Renderer>().sortingLayerName = SORTING_LAYER;

            obj.GetComponent<Renderer>().sortingLayerName = SORTING_LAYER;
            // The splash sits 0.35 below the arrow at z 2 and is removed after 1 s; the arrow is
            // destroyed right away either way.
            Vector3 position = new Vector3(transform.position.x, transform.position.y - 0.35f, 2);
            GameObject water = Instantiate(obj, position, obj.transform.rotation) as GameObject;
            water.transform.SetParent(transform.parent);


            HOFunctorMgr.Instance.AddFunctor(1, (arg) => { Destroy(water); return 0.0f; });
        }
        DestroyArrow();
    }

    public void ChangeState(StateArrow newState)
    {
        // Repeated calls with the current state do nothing, so the drop tween starts only once.
        if (state != newState)
        {
            state = newState;

            switch (newState)
            {
                case StateArrow.Stoped:
                    StoppedTween();
                    break;
                case StateArrow.Running:
                    break;
                case StateArrow.Attacking:
                    break;
            }
        }
    }

    public void DestroyArrow()
    {
        if (ArrowWillDestroy != null)
        {
            ArrowWillDestroy(this);
        }
        if (isSpecialArrow())
        {
            Transform arrow = getArrowObjectForCurrentType();
            ParticleSystem trail = arrow.FindChild("trail").GetComponent<ParticleSystem>();
            if (trail != null)
            {
                trail.enableEmission = false;
            }
            // Attacking is not Running, so FixedUpdate stops moving the arrow while its trail
            // fades.
            ChangeState(StateArrow.Attacking);
            // Invoke looks the method up by this exact string, so it must match the method name
            // below.
            Invoke("DestoyArrovmmediately", 1.5f);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void DestoyArrovmmediately()
    {
        Destroy(gameObject);
    }

    public void TweenUpdate()
    {
        // The z rotation goes from 0 at the start to -90 at the end, turning the arrow downward as
        // it falls.
        transform.localEulerAngles = new Vector3(0f, 0f, angle - 90f);

        float x = center.x + Rx * Mathf.Cos(angle * Mathf.Deg2Rad);
        float y = center.y + Ry * Mathf.Sin(angle * Mathf.Deg2Rad);

        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
    }
}
