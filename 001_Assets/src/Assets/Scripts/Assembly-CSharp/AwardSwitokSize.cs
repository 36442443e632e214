/*
 * Stretches a flag to fit its label. SetTextSize computes the target width and x position, and
 * LateUpdate applies them every frame. Until SetTextSize is called, the width is held at 0.7.
 */
using UnityEngine;

public class AwardSwitokSize : MonoBehaviour
{
	private float _originalWidth = 0.7f;

	private int _textSize;

	private bool _changeFlagSize;

	private float _newWidth;

	private float _newPosX;

	private Transform _transform;

	private void Awake()
	{
		_transform = GetComponent<Transform>();
	}

	/// <summary>
	/// Width grows 0.2 per character beyond the first and x shifts 0.023 per character, so 3
	/// characters give width 1.1 and a shift of 0.046. The shift is added to the current x, so each
	/// call moves the flag further.
	/// </summary>
	public void SetTextSize(int textSize)
	{
		_changeFlagSize = true;
		_textSize = textSize;
		float widthPerChar = 0.2f;
		float shiftPerChar = 0.023f;
		int extraChars = _textSize - 1;
		_newWidth = _originalWidth + widthPerChar * (float)extraChars;
		_newPosX = _transform.localPosition.x + shiftPerChar * (float)extraChars;
	}

	private void LateUpdate()
	{
		if (_changeFlagSize)
		{
			_transform.localScale = new Vector3(_newWidth, _transform.localScale.y, _transform.localScale.z);
			_transform.localPosition = new Vector3(_newPosX, _transform.localPosition.y, _transform.localPosition.z);
		}
		else
		{
			_transform.localScale = new Vector3(_originalWidth, _transform.localScale.y, _transform.localScale.z);
		}
	}
}
