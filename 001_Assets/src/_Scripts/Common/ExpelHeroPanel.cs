/*
 * Confirms removal of the assigned hero. OK plays the expel sound, removes the hero from the
 * profile and closes the panel; the close button only closes it.
 */
using UnityEngine;

public class ExpelHeroPanel : MonoBehaviour
{
	[HideInInspector]
	public HeroProfile hero;

	void OnDestroy()
	{
		hero = null;
	}

	public void OnOkButtonClick()
	{
		SoundManager.instance.playEffect(SoundID.heroExpel);
		Profile.instance.RemoveHero(hero);

		GetComponent<InfoPanel>().Close();
	}

	public void OnCloseButtonClick()
	{
		GetComponent<InfoPanel>().Close();
	}
}
