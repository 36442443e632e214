/*
 * A player view component that receives its slot, field view and session through init. isMyMove
 * reads the slot, so init must come first; activate does nothing.
 */
using taltalia.enums;
using taltalia.network.data;
using UnityEngine;

public class SimplePlayerView : MonoBehaviour {
    [SerializeField] protected MatchLine matchLine;

    protected PlayerSlot _slot;
    protected IFieldView _fieldView;
    protected GameSession _gameSession;

    public void init(PlayerSlot slot, IFieldView fieldView, GameSession gameSession) {
        _slot = slot;
        _fieldView = fieldView;
        _gameSession = gameSession;
    }

    public void activate(bool active) {
    }

    protected bool isMyMove() {
        return _slot.isMyMove();
    }
}
