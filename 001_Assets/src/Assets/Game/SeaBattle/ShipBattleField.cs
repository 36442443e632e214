/*
 * Wires the sea battle together at start. The player is initialised first so its ship can be
 * passed to the enemy and the ship UI, and enemy unit schedules are forwarded to the scroll list.
 * Each frame it drives the functor manager until GameOver. GameOver saves the run's distance and
 * treasure to the profile, raises OnLose and notifies both sides.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void BattleFieldHandler();

public class ShipBattleField : MonoBehaviour {

    [SerializeField]
    private float seaAltitude;
    public PlayerS player;

    public EnemyS enemy;

    public ShipUI shipUI;

    public ShipScroll shipScroll;

    public Game game;

    public SeaBackground seaBack;

    public event BattleFieldHandler OnLose;

    private bool _isGameOver;

    private Ship _currentShip;

    public float SeaAltitude { get { return seaAltitude; } }

    void Start()
    {
        player.Init(this, game, enemy);
        _currentShip = player.ship;

        enemy.Init(this, _currentShip, OnEnemyUnitScheduled);

        shipUI.setShip(_currentShip);
    }

    public void GameOver()
    {
        _isGameOver = true;

        // These reads must come before the ship reference is cleared below; the distance is
        // truncated to an int.
        Profile.instance.maxSeaDistance = (int)(_currentShip.distance);
        Profile.instance.doubloons += _currentShip.treasure;

        if (InfoPanelsManager.instance.IsInfoPanel)
        {
            shipUI.CloseInfoPanel();
        }

        if(OnLose != null)
        {
            OnLose();
        }

        _currentShip = null;

        enemy.notifyGameOver();
        player.notifyGameOver();
    }

    public void applyChips(List<Chip> chips)
    {
        player.applyChips(chips);
    }

    void OnEnemyUnitScheduled(int unitId)
    {
        shipScroll.unitSchedulled(unitId);
    } 

    void Update()
    {
        if (_isGameOver)
        {
            return;
        }

        HOFunctorMgr.Instance.ProcessFunctors(Time.deltaTime);
    }
}
