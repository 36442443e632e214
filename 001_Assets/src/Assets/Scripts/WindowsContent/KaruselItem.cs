/*
 * One arena entry in the carousel. Awake looks up its rating info by index and unlocks the entry
 * when the profile rating reaches that entry value. A tap counts only if the pointer stays within
 * a twentieth of screen width of where it went down. Taps on locked items show a hint instead of
 * raising OnSelect.
 */
using UnityEngine;

public class KaruselItem : MonoBehaviour
{
	public int index;
	public Animator itemAnimator;
	public Material material;
	[HideInInspector]
	public Karusel karusel;
	[HideInInspector]
	public RatingInfo raiting;
	[HideInInspector]
	public new bool enabled;

	bool isDown;
	Vector3 downPos;

	public delegate void EventHandler(KaruselItem item);
	public event EventHandler OnSelect;

	void Awake()
	{
		raiting = Info.ratings [index];
		enabled = Profile.instance.rating >= raiting.ratingIn;

		material.SetFloat ("_EffectAmount", enabled ? 0 : 1);

		if(itemAnimator != null)	itemAnimator.enabled = false;
	}

	public int getSceneId()
	{
		return raiting.arenaId;
	}

	void OnTransformParentChanged()
	{
		if(itemAnimator != null)	itemAnimator.enabled = false;
	}

	public void PlayAnimation()
	{
		if (itemAnimator != null) {
			itemAnimator.enabled = true;
			itemAnimator.Play ("Stop");
		}
	}

	void Update()
	{
		if (Input.GetMouseButton (0)) {
			Vector3 pos = Input.mousePosition;
			if (Vector3.Distance (pos, downPos) > Screen.width / 20f) {
				isDown = false;
			}
		}
	}

	void OnMouseDown()
	{
		downPos = Input.mousePosition;
		isDown = true;
	}

	void OnMouseUp()
	{
		if (isDown && App.instance.windowManager.WindowsCount <= 1) {
			if (!enabled) {
				Hint.instance.Show("ClosedArenaHint");
			} else if (!InfoPanelsManager.instance.IsInfoPanel) {
				bool showInaccessible = false;
				// An unlocked item is selectable only if it is the last one or the next item is
				// locked; otherwise a hint is shown.
				if (index < karusel.items.Length - 1) {
					KaruselItem nextItem = karusel.items [index + 1].GetComponent<KaruselItem> ();
					if (nextItem.enabled) {
						showInaccessible = true;
					}
				}
				if (showInaccessible) {
					Hint.instance.Show ("CompletedArenaHint");
				}else if (!InfoPanelsManager.instance.IsInfoPanel) {
					Select ();
				}
			}
		}
		isDown = false;
	}

	public void Select()
	{
		if (OnSelect != null) {
			OnSelect (this);
		}
	}
}
