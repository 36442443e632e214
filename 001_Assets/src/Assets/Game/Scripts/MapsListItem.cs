/*
 * List entry that reports clicks by raising OnClick with itself, and skips the call when nothing
 * is subscribed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapsListItem : MonoBehaviour
{
    #region Public Variables

    public Text label;

    [HideInInspector]
    public int id;
    
    public event MapsListItemEventHandler OnClick;

    #endregion

    #region MonoBehaviour

    void Start()
    {

    }

    #endregion

    #region UI Messages

    public void OnButtonClick()
    {
        if(OnClick != null)
            OnClick(this);
    }

    #endregion
}
