/*
 * Sets up and runs one two-sided battle: init builds a Race component on each of the two anchors
 * from the await data, links them as opponents and stops the field when either loses. Target
 * searches gather every created unit of both races into one reused list, filter it by side, type
 * and humanoid flag, and pick the unit horizontally nearest a point. A coroutine shakes the whole
 * field around the position captured in init. init has to run first, since races is only filled
 * there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using taltalia.network.data;
using UnityEngine;

public class BattleField : MonoBehaviour
{
    /// <summary>
    /// Backing field for OnNearestUnitUpdate.
    /// </summary>
    private CreateEvent nUnitEvent = null;
    /// <summary>
    /// Происходит, когда один из Races проиграл и должен остаться без юнитов.
    /// </summary>
    public GameOverHandler OnOneOfRaceFalling;

    public BattlefieldType GameType;

    private GameAwaitData _gameAwaitData;
    private long _userId;
    private bool _isArena;

    public GameObject[] warriorsDeath;

    public GameObject[] raceAnchors;
    [HideInInspector]
    public Race[] races;

    public Transform BattlefieldCenter;

    [HideInInspector]
    public List<DynamicUnit> all_warriors = new List<DynamicUnit>();
    public Dictionary<int, int> WarriorsCounter = new Dictionary<int, int>();

    public static float healthBarLayer;

    #region Properties
    public CreateEvent OnNearestUnitUpdate
    {
        get { return nUnitEvent; }
        // Adds the handler to each race's OnUnitCreate, so set it only after init; setting it
        // again adds another subscription without removing the earlier one.
        set
        {
            nUnitEvent = value;
            for (int i = 0; i < races.Length; i++)
                races[i].OnUnitCreate += nUnitEvent;
        }
    }

    
    public EnemyRace _enemy
    {
        get
        {
            // Returns the first race that is an EnemyRace, or null when none is.
            return Array.Find(races, rc => rc is EnemyRace) as EnemyRace;
        }
    }
    #endregion

    public List<BaseEffectManager> EffectsManagers = new List<BaseEffectManager>();

    #region Methods
    
    public void init(GameAwaitData gameAwaitData, long myId, bool isArena)
    {
        // Stored as the rest point that shaking offsets from and restores.
        originPosition = transform.position;
        _gameAwaitData = gameAwaitData;
        _userId = myId;
        _isArena = isArena;

        if (BattlefieldCenter == null)
        {
            BattlefieldCenter = transform.FindChild("Center");
        }
        GameType = Profile.instance.GameType;
        races = new Race[2];
        // Race 0 is built from Player1 and faces right, race 1 from Player2 and faces left;
        // whichever army's OwnerID equals myId gets a PlayerRace component with the selected
        // units, the other gets an EnemyRace with the enemy units.
        for (int race = 0; race < races.Length; race++)
        {
            var playerRace = _gameAwaitData.Player1;
            var monsterData = _gameAwaitData.Player2;
            var army = (race == 0) ? playerRace : monsterData;
            bool isMyRace = army.OwnerID == _userId;
            var units = isMyRace ? Profile.instance.selectedUnits() : Profile.instance.enemyUnits();
            var direction = race == 0 ? RaceDirection.Right : RaceDirection.Left;
            Race raceRes = (Race)raceAnchors[race].AddComponent(isMyRace ? typeof(PlayerRace) : typeof(EnemyRace));
            // Raised only for an army that is not the local player's and that ServerHelper does
            // not report as a bot.
            var isCheater = !isMyRace && !ServerHelper.isBot(army);
            raceRes.Initialize(RaceKind.None, direction, this, units, army, _gameAwaitData.Units.FindAll(x => x.OwnerID == army.OwnerID), isCheater);
            races[race] = raceRes;
        }
        // Opponents are linked only after both races exist.
        races[0].against_race = races[1];
        races[1].against_race = races[0];

        EffectsManagers.Add(new MapEffectsManager());

        // Both races share one lose handler.
        for (int i = 0; i < races.Length; i++)
            races[i].OnLose += StopBattlefield;
    }

    public void setStartData(GameStartData data)
    {
        // Each race receives the same ability list.
        for (int i = 0; i < races.Length; i++)
            races[i].setInitialAbilities(data.Abilities);
    }

    public void StopBattlefield(Race loseRace)
    {
        // Every created unit of both races is terminated before the lose event is raised.
        foreach (var race in races)
        {
            for (var k = 0; k < race.created_units.Count; k++)
                race.created_units[k].Terminate();
        }

        if (OnOneOfRaceFalling != null) OnOneOfRaceFalling(loseRace);
    }

    public bool WarriorIsCreated(int id)
    {
       return all_warriors.Find(n => n.id.Equals(id)) != null;
    }

    /// <summary>
    /// Scratch list reused by the nearest-unit searches; each search clears and refills it, so
    /// nothing carries over between calls.
    /// </summary>
    private List<DynamicUnit> allMapUnits = new List<DynamicUnit>();

    /// <summary>
    /// Removes bosses, nulls and units past the point on their own side: a unit of a left-facing
    /// race is dropped when it stands left of the point, one of a right-facing race when it stands
    /// right of it. With the point at x = 0, a left-facing unit at x = -2 is removed and one at x =
    /// 3 is kept.
    /// </summary>
    private void defaultSift(List<DynamicUnit> allMapUnits, Vector2 effectPoint)
    {
        allMapUnits.RemoveAll(n => n is Boss || n == null || ((n.currentRace.direction == RaceDirection.Left) ? (effectPoint.x - n.transform.position.x > 0) : (effectPoint.x - n.transform.position.x < 0)));
    }

    /// <summary>
    /// Removes each unit that carries a component whose type name matches any listed type.
    /// </summary>
    private void SiftByTypes(List<DynamicUnit> allMapUnits, Type[] types)
    {
        for (int i = 0; i < types.Length; i++)
        {
            string tp = types[i].Name;
            allMapUnits.RemoveAll(n => n.gameObject.GetComponent(tp) != null);
        }
    }

    private void SiftByHumanoids(List<DynamicUnit> allMapUnits)
    {
        allMapUnits.RemoveAll(n => !n.isHumanoid);
    }

    /// <summary>
    /// Same search as GetNearToPointUnit, with non-humanoid units also removed.
    /// </summary>
    public BaseUnit GetNearHumanoidUnit(Vector2 point, Type[] AdditionalEffectsexceptions = null)
    {
        allMapUnits.Clear();
        for (int i = 0; i < races.Length; i++)
            allMapUnits.AddRange(races[i].created_units);

        defaultSift(allMapUnits, point);

        SiftByHumanoids(allMapUnits);

        if (AdditionalEffectsexceptions != null)
            SiftByTypes(allMapUnits, AdditionalEffectsexceptions);
 
        if (allMapUnits.Count > 0)
        {
            // Distances are truncated to whole units before comparing, so units at 0.2 and 0.9
            // from the point tie, and which of them comes first is left to List.Sort.
            allMapUnits.Sort((a, b) => (Mathf.Abs((int)(a.transform.position.x - point.x))) - (Mathf.Abs((int)(b.transform.position.x - point.x))));
            return allMapUnits[0];
        }

        // Null when no unit survives the filters.
        return null;
    }

    public BaseUnit GetNearToPointUnit(Vector2 point, Type[] AdditionalEffectsexceptions = null, RaceType[] kinds = null)
    {
        allMapUnits.Clear();
        for (int i = 0; i < races.Length; i++)
            allMapUnits.AddRange(races[i].created_units);

        defaultSift(allMapUnits, point);

        if (AdditionalEffectsexceptions != null)
            SiftByTypes(allMapUnits, AdditionalEffectsexceptions);

        if (allMapUnits.Count > 0)
        {
            allMapUnits.Sort((a, b) => (Mathf.Abs((int)(a.transform.position.x - point.x)))
                    - (Mathf.Abs((int)(b.transform.position.x - point.x)))
                );

            return allMapUnits[0];
        }

        return null;
    }

    /// <summary>
    /// Races are searched in array order, so a unit of race 0 wins over one of race 1 carrying the
    /// same effect.
    /// </summary>
    public BaseUnit FindUnitByEffect(int id)
    {
        for (int i = 0; i < races.Length; i++)
        {
            DynamicUnit un = races[i].created_units.Find((x) => x.HasEffect(id));
            if (un)
                return un;
        }
        return null;
    }

    public BaseUnit FindUnitByEffect(ConcreteBufType type)
    {
        for (int i = 0; i < races.Length; i++)
        {
            DynamicUnit un = races[i].created_units.Find((x) => x.HasEffect(type));
            if (un)
                return un;
        }
        return null;
    }
    #endregion

    private Vector3 originPosition;
    private bool shakeFlag = false;

    /// <summary>
    /// Converts a world position into the battlefield's local space.
    /// </summary>
    public Vector3 GetPositionIntoBattlefield(Vector3 position)
    {
        return transform.InverseTransformPoint(position);
    }

    /// <summary>
    /// Calls made while a shake is running are ignored; a shakeTime of zero or less shakes until
    /// EndShake.
    /// </summary>
    public void StartShake(float shakeForce, float shakeTime = -1)
    {
        if (!shakeFlag)
        {
            shakeFlag = true;
            StartCoroutine(shakeBattlefield(shakeForce, shakeTime));
        }
    }

    /// <summary>
    /// Only clears the flag; the coroutine notices at its next frame and puts the field back at its
    /// origin.
    /// </summary>
    public void EndShake()
    {
        shakeFlag = false;
    }


    IEnumerator shakeBattlefield(float shakeForce, float shakeTime)
    {
        bool endlessMode = shakeTime <= 0;
        while (shakeFlag)
        {
            if (!endlessMode)
            {
                shakeTime -= Time.deltaTime;

                if (shakeTime <= 0)
                {
                    shakeFlag = false;
                    transform.position = originPosition;
                    yield break;
                }
            }

            // Each frame the field jumps to a point shakeForce away from the origin in a random
            // direction.
            float randAngle = UnityEngine.Random.Range(0, 360);

            Vector2 newPosition = new Vector2
            {
                x = originPosition.x + shakeForce * Mathf.Cos(randAngle),
                y = originPosition.y + shakeForce * Mathf.Sin(randAngle),
            };

            transform.position = newPosition;

            yield return new WaitForEndOfFrame();
        }

        // Reached after EndShake; restores the rest position.
        transform.position = originPosition;
    }
}
