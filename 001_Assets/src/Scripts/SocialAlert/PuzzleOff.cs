/*
 * Disconnection panel that hides itself in Awake and plays its "end" animation when StartAnim
 * shows it. AnimEnds fires five seconds after Start and again on every fourth call to OnAnimEnds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleOff : MonoBehaviour
{
    public System.Action AnimEnds;

    private int loopsOfSocialOff = 0;

    private float delay = 5f;

    [SerializeField]
    private Animator animatorComp;

    [SerializeField]
    private Text textComp;

    [SerializeField]
    private Canvas puzzleCanvas;

    void OnEnable()
    {
        // The counter restarts each time the panel is shown.
        loopsOfSocialOff = 0;
    }

    void Awake()
    {
        animatorComp.enabled = false;
        textComp.enabled = false;
        gameObject.SetActive(false);

        puzzleCanvas.overrideSorting = true;
    }

    void Start()
    {
        puzzleCanvas.overrideSorting = true;
        // Start runs only on the first activation, so only the first showing gets this five-second
        // timer; deactivating the object stops the timer early.
        StartCoroutine(closePanel());
    }

    public void StartAnim()
    {
        gameObject.SetActive(true);
        textComp.enabled = true;
        animatorComp.enabled = true;
        animatorComp.SetTrigger("end");
    }

    public void StopAnim()
    {
        gameObject.SetActive(false);
    }

    public void OnAnimEnds()
    {
        loopsOfSocialOff++;

        // Calls 1 to 3 only count; the 4th raises AnimEnds and resets the counter, so 8 calls
        // raise it twice.
        if (loopsOfSocialOff == 4)
        {
            AnimEnds();
            loopsOfSocialOff = 0;
        }
    }

    IEnumerator closePanel()
    {
        yield return new WaitForSeconds(delay);

        AnimEnds();
    }
}
