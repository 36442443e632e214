/*
 * Static Show and Hide toggle a set of navigation items through the single instance registered in
 * Start. Static flags track whether items are displayed and whether showing is allowed; disabling
 * blocks Show but not Hide.
 */
using UnityEngine;

public class ScreenNavigation : MonoBehaviour
{
    #region Private Variables

    /// <summary>
    /// Until Start runs, or after OnDestroy, static calls change the flags but reach no items.
    /// </summary>
    static ScreenNavigation instance = null;
    
    static bool _isDisplayed = false;

    public ScreenNavigationItem[] items;

    #endregion

    public ScreenNavigation()
    {
        
    }
    static bool _isEnabled = true;
    #region MonoBehaviour

    void Start()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
            _isDisplayed = false;
        }
    }

    #endregion

    #region Common Methods
    
    void ShowItems()
    {
        foreach (ScreenNavigationItem item in items)
            item.Show();
    }

    void HideItems()
    {
        foreach (ScreenNavigationItem item in items)
            item.Hide();
    }

	public static void enableNavigation(bool isEnabled)
	{
		_isEnabled = isEnabled;
	}
   
    public static void Show()
    {
		// Repeated Show calls before Hide do nothing.
		if (!_isDisplayed && _isEnabled)
        {
            _isDisplayed = true;

            if (instance != null)
                instance.ShowItems();
        }     
    }
    
    public static void Hide()
    {
        _isDisplayed = false;

        if (instance != null)
            instance.HideItems();
    }

    #endregion
}
