/*
 * Lists nine platform codes numbered from one, so the zero default matches none of them.
 */
namespace Mivivex.XAGE.Global {
	public enum eOperatingSystem {
		eOSDOS = 1,
		eOSWindows = 2,
		eOSLinux = 3,
		eOSMacOS = 4,
		eOSXbox = 5,
		eOSWP7 = 6,
		eOSSilverlight = 7,
		eOSiOS = 8,
		eOSAndroid = 9
	}
}
