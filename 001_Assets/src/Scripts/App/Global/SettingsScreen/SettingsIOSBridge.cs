/*
 * Calls a native function linked into the app through "__Internal" to hide or show the iOS status
 * bar.
 */
using System.Runtime.InteropServices;

public class SettingsIOSBridge
{
    [DllImport("__Internal", EntryPoint = "_HideStatusBar")]
    private static extern void _HideStatusBar(bool hide);

    public static void HideStatusBar(bool hide)
    {
        _HideStatusBar(hide);
    }
}
