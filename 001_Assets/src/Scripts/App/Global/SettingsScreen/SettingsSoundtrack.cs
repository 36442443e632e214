/*
 * Opens the soundtrack's store page, choosing the link by runtime platform.
 */
using UnityEngine;

public class SettingsSoundtrack : MonoBehaviour
{
    private const string GoogleURL = "https://play.google.com/store/music/artist/Sample_Composer?id=ARTIST_ID";
    private const string ItunesURL = "https://itunes.apple.com/us/artist/sample-composer/id000000000";

    public void OpenSoundtrackURL()
    {
        // macOS and iPhone players get the first link, and every other platform, including the
        // editor, gets the second.
        if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(ItunesURL);
        }
        else
        {
            Application.OpenURL(GoogleURL);
        }
    }
}
