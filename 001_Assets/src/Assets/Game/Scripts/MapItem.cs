/*
 * Map region entry whose lock sprite stays visible while the item is disabled. A pointer click
 * pushes the "OurGame" scene only while it is enabled. _isEnabled starts false, and Start applies
 * the lock state once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Newtonsoft.Json;

public class MapItem : MonoBehaviour, IPointerClickHandler
{
    #region  Public Variables

    public int regionId;

    public Image flagSprite;
    public Image lockSprite;

    #endregion

    #region  Private Variables

    bool _isEnabled = false;
    float _timeToChangeFriendImage = 0;
    int _displayedFriendIndex = 0;

    #endregion

    #region MonoBehaviour

    private void Start()
    {
        updateLocation();
    }

    void OnDestroy()
    {
    }

    private void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(_isEnabled)
        {
            App.instance.windowManager.PushScene("OurGame");
        }
    }

    #endregion

    #region Common Methods

    private void playerFieldUpdated(CEvent e)
    {

    }

    void updateLocation()
    {
        initLock();
    }

    void initLock()
    {
        if (_isEnabled)
        {
            lockSprite.enabled = false;
        }
        else
        {
            lockSprite.enabled = true;
        } 
    }

    void initFriends()
    {

    }

    bool isSurvivalLevel()
    {
        // Checks the last two decimal digits, so 16, 116 and 216 match while 160 does not; -16
        // also fails because the C# remainder keeps the sign.
        return regionId%100 == 16;
    }

    #endregion
}
