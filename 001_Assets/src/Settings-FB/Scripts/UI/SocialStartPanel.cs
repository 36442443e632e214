/*
 * Start panel for the social screen. On Start it sets the title. On a first social login it shows
 * the reward amount, reward text and reward image in place of the usual image; otherwise it shows
 * only the usual image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialStartPanel : MonoBehaviour
{
    [SerializeField]
    private FacebookButton fbButton;

    [SerializeField]
    private Image ususalImage;

    [SerializeField]
    private Image kindImage;

    [SerializeField]
    private Text countText;

    [SerializeField]
    private Text firstTimeText;

    [SerializeField]
    private Text titlteText;

    void Start()
    {
        titlteText.text = Strings.instance["SocialStartPanel_title"];

        if (SocialFirstLogin.IsFirstLogin())
        {
            countText.text = SocialFirstLogin.RewardAmount().ToString();
            firstTimeText.text = Strings.instance["SocialStartPanel_reward"];
            ususalImage.gameObject.SetActive(false);
            firstTimeText.enabled = true;
            kindImage.enabled = true;
            countText.enabled = true;
        }
        else
        {
            ususalImage.gameObject.SetActive(true);
            firstTimeText.enabled = false;
            kindImage.enabled = false;
            countText.enabled = false;
        }
    }

    /// <summary>
    /// Only closes the InfoPanel component on this GameObject.
    /// </summary>
    public void loginClicked()
    {
        InfoPanel infoPanelComponent = GetComponent<InfoPanel>();
        infoPanelComponent.Close();
    }
}
