/*
 * Maps the hardware model string from SystemInfo.deviceModel to a screen resolution and a hi-res
 * flag. The static constructor fills the model table and resolves the current device once, and the
 * accessors then read that cached entry. A lookup tries the exact model first, then the part
 * before the first comma, then the iPad, iPhone or iPod family entry, and finally the "default"
 * entry. Tablet detection is separate: it uses the model prefix on iOS and the physical screen
 * diagonal otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Device {

	public enum Platform {
		ios = 1,
		android
	}

	/// <summary>
	/// Set once by the static constructor; getDeviceInfo ends in the "default" entry, so it holds a
	/// table entry after initialization.
	/// </summary>
	static private DeviceInfo _deviceInfo = null;

	static private Dictionary<string, DeviceInfo> _devices;

	static Device() {
		checkHWPlatform();
	}

	static public bool isHiRes() {
		return _deviceInfo.isHiRes;
	}

	static public Size resourcesResolution() {
		return _deviceInfo.screenSize;
	}

	static public Platform platform() {
		// Always reports android, so IsTablet takes the screen-diagonal branch.
		return Platform.android;
	}

	static private void checkHWPlatform() {
		if (_deviceInfo == null) {
			initDeviceList();
			
			string hwPlatform = getHardwarePlatform();
			_deviceInfo = getDeviceInfo(hwPlatform);
		} 
	}

	static private string getHardwarePlatform() {
		return UnityEngine.SystemInfo.deviceModel;
	}

	static private void initDeviceList() {
		_devices = new Dictionary<string, DeviceInfo>();

		// ipad 1, 2
		_devices["iPad1"] = new DeviceInfo(new Size(1024, 768), false);
		_devices["iPad2"] = new DeviceInfo(new Size(1024, 768), false);

		// HiRes ipad 3, 4
		_devices["iPad3"] = new DeviceInfo(new Size(2048, 1536), true);
		_devices["iPad4"] = new DeviceInfo(new Size(2048, 1536), true);

		// unknown ipad
		_devices["iPad"] = new DeviceInfo(new Size(2048, 1536), true);

		// iphone 2, 3
		_devices["iPhone1"] = new DeviceInfo(new Size(480, 320), false);
		_devices["iPhone2"] = new DeviceInfo(new Size(480, 320), false);

		// iphone 4
		_devices["iPhone3"] = new DeviceInfo(new Size(960, 640), false);
		_devices["iPhone4"] = new DeviceInfo(new Size(960, 640), false);

		// iphone 5
		_devices["iPhone5"] = new DeviceInfo(new Size(1136, 640), false);
		_devices["iPhone6"] = new DeviceInfo(new Size(1136, 640), false);

		// HiRes iphone 6
		_devices["iPhone7,2"] = new DeviceInfo(new Size(1334, 750), true);

		// HiRes iphone 6 plus
		_devices["iPhone7"] = new DeviceInfo(new Size(1920, 1080), true);
		
		// iphone unknown
		_devices["iPhone"] = new DeviceInfo(new Size(1920, 1080), true);
		
		// ipod 2, 3
		_devices["iPod1"] = new DeviceInfo(new Size(480, 320), false);
		_devices["iPod2"] = new DeviceInfo(new Size(480, 320), false);
		_devices["iPod3"] = new DeviceInfo(new Size(480, 320), false);
		
		// ipod 4
		_devices["iPod4"] = new DeviceInfo(new Size(960, 640), false);
		
		// ipod 5
		_devices["iPod5"] = new DeviceInfo(new Size(1136, 640), false);
		
		// ipod unknown
		_devices["iPod"] = new DeviceInfo(new Size(1136, 640), false);
		
		// unknown device
		_devices["default"] = new DeviceInfo(new Size(1024, 768), false);


	}

	static private DeviceInfo getDeviceInfo(string hardwarePlatform) {
		DeviceInfo result;

		// Example: "iPhone7,2" matches exactly; "iPad3,4" misses, is cut to "iPad3" and matches;
		// "iPhone8,1" is cut to "iPhone8", misses, and falls to the "iPhone" family entry
		// (1920x1080, hi-res).
		if (_devices.TryGetValue(hardwarePlatform, out result)) {
			return result;
		}

		int pos = hardwarePlatform.IndexOf(',');
		// A model with no comma, or one starting with a comma, skips the trimming and family
		// checks and gets "default" (1024x768, not hi-res).
		if (pos > 0) {
			hardwarePlatform = hardwarePlatform.Substring(0, pos);

			if (_devices.TryGetValue(hardwarePlatform, out result)) {
				return result;
			}

			string[] knownDevices = new string[] {"iPad", "iPhone", "iPod"};
			for (int i = 0; i < knownDevices.Length; i++) {
				if (hardwarePlatform.StartsWith(knownDevices[i]))
					return _devices[knownDevices[i]];
			}
		}

		return _devices["default"];
	}

	public static bool IsTablet() {
		if (platform() == Platform.ios) {
			return getHardwarePlatform().StartsWith("iPad");
		}

		return isLaregeDiagonal();
	}

	/// <summary>
	/// Converts pixels to inches through dpi. Example: 1280x800 at 160 dpi gives 8 by 5 inches, a
	/// diagonal of about 9.4, so more than 6 counts as large.
	/// </summary>
	private static bool isLaregeDiagonal() {
		float h = Screen.width / Screen.dpi;
		float w = Screen.height / Screen.dpi;
		float d = (float)System.Math.Sqrt(w * w + h * h);
		return (d > 6);
	}
}


/// <summary>
/// Integer width/height pair; ToString prints it as "(x, y)".
/// </summary>
public struct Size {

	public int x;
	public int y;

	public Size(int x, int y) {
		this.x = x;
		this.y = y;
	}

	override public string ToString () {
		return string.Format ("({0}, {1})", x, y);
	}
}

/// <summary>
/// The table entries are the objects handed out, so _deviceInfo refers to the same instance as its
/// table entry.
/// </summary>
public class DeviceInfo {

	public Size screenSize;
	public bool isHiRes;

	public DeviceInfo(Size screenSize, bool isHiRes) {
		this.screenSize = screenSize;
		this.isHiRes = isHiRes;
	}

	override
	public string ToString() {
		return string.Format("[DeviceInfo screenSize={0}, isHiRes={1}]", screenSize, isHiRes);
	}
}
