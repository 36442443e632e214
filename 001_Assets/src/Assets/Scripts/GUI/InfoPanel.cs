/*
 * Shows a pop-up panel scaled to the screen's aspect ratio and placed by its anchor mode, with the
 * matching corner object turned on. It may also show a randomly placed decoration. In Start it
 * registers a ray with RaycastManager, and Update keeps that ray at the pointer each frame. The
 * raycast callback tracks where a press began and where it ended, and closes the panel when both
 * fall outside it. Close stops that ray, tells InfoPanelsManager, raises OnClose and destroys the
 * object.
 */
using UnityEngine;

public class InfoPanel : MonoBehaviour
{
	/// <summary>
	/// When set, a touch outside the panel calls this instead of Close, so the handler decides
	/// whether and how to close.
	/// </summary>
	public System.Action OnCloseAction;
	public delegate void EventHandler(InfoPanel panel);
	public event EventHandler OnClose;
	public bool IsBlockScreen	= false;
	/// <summary>
	/// Also stops the close-on-release check in Update.
	/// </summary>
	public bool IsNonCloseByTouch = false; // blocks closing the infopanel by touch if it's true. Can be cloesed by calling Close()
	/// <summary>
	/// When true, pos is scaled by the same factor as the panel before it is placed.
	/// </summary>
	[HideInInspector] public bool scalePos			= true;
	/// <summary>
	/// When true, Update closes the panel on any left mouse release, wherever it lands.
	/// </summary>
	[HideInInspector] public bool closeOnRelease		= true;

	/// <summary>
	/// Values above zero look up decoration data for ArrangePig. Zero or less keeps the default
	/// chance.
	/// </summary>
	public int id;
	
	public InfoPanelAnchor anchor;
	public GameObject topLeftCorner;
	public GameObject topRightCorner;
	public GameObject bottomRightCorner;
	public GameObject bottomLeftCorner;
	/// <summary>
	/// Corner offsets in unscaled local units. They are multiplied by the scale factor and
	/// subtracted from pos, so the chosen corner sits at pos.
	/// </summary>
	public Vector3 topLeftPos, topRightPos, bottomRightPos, bottomLeftPos;
	public GameObject rearPig;
	public GameObject frontPig;
	/// <summary>
	/// Local positions for the decoration on each side of the panel, picked at random in
	/// ArrangePig.
	/// </summary>
	public Vector3 pigTopPos, pigRightPos, pigBottomPos, pigLeftPos;
	
	/// <summary>
	/// Target point in parent-local space. Its x and y signs pick the corner in the corner anchor
	/// modes.
	/// </summary>
	[HideInInspector] public Vector3 pos;

    private bool IshitInInfo;

    private string CurrentInfoPanelRayID;
	
	// -------------------------------------------- //
	
	void Start() 
	{
		// Height over width, e.g. 1080/1920 = 0.5625 on a 16:9 landscape screen, which gives koeff
		// 0.761. A 4:3 screen gives 0.75/0.5625*0.761 ≈ 1.015.
		float scale = (float) Screen.height / Screen.width;
		float koeff = scale / 0.5625f * 0.761f;
		// Phones on other than desktop players get 15% more, e.g. 0.761 becomes about 0.875.
		if(!Device.IsTablet() && Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.OSXPlayer)
		{
            koeff *= 1.15f;
		}

		transform.localScale = Vector3.one * koeff;
		
		ArrangePig();
		
		switch(anchor)
		{
		case InfoPanelAnchor.Center:
			{
				transform.localPosition = pos*(scalePos ? koeff : 1f);
			} break;
		case InfoPanelAnchor.AnyCorner:
			{
				topLeftCorner.SetActive(false);
				topRightCorner.SetActive(false);
				bottomRightCorner.SetActive(false);
				bottomLeftCorner.SetActive(false);
				
				Vector3 corner;
				// Quadrant choice: pos (-100, 50) has x <= 0 and y >= 0, so topLeftPos is used.
				// Zero counts as left and as top.
				if(pos.x <= 0)
				{
					if(pos.y >= 0)
					{
						corner = topLeftPos;
						topLeftCorner.SetActive(true);
					}
					else
					{
						corner = bottomLeftPos;
						bottomLeftCorner.SetActive(true);
					}
				}
				else
				{
					if(pos.y >= 0)
					{
						corner = topRightPos;
						topRightCorner.SetActive(true);
					}
					else
					{
						corner = bottomRightPos;
						bottomRightCorner.SetActive(true);
					}
				}
				transform.localPosition = pos*(scalePos ? koeff : 1f) - corner*koeff;
			} break;
		// The offset still depends on the quadrant of pos, but only the bottom-right corner object
		// is shown.
		case InfoPanelAnchor.RightBottom:
			{
				topLeftCorner.SetActive(false);
				topRightCorner.SetActive(false);
				bottomLeftCorner.SetActive(false);
				
				bottomRightCorner.SetActive(true);
				
				Vector3 corner;
				if(pos.x <= 0)
				{
					if(pos.y >= 0)
					{
						corner = topLeftPos;
					}
					else
					{
						corner = bottomLeftPos;
					}
				}
				else
				{
					if(pos.y >= 0)
					{
						corner = topRightPos;
					}
					else
					{
						corner = bottomRightPos;
					}
				}
				transform.localPosition = pos*(scalePos ? koeff : 1f) - corner*koeff;;
			} break;
		// Only the bottom corners are used, picked by the sign of x alone.
		case InfoPanelAnchor.Bottom:
			{
				topLeftCorner.SetActive(false);
				topRightCorner.SetActive(false);
				bottomRightCorner.SetActive(false);
				bottomLeftCorner.SetActive(false);
				
				Vector3 corner;
				if(pos.x <= 0)
				{
					corner = bottomLeftPos;
					bottomLeftCorner.SetActive(true);
				}
				else
				{
					corner = bottomRightPos;
					bottomRightCorner.SetActive(true);
				}
				transform.localPosition = pos*(scalePos ? koeff : 1f) - corner*koeff;
			} break;
		}

        // The returned id is needed by Update and Close to move and stop this ray.
        CurrentInfoPanelRayID = RaycastManager.instance.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), null, false, OnInfoPanelRaycast);
	}

    private void OnInfoPanelRaycast(Collider2D collider, object additionalData)
    {
        // Unity's overloaded null check is false once the panel is destroyed, so a late callback
        // does nothing.
        if (this != null)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.touchCount < 1)
                    return;

                // A touch that begins on this panel marks a drag from the panel. Its release will
                // then not close it.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    _isDragFromPanel = IsTouchInsideCollider(Input.GetTouch(0).position);
                }

                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
                {
                    // Only the first Moved or Stationary frame of a touch records whether the
                    // panel was hit. _isTouchDown is reset on release.
                    if (!_isTouchDown)
                    {
                        _isTouchDown = true;
                        CheckHitInfo(collider);
                    }
                }

                if (!_isDragFromPanel)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        _isTouchDown = false;
                        CheckForClosing(collider);
                    }
                }  
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    _isDragFromPanel = IsTouchInsideCollider(Input.mousePosition);
                    CheckHitInfo(collider);
                }

                if (!_isDragFromPanel && Input.GetMouseButtonUp(0))
                {
                    CheckForClosing(collider);
                }    
            }
        }   
    }

    private void CheckHitInfo(Collider2D collider)
    {
        IshitInInfo = (GetComponent<Collider2D>() == collider);
    }

    /// <summary>
    /// Closes only when the release is off the panel, the press was not on it, and touch closing is
    /// allowed. IshitInInfo is always cleared for the next press.
    /// </summary>
    private void CheckForClosing(Collider2D collider)
    {
        if (GetComponent<Collider2D>() != collider && !IshitInInfo && !IsNonCloseByTouch)
        {
            if (OnCloseAction != null)
            {
                OnCloseAction();
            }
            else
            {
                Close();
            }
        }

        IshitInInfo = false;
    } 	

	private void ArrangePig()
	{
		if(frontPig != null && rearPig != null)
		{
			// Default chance in percent, used when id is zero or less or no data is found.
			float chance = 10f;
			if(id > 0)
			{
				PanelDecorationInfo info = Info.GetPanelDecorationById(id);
				if(info != null)
				{
					chance = info.chance1;
				}
			}
			bool show = Random.Range(0f, 100f) < chance;
			if(show)
			{
				// The integer Range excludes its max, so 0 to 3 picks top, right, bottom or left,
				// each with a matching rotation.
				int rnd = Random.Range(0, 4);
				switch(rnd)
				{
				case 0: 
				{
					rearPig.transform.localPosition = pigTopPos;
					rearPig.transform.localEulerAngles = new Vector3(0, 0, 0f);
				} break;
				case 1:
				{
					rearPig.transform.localPosition = pigRightPos;
					rearPig.transform.localEulerAngles = new Vector3(0, 0, -90);
				} break;
				case 2: 
				{
					rearPig.transform.localPosition = pigBottomPos;
					rearPig.transform.localEulerAngles = new Vector3(0, 0, 180f);
				} break;
				case 3: 
				{
					rearPig.transform.localPosition = pigLeftPos;
					rearPig.transform.localEulerAngles = new Vector3(0, 0, 90f);
				} break;
				}
				
				// The front piece copies the rear piece's pose, so the two stay aligned.
				frontPig.transform.localPosition = rearPig.transform.localPosition;
				frontPig.transform.localEulerAngles = rearPig.transform.localEulerAngles;
			}
			else
			{
				rearPig.SetActive(false);
				frontPig.SetActive(false);
			}
		}
	}

	public void Close()
    {
        RaycastManager.instance.StopRaycast(CurrentInfoPanelRayID);

        InfoPanelsManager.instance.CloseInfoPanel();

		if(OnClose != null) OnClose(this);
		Destroy(gameObject);
	}

	/// <summary>
	/// Only direct children are toggled. The panel itself stays active, so Update and the ray keep
	/// running.
	/// </summary>
	public void SetVisible(bool isVisible)
	{
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(isVisible);
		}
	}
	
	void Update() 
	{
		if(closeOnRelease && Input.GetMouseButtonUp(0) && !IsNonCloseByTouch)
        {
            Close();
		}

        RaycastManager.instance.UpdateRayPosition(CurrentInfoPanelRayID, Input.mousePosition);
	}

    private bool IsTouchInsideCollider(Vector3 currentTouch)
    {
        Vector3 worldTouchPos = Camera.main.ScreenToWorldPoint(currentTouch);
        Vector2 worldTouchPos2 = new Vector3(worldTouchPos.x, worldTouchPos.y);

        // Compares the collider under the point with this object's BoxCollider2D. Any other or no
        // collider counts as outside.
        if (GetComponent<BoxCollider2D>() == Physics2D.OverlapPoint(worldTouchPos2))
        {
            return true;
        }
        return false;
    } 

    private bool _isTouchDown;
    private bool _isDragFromPanel;
}
