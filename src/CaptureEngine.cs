/// <summary>
/// Holds the capturer that CaptureSettings creates and that the settings and the dialog read.
/// </summary>
public static class CaptureEngine
{
    public static BytescoutScreenCapturingLib.CapturerClass gCapturer;
}
