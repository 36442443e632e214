/*
 * Shows the icon and button only while SocialManager reports a logged-in user. The handler is
 * attached on enable and removed on disable, so the pair refreshes on login and logout while the
 * object is active. Start sets the initial state.
 */
using UnityEngine;

public class SettingsSocial : MonoBehaviour
{
    public GameObject icon;
    public GameObject button;

    private void OnEnable()
    {
        SocialManager.instance.OnLogin += UpdateSocButton;
        SocialManager.instance.OnLogout += UpdateSocButton;
    }

    private void OnDisable()
    {
        SocialManager.instance.OnLogin -= UpdateSocButton;
        SocialManager.instance.OnLogout -= UpdateSocButton;
    }

    void Start()
    {
        UpdateSocButton();
    }

    void UpdateSocButton()
    {
        icon.SetActive(SocialManager.instance.IsLoggedIn);
        button.SetActive(SocialManager.instance.IsLoggedIn);
    }
}
