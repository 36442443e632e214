/*
 * Resin patch that lives for a set time. Once FiredUp is called, it burns its owner ship for
 * _firedUpTime seconds at _dps per second and then destroys itself. Initialization must run before
 * Start, which starts the particles and the lifetime coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Resin : MonoBehaviour {

    public ParticleSystem fire;
    public ParticleSystem main;

    float _lifetime;
    float _firedUpTime, _dps;

    Ship _owner;

    public bool isFired { get; private set; }

    public void Initialization(Ship owner, float lifetime, float firedUpTime, float dps) {
        _owner = owner;
        _lifetime = lifetime;
        _firedUpTime = firedUpTime;
        _dps = dps;
    }

    void Start() {
        main.Play(false);
        StartCoroutine(resinLifeTimeTrace());
    }

    public void FiredUp() {
        fire.Play();
        isFired = true;
    }

    IEnumerator resinLifeTimeTrace() {

        float t = 0f;

        while (t < _lifetime) {

            yield return null;

            if (isFired) {

                float tf = 0f;

                while (tf < _firedUpTime) {
                    yield return null;
                    // Damage is spread over frames by deltaTime, so a dps of 10 for 2 seconds
                    // deals about 20 in total.
                    _owner.Damage(_dps * Time.deltaTime);
                    tf += Time.deltaTime;
                }

                // Destroy takes effect at the end of the frame, which also stops this coroutine.
                Destroy(gameObject);
            }

            t += Time.deltaTime;
        }

        Destroy(gameObject);
    }
}
