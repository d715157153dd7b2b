/*
 * Declares two enums, each numbered from zero, so an unset value picks eSpeechLucasarts or
 * eSpeechTextOnly.
 */
namespace Mivivex.XAGE.Global {
	public enum eSpeechStyle {
		eSpeechLucasarts = 0,
		eSpeechSierra = 1,
		eSpeechSierraWithBackground = 2,
		eSpeechFullScreen = 3
	}

	public enum eVoiceMode {
		eSpeechTextOnly = 0,
		eSpeechVoiceAndText = 1,
		eSpeechVoiceOnly = 2
	}
}
