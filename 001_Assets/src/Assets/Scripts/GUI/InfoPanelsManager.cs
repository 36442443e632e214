/*
 * Shows info panels, each loaded as a prefab from Resources into panelsContainer, and turns on the
 * mask/fader behind them. When a panel is opened for a target transform, the target is first
 * lifted into targetContainer, moved to the InfoPanels layer and given sorting order -1, with its
 * old parent, place, scale, sibling index, sorting order and layers saved so CloseInfoPanel can
 * restore them. The target overload turns the target's screen position into canvas units and then
 * calls the position overload. The static instance field points to the last awakened manager,
 * which survives scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InfoPanelsManager : MonoBehaviour 
{
	public static InfoPanelsManager instance;
	
	public Camera infoPanelsCamera;
	public Transform resIndicatorPos;
	public Transform targetContainer;
	public Transform panelsContainer;
    [SerializeField] private GameObject maskAndFader;
	
	public static float descriptionHoldTime = 0.5f;


	/// <summary>
	/// Grows with screen width: a 1920-pixel-wide screen gives 96 pixels.
	/// </summary>
	public static float descriptionHoldDistance
	{
		get { return Screen.width / 20.0f; }
	}

    private Transform targetTransform;
    private Transform targetParent;
    private Vector3 targetPosition;
    private Vector3 targetScale;
    private SpriteRenderer targetRenderer;
    private int targetOriginalSortingOrder;
    private int targetIndex;
    /// <summary>
    /// Holds the original layer of the target and of each descendant; insertTarget fills it and
    /// backTraget empties it, so a panel for a target must be closed before the next target is
    /// inserted, because Add throws on a transform already stored.
    /// </summary>
    private Dictionary<Transform, int> targetLayers = new Dictionary<Transform, int>();

    private bool isCalledClose;

    public bool IsInfoPanel { get; private set; }

	void Awake()
	{
		DontDestroyOnLoad(this);
		instance = this;
        IsInfoPanel = false;
	}
	
	public InfoPanel ShowInfoPanel (string panelName, Vector3 pos, bool scalePos = true, bool closeOnRelease = true)
	{
		Debug.LogFormat("SHOW_INFOPANEL1: name={0}", panelName);
		// The path is GUI/InfoPanels/ plus the name; SetParent with false keeps the prefab's own
		// local layout inside panelsContainer.
		GameObject panel = Instantiate (Resources.Load<GameObject> ("GUI/InfoPanels/" + panelName)) as GameObject;
		panel.transform.SetParent (panelsContainer, false);
		
		InfoPanel infoPanel = panel.GetComponent<InfoPanel> ();
		infoPanel.pos = pos;
		infoPanel.scalePos = scalePos;
		infoPanel.closeOnRelease = closeOnRelease;

	    IsInfoPanel = true;
        maskAndFader.SetActive(true);

		return infoPanel;
	}

    public void ShowFader()
    {
        maskAndFader.SetActive(true);
    }

    public void HideFader()
    {
        maskAndFader.SetActive(false);
    }
	
	public InfoPanel ShowInfoPanel (string panelName, Transform targetTransform, bool scalePos = true, bool closeOnRelease = true)
	{
		Debug.LogFormat("SHOW_INFOPANEL2: name={0}", panelName);
		insertTarget (targetTransform);
		Canvas root = targetTransform.root.GetComponent<Canvas> ();
		if (root == null) root = targetTransform.root.GetComponentInChildren<Canvas> ();
		Vector3 screenPos = root.worldCamera.WorldToScreenPoint (targetTransform.position);
		
		// Maps screen pixels to canvas reference units measured from the screen centre, with the
		// height taken from the aspect ratio: width 1080 on a 1920x1080 screen gives height 607.5,
		// and a target at (1440, 540) lands at (270, 0).
		float referenceWidth = root.GetComponent<CanvasScaler> ().referenceResolution.x;
		float referenceHeight = referenceWidth / ((float)Screen.width / (float)Screen.height);
		Vector3 panelPos = new Vector3 ((screenPos.x / Screen.width - 0.5f) * referenceWidth,
		                                (screenPos.y / Screen.height - 0.5f) * referenceHeight);

	    IsInfoPanel = true;
		return ShowInfoPanel (panelName, panelPos, scalePos, closeOnRelease);
	}
	
	public void CloseInfoPanel ()
	{
		Debug.Log ("CLOSE_INFOPANEL");

        HideFader();
        maskAndFader.SetActive(false);
	    IsInfoPanel = false;
		backTraget ();
	}
	
	private void insertTarget(Transform targetTransform) 
	{
	    this.targetTransform = targetTransform;

	    targetParent = targetTransform.parent;
	    targetPosition = targetTransform.localPosition;
	    targetScale = targetTransform.localScale;
	    targetIndex = targetTransform.GetSiblingIndex();

	    targetRenderer = targetTransform.GetComponent<SpriteRenderer>();
	    if (targetRenderer != null)
	    {
	        targetOriginalSortingOrder = targetRenderer.sortingOrder;
	        targetRenderer.sortingOrder = -1;
	    }

	    BaseMap map = null;
	    // The BaseMap is looked up before reparenting, while the target still hangs under it; the
	    // container then takes the map's offset and scale.
	    bool isMap = targetTransform.gameObject.layer == LayerMask.NameToLayer("Map");
	    if (isMap)
	        map = findMapInParent(targetTransform);

	    targetTransform.SetParent(targetContainer, true);
	    if (map != null)
	    {
	        float scale = map.getScale();
	        targetContainer.transform.position = -map.getOffset() * scale;
	        targetContainer.transform.localScale = Vector3.one * scale;
	    }

        int infoPanelsLayer = LayerMask.NameToLayer("InfoPanels");
        var transforms = targetTransform.gameObject.GetComponentsInChildren<Transform>(true);
        foreach (var t in transforms)
        {
            targetLayers.Add(t, t.gameObject.layer);
            t.gameObject.layer = infoPanelsLayer;
        }
	}
	
	private void backTraget()
	{
        if (targetTransform != null)
        {
	        // The container is reset before the target leaves it, and local position and scale are
	        // then reassigned, so the target ends with exactly its saved values.
	        targetContainer.transform.position = Vector3.zero;
	        targetContainer.transform.localScale = Vector3.one;

	        targetTransform.SetParent(targetParent, true);
	        targetTransform.localPosition = targetPosition;
	        targetTransform.localScale = targetScale;
	        targetTransform.SetSiblingIndex(targetIndex);

	        if (targetRenderer != null)
	            targetRenderer.sortingOrder = targetOriginalSortingOrder;

            foreach (var t in targetLayers)
                t.Key.gameObject.layer = t.Value;

            targetLayers.Clear();
	    }
	}

    private BaseMap findMapInParent(Transform t)
    {
        // Starts at the parent, so a BaseMap on t itself is not returned; gives null when no
        // ancestor has one.
        while (t.parent != null)
        {
            BaseMap map = t.parent.GetComponent<BaseMap>();
            if (map != null)
                return map;
            t = t.parent;
        }
        return null;
    }
}
