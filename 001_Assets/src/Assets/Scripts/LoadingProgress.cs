/*
 * Shows loading progress on a slider and resets it to zero at Start; values are rounded to tenths,
 * so 0.46 shows as 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingProgress : MonoBehaviour
{
    public Slider _progressBar;

	void Start()
	{
        SetProgress(0f);
    }

    public void SetProgress(float progress)
    {
        _progressBar.value = Mathf.Round(progress * 10f) / 10f;
    }
}
