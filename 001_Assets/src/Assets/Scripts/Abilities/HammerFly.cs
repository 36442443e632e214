/*
 * Moves the hammer along x every frame at a signed speed, from the thrower's position toward a
 * destination a fixed distance ahead, looking for units of the given enemy race. The first enemy
 * found is passed once to the target callback. When the hammer comes within 0.5 of that enemy on
 * x, the hit particles play and the flight stops early. Either way, OnEndFly is invoked and the
 * hammer object is destroyed. Init must be called to start the flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HammerFly : MonoBehaviour {
    [SerializeField]
    private ParticleSystem hitParticles;

    float speed;

    float _startFromX, _destinationX;

    Race _enemyRace;

    public TargetEvent<BaseUnit> target;
    public FlyEvent OnEndFly;

    public void Init(float speed, Race enemyRace, float fromX, float toX) {
        this.speed = speed;
        _enemyRace = enemyRace;

        _startFromX = fromX;
        // The distance is applied in the direction of travel: fromX 2, toX 5 and a negative speed
        // give a destination of -3.
        _destinationX = fromX + toX * Mathf.Sign(speed);
        Debug.Log(_destinationX);

        StartCoroutine(Fly());
    }

    IEnumerator Fly() {

        bool isParticlesVisible = false;

        var touchedEnemies = new List<DynamicUnit>();

        var hammerPosFormX = _startFromX;
        var hammerPos = transform.position;
        Debug.Log("Speed - " + speed + ", hammerPos.x - " + hammerPos.x);

        // With a speed of 0 neither condition holds and the loop is skipped, so the flight ends at
        // once.
        while ((speed > 0 && hammerPos.x < _destinationX) || (speed < 0 && hammerPos.x > _destinationX)) {

            hammerPos = transform.position;
            hammerPos += Vector3.right * speed * Time.deltaTime;
            var hammerPosToX = hammerPos.x;
            transform.position = hammerPos;

            touchedEnemies.Clear();

            // The search spans the whole flight from start to destination, not just the hammer's
            // current position, so an enemy anywhere on the path is reported from the first frame.
            _enemyRace.getUnitsInRange<DynamicUnit>(_startFromX, _destinationX, touchedEnemies);

            if (touchedEnemies.Count > 0) {

                var enemy = touchedEnemies[0];

                if (target != null) {
                    target(enemy);
                    // Clearing the callback limits the target report to once per flight.
                    target = null;
                }
                if (Mathf.Abs(enemy.transform.position.x - hammerPosToX) < 0.5f) {
                    if (!isParticlesVisible) {
                        isParticlesVisible = true;
                        hitParticles.gameObject.SetActive(true);
                        hitParticles.Play(true);
                    }
                    break;
                }
            }

            yield return null;
        }

        if (OnEndFly != null) OnEndFly();
        Destroy(gameObject);
    }
}
