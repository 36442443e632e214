/*
 * Creates the takeover and mines handlers at start and forwards Unity's Update and OnDestroy to
 * each handler in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLogic : MonoBehaviour {
    private List<CustomLogicHandler> _handlers = new List<CustomLogicHandler>();

    void Start() {
        _handlers.Add(new TakeOverHandler());
        _handlers.Add(new MinesHandler());

        for (int i = 0; i < _handlers.Count; i++) {
            _handlers[i].init(this);
        }

        // Every handler has its owner before any handler starts.
        for (int i = 0; i < _handlers.Count; i++) {
            _handlers[i].start();
        }
    }

    void OnDestroy() {
        for (int i = 0; i < _handlers.Count; i++) {
            _handlers[i].destroy();
        }
    }

    void Update() {
        for (int i = 0; i < _handlers.Count; i++) {
            _handlers[i].update();
        }
    }
}
