/*
 * Drives one side of the pause background through four states: Opened, Close (animating shut),
 * Closed and Open (animating open). Close spawns a random cave prefab and starts the machine
 * animation plus the optional effects mask. The machine's completion events move the state on, and
 * the cave is destroyed once opening completes. A request in the other direction that arrives
 * mid-animation is remembered and replayed when the current animation ends.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameUIBackgroundSide : MonoBehaviour
{
    /// <summary>
    /// Static, so consecutive caves differ even across instances such as the left and right sides.
    /// </summary>
    private static int lastCaveId = -1;

    public Transform cave;

    public GameUIBackgroundAnimation machine;

    public GameUIEffectsMask effectsMask;

    GameObject caveObject;

    /// <summary>
    /// Starts as Opened, the enum's first value.
    /// </summary>
    State state;

    bool closeAfterOpen;

    bool openAfterClose;

    void Start()
    {
        machine.OnCloseComplete += OnMachineCloseComplete;
        machine.OnOpenComplete += OnMachineOpenComplete;
    }

    void RemoveCave()
    {
        if (caveObject != null)
        {
            Destroy(caveObject);
            caveObject = null;
        }
    }

    void CreateCave()
    {
        if (caveObject != null)
            return;

        int caveIndex;
        do
        {
            // Gives 0 to 6, and the draw repeats until it differs from the previous cave.
            caveIndex = Random.Range(0, 7);
        } while (caveIndex == lastCaveId);
        lastCaveId = caveIndex;

        string path = "Game/UI/Cave" + caveIndex;
        caveObject = Instantiate(Resources.Load<GameObject>(path));
        caveObject.transform.SetParent(cave, false);
        caveObject.transform.localPosition = Vector3.zero;
    }

    public void Close()
    {
        if (state == State.Closed || state == State.Close)
            return;

        // Opening is still animating, so the close runs as soon as it completes.
        if (state == State.Open)
        {
            closeAfterOpen = true;
            return;
        }

        CreateCave();
        state = State.Close;
        machine.Close();
        if (effectsMask != null)
            effectsMask.Close();
    }

    void OnMachineCloseComplete()
    {
        state = State.Closed;
        if (openAfterClose)
        {
            openAfterClose = false;
            Open();
        }
    }

    public void Open()
    {
        if (state == State.Opened || state == State.Open)
            return;

        if (state == State.Close)
        {
            openAfterClose = true;
            return;
        }

        state = State.Open;
        machine.Open();
        if (effectsMask != null)
            effectsMask.Open();
    }

    void OnMachineOpenComplete()
    {
        RemoveCave();
        state = State.Opened;
        if (closeAfterOpen)
        {
            closeAfterOpen = false;
            Close();
        }
    }

    private enum State
    {
        Opened,
        Close,
        Closed,
        Open
    }
}
