/*
 * Opens a hidden object after ten consecutive left-button presses land in the top-left or
 * top-right quarter of the screen in the order stored in _pass, and sets a static flag. Start
 * sizes both corner rects from the screen size. Update advances a counter on each matching press.
 * GetClickRect converts the bottom-left-origin mouse position into the top-left-origin space the
 * rects use.
 */
using UnityEngine;

public class DeveloperButtonActivator : MonoBehaviour
{
	private enum RectType
	{
		None,
		Left,
		Right
	}

	public GameObject objectToActivate;

	public static bool isActivated;

	private Rect _leftRect;

	private Rect _rightRect;

	private int _inputPassCount;

	private readonly int[] _pass = new int[10]
	{
		1, 1, 1, 2, 2, 1, 1, 2, 2, 2
	};

	private void Start()
	{
		// Integer division happens before the float conversion, so a 1023-pixel-wide screen gives
		// 255, not 255.75.
		float cornerWidth = Screen.width / 4;
		float cornerHeight = Screen.height / 4;
		_leftRect = new Rect(0f, 0f, cornerWidth, cornerHeight);
		_rightRect = new Rect((float)Screen.width - cornerWidth, 0f, cornerWidth, cornerHeight);
	}

	private void Show()
	{
		objectToActivate.SetActive(value: true);
		isActivated = true;
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			RectType clickRect = GetClickRect(Input.mousePosition);
			int corner = (int)clickRect;
			// A press outside both corners, or in the wrong corner, restarts from step zero even
			// if it matches _pass[0]. The entries of _pass are compared with the RectType
			// numbering, where Left is 1 and Right is 2.
			if (clickRect != 0 && _pass[_inputPassCount] == corner)
			{
				if (_inputPassCount == _pass.Length - 1)
				{
					_inputPassCount = 0;
					Show();
				}
				else
				{
					_inputPassCount++;
				}
			}
			else
			{
				_inputPassCount = 0;
			}
		}
	}

	private Vector2 MousePosToGUIPos(Vector2 mousePos)
	{
		// For on-screen points this equals height minus y, so with a height of 1000 a click at y
		// 900 maps to 100 and falls in the top band.
		mousePos.y = Mathf.Abs(mousePos.y - (float)Screen.height);
		return mousePos;
	}

	private RectType GetClickRect(Vector2 mouseClickPos)
	{
		Vector2 vector = MousePosToGUIPos(mouseClickPos);
		if (_leftRect.Contains(vector))
		{
			return RectType.Left;
		}
		if (_rightRect.Contains(vector))
		{
			return RectType.Right;
		}
		return RectType.None;
	}
}
