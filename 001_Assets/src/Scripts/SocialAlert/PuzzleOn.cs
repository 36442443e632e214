/*
 * Connection panel that shows the "connecting" text from Awake. StartAnim switches it to the
 * "connected" text and fires the "start" trigger. OnAnimEnds passes each reported animation end
 * straight to AnimEnds, with no loop counting.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleOn : MonoBehaviour
{
    public System.Action AnimEnds;
    
	[SerializeField]
    private Animator animatorComp;
    
    [SerializeField]
    private Text textComp;
    
    [SerializeField]
    private Canvas puzzleCanvas;

    void Awake()
    {
        animatorComp.enabled = false;
        textComp.text = Strings.instance["SocialCommectionPanel_connecting"];
        puzzleCanvas.overrideSorting = true;
    }

    void Start()
    {
        puzzleCanvas.overrideSorting = true;
    }
    
    public void StartAnim()
    {
        gameObject.SetActive(true);
        textComp.enabled = true;
        textComp.text = Strings.instance["SocialCommectionPanel_connected"];
        animatorComp.enabled = true;
        animatorComp.SetTrigger("start");
    }
    
    public void StopAnim()
    {
        gameObject.SetActive(false);
    }
    
    public void OnAnimEnds()
    {
        AnimEnds();
    }
}
