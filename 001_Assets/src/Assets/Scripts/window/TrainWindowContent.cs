/*
 * Content of the tavern training window. It loops the tavern ambience sound from Start until it is
 * destroyed, and shows the training tab only when tab 0 is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TrainWindowContent : ScrollWindowContent
{
	public Text title;
	public GameObject trainTab;

	private void Start()
	{
		base.Start();
		SoundManager.instance.playEffectLoop(SoundID.tavernDin);
	}

	private void OnDestroy()
	{
		SoundManager.instance.stopEffectLoop(SoundID.tavernDin);
	}

	protected override void initContentForTab(int tabIndex)
	{
		trainTab.SetActive(tabIndex == 0);
	}
}
