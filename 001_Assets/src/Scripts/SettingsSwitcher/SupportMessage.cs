using UnityEngine;

// A letter to support in the player's mail program, with what support needs to know about the device.
public static class SupportMessage
{
	public static void writeMessage(string text)
	{
		string body = text + "\n\n" + Application.productName + " " + Application.version + "\n" + SystemInfo.deviceModel + ", " + SystemInfo.operatingSystem;
		Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString(Application.productName) + "&body=" + System.Uri.EscapeDataString(body));
	}
}
