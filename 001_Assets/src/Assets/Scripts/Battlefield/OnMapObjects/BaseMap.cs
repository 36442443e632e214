/*
 * Zooms and pans a map and routes building selections. Each frame Update turns pinches, the mouse
 * wheel and mouse drags into a target scale and position. It clamps both to the map bounds, eases
 * buildingsTransform toward them and moves the camera the opposite way. Start subscribes to every
 * building's OnSelect and gives each building this map as MapParent.
 */
using UnityEngine;

public class BaseMap : MonoBehaviour
{
	private const string WINDOWSMAINPATH = "GUI/Windows/";
	
	public BaseBuilding[] buildings;
	public Camera mapCamera;
	public Transform backgroundTransform;
	public Transform buildingsTransform;
	public float additionalHeight;
	
	protected Vector3 destPos = Vector3.zero;

	private bool canDrag = true;
	private bool scaling;
	private Vector2 scalePos1 = Vector2.zero;
	private Vector2 scalePos2 = Vector2.zero;
	private Vector3 dragPos;
	
	float ratio16x9;
	float ratio4x3;
	float currRatio;
	float scrScale;
	float viewHeight;
	float mapHeight;
	float destScale = 1;
	float _scale = 1;

	// Use this for initialization
	public virtual void Start ()
	{
		ratio16x9 = 16.0f/9.0f;
		ratio4x3 = 4.0f/3.0f;
		currRatio = (float)Screen.width/(float)Screen.height;
		scrScale = Screen.width/2048.0f;
		viewHeight = Screen.height/scrScale;
		// Sizes use a reference space 2048 units wide: scrScale maps screen pixels to it and
		// viewHeight is the screen height in those units, e.g. 1024x768 gives scrScale 0.5 and
		// viewHeight 1536.
		mapHeight = 1536f;
		
		foreach (BaseBuilding building in buildings)
		{
			building.OnSelect += OnBuildingSelect;
			building.MapParent = this;
		}
	}

	public float getScale()
	{
		return _scale;
	}

	public Vector3 getOffset()
	{
		return mapCamera.transform.position;
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		if (App.instance.windowManager.WindowsCount <= 1 && !InfoPanelsManager.instance.IsInfoPanel && !Tutorial.inProgress)
		{
			Touch[] Touches = Input.touches;
			if (Touches.Length == 2) {
				if (Touches [0].phase == TouchPhase.Began || Touches [1].phase == TouchPhase.Began) {
					scaling = true;
					canDrag = false;
					scalePos1 = Touches [0].position;
					scalePos2 = Touches [1].position;
				} else if (scaling) {
					// Zoom uses the change in finger distance since the last frame, as a fraction
					// of screen width, times 3: fingers spreading 100 px further on a 1000 px
					// screen add 0.3.
					float startDist = Vector2.Distance (scalePos1, scalePos2);
					scalePos1 = Touches [0].position;
					scalePos2 = Touches [1].position;
					float currDist = Vector2.Distance (scalePos1, scalePos2);
					float delta = currDist - startDist;
					float normalizedDelta = delta / Screen.width;

					destScale += normalizedDelta * 3f;
				}
			} else {
				scaling = false;
				if (Touches.Length == 0) {
					canDrag = true;
				}
			}
			if (Input.mouseScrollDelta.y != 0) {
				destScale += Input.mouseScrollDelta.y * 0.1f;
			}
		}

		destScale = Mathf.Min (Mathf.Max (destScale, 1), 2);

		float scale = buildingsTransform.localScale.x;
		// Scale closes a fifth of the gap each frame, e.g. 1, 1.2, 1.36 on the way to 2.
		scale += (destScale - scale) / 5f;
		buildingsTransform.localScale = Vector3.one * scale;
		this._scale = scale;
		mapCamera.orthographicSize = 7.7f / scale;

		if (App.instance.windowManager.WindowsCount <= 1 && !InfoPanelsManager.instance.IsInfoPanel)
		{
			if (canDrag && Input.GetMouseButtonDown(0))
			{
				dragPos = Input.mousePosition;
			}
			if (canDrag && Input.GetMouseButton(0))
			{
				Vector3 newDragPos = Input.mousePosition;
				Vector3 delta = newDragPos - dragPos;
				dragPos = newDragPos;
				delta = delta / Screen.width * 2048;
				destPos += delta;
			}
		}
		
		// pos is 0 on 4:3 and 1 on 16:9, so the extra top room from additionalHeight grows with
		// wider screens and with zoom.
		float pos = ((currRatio - ratio4x3)/(ratio16x9 - ratio4x3));
		
		float additional = additionalHeight * pos * scale;
		
		float minPositionX = -1024 * (scale - 1);
		float maxPositionX =  1024 * (scale - 1);
		
		// At scale 1 on a 4:3 screen (viewHeight 1536), both vertical limits and both horizontal
		// limits are 0, so the map cannot move until it is zoomed.
		float minPositionY = -(mapHeight/2*scale - viewHeight / 2);
		float maxPositionY =  (mapHeight/2 - (mapHeight - viewHeight)) * scale - viewHeight / 2 + additional;
		
		destPos = new Vector3(Mathf.Clamp(destPos.x, minPositionX, maxPositionX),
		                      Mathf.Clamp(destPos.y, minPositionY, maxPositionY),
		                      destPos.z);
		
		Vector3 pos1 = buildingsTransform.localPosition;
		pos1 += (destPos - pos1) / 5;
		
		pos1 = new Vector3(Mathf.Clamp(pos1.x, minPositionX, maxPositionX),
			Mathf.Clamp(pos1.y, minPositionY, maxPositionY),
			pos1.z);
		
		buildingsTransform.localPosition = pos1;

		mapCamera.transform.localPosition = new Vector3 (-pos1.x / scale, -pos1.y / scale, mapCamera.transform.localPosition.z);
	}

	protected virtual void OnBuildingSelect(BaseBuilding building)
	{
		// The map itself is passed as additionalData, which Castle, Catapult and Portal read back
		// as a BaseMap.
		if (building.concreteBuilding == null)
		{
			Debug.LogError("selected building doesn't have specific component");
			return;
		}

		building.concreteBuilding.SelectBuilding (this);
	}
}
