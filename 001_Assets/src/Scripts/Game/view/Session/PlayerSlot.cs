/*
 * Holds one player's army, view prefab and map. activate records whether this slot's owner has the
 * given player id, and isMyMove reports that flag, which stays false until activate is first
 * called.
 */
using taltalia.field;
using taltalia.model;
using UnityEngine;

public class PlayerSlot {
    protected SharedArmy _player;
    protected GameObject _playerView;
    protected BeardmanGameField _map;
    protected bool _isMyMove;

    public PlayerSlot(SharedArmy player, GameObject playerView, BeardmanGameField map) {
        _player = player;
        _playerView = playerView;
        _map = map;
    }

    public GameObject getViewPrefab() {
        return _playerView;
    }

    public BeardmanGameField getMap() {
        return _map;
    }

    public SharedWallet getWallet() {
        return _player.Wallet;
    }

    public SharedArmy getArmy() {
        return _player;
    }

    public void activate(long playerToActivateId) {
        _isMyMove = _player.OwnerID == playerToActivateId;
    }

    public bool isMyMove() {
        return _isMyMove;
    }
}
