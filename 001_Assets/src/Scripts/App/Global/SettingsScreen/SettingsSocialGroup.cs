/*
 * Opens a fixed social group page with Application.OpenURL.
 */
using UnityEngine;

public class SettingsSocialGroup
{
    private static string socialUrl = "https://ok.ru/group/00000000000000";

    public static void OpenGroup()
    {
        Application.OpenURL(socialUrl);
    }
}
