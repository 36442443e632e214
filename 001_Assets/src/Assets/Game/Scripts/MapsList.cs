/*
 * Builds three episode navigation buttons at Start, spaced horizontally around this object's
 * center. Each button is open when the profile has any unlocked or captured level in that episode.
 * Clicking one stores the episode as both current and last visited, then asks the window manager
 * to fade to the window named "Map" plus the episode number, such as "Map2".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapsList : MonoBehaviour
{
    #region Private Variables 

    [SerializeField]
    private GameObject buttonPrefab;
    private List<MapNavigationButton> items;

    private const string mapString = "Map";
    private const float buttonIndent = 140f;

    #endregion

    #region Public Variables

    public Map map;

    #endregion

    #region MonoBehaviour

    private void Start()
    {
        items = new List<MapNavigationButton>();

        int number = 3;

        for (int i = 0; i < number; i++)
        {
            int index = i + 1;

            int countOfUnlockedLevels = Profile.instance.GetCountOfUnlockedLevelsAttachedToEpisode(index);
            countOfUnlockedLevels += Profile.instance.GetCountOfCapturedLevelsAttachedToEpisode(index);

            bool isOpen = countOfUnlockedLevels > 0;

            float indentX = GetIndentX(number, index);

            GameObject buttonRoot = Instantiate(buttonPrefab);
            buttonRoot.transform.SetParent(transform, false);
            buttonRoot.transform.localPosition = new Vector3(indentX, 0, 0);

            MapNavigationButton button = buttonRoot.GetComponent<MapNavigationButton>();
            button.SetupButton(index, map.id, isOpen);
            button.OnClick += OnItemClick;

            items.Add(button);
        }
    }

    #endregion

    #region Common Methods

    private void OnItemClick(int id)
    {
        Map.canShowZombieWarning = true;

        Profile.instance.Episode = id;
        Profile.instance.LastVisitedEpisode = id;

        App.instance.windowManager.ShowFadePopAndPushWindow(mapString + Profile.instance.Episode, map.gameObject, mapString + Profile.instance.Episode, string.Empty);	
	}

    private float GetIndentX(int numberOfEpisodes, int id)
    {
        // Centers the row on the middle index. With 3 buttons the middle is 2, so ids 1, 2 and 3
        // sit at -140, 0 and 140; with 4 the middle is 2.5, giving -210, -70, 70 and 210.
        float middlePoint = (numberOfEpisodes / 2f) + 0.5f;

        return buttonIndent * (id - middlePoint);
    }

    #endregion
}
