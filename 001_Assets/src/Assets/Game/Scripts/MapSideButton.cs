/*
 * Side button run by a small state machine in mode. A press in the base state schedules opening,
 * and the next Update sets the Animator's "Opened" bool and plays the side-button sound. While it
 * is open, a press on the button invokes OnClick. Any left mouse press, on the button or
 * elsewhere, closes it again with the same sound and returns to the base state.
 */
using UnityEngine;
using UnityEngine.Events;

public class MapSideButton : MonoBehaviour {

    #region Public Variables

    public Animator buttonAnimator;

    public UnityEvent OnClick;

    #endregion

    #region Private Variables

    int mode = 0; // 0- base state, 1- Opening, 2- Opened, 3- Closing

    #endregion

    #region MonoBehaviour

    void Start () {
	
	}

    public void OnButtonDown()
    {
        if (mode == 0)
            mode = 1;

        if(mode == 2 || mode == 3)
        {
            if(OnClick != null)
                OnClick.Invoke();
        }
    }

	void Update () {
        switch(mode)
        {
            case 1:
                buttonAnimator.SetBool("Opened", true);
                SoundManager.instance.playEffect(SoundID.sideButton);
                mode = 2;
                break;
            case 2:
                if (Input.GetMouseButtonDown(0))
                {
                    buttonAnimator.SetBool("Opened", false);
                    SoundManager.instance.playEffect(SoundID.sideButton);
                    mode = 3;
                    mode = 0;
                }
                break;
            case 3:
                mode = 0;
                break;
        }
	}

    #endregion
}
