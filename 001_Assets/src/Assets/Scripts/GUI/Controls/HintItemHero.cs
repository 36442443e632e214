/*
 * Fills the message with the localized item hero level hint, formatted with needLvl.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintItemHero : MonoBehaviour
{
	public Text message;
	public int needLvl;

    void Start()
    {
		message.text = string.Format (Strings.instance ["ItemHeroLevelHint_Message"], needLvl.ToString ());
    }
}
