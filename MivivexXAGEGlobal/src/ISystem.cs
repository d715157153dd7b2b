/*
 * Reports the host's display, keyboard-lock, volume and platform state. Only Gamma, Volume and
 * VSync are settable; everything else is read-only, and SupportsGammaControl sits alongside Gamma.
 */
namespace Mivivex.XAGE.Global
{
    public interface ISystem
    {
        bool CapsLock { get; }
        int ColorDepth { get; }
        int Gamma { get; set; }
        bool HardwareAcceleration { get; }
        bool NumLock { get; }
        eOperatingSystem OperatingSystem { get; }
        int ScreenHeight { get; }
        int ScreenWidth { get; }
        bool ScrollLock { get; }
        bool SupportsGammaControl { get; }
        string Version { get; }
        int ViewportHeight { get; }
        int ViewportWidth { get; }
        int Volume { get; set; }
        bool VSync { get; set; }
        bool Windowed { get; }
    }
}
