using System;
using System.IO;
using Xunit;

// CaptureSettings.Instance and CaptureEngine.gCapturer are static: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Capturer
{
    // Every current entry ('*') is not the first of its list, so a wrong index shows.
    public const string Sample =
        "audio device: Mic\naudio line: Mic in\naudio line: *Line in\n" +
        "audio device: *Mix\naudio line: Mix 1\naudio line: *Mix 2\n" +
        "audio device: Empty\n" +
        "webcam: Cam A\nwebcam: *Cam B\n" +
        "audio codec: PCM\naudio codec: *MP3\n" +
        "video codec: V1\nvideo codec: *V2\n" +
        "wmv audio codec: W1\nwmv audio codec: *W2\n" +
        "wmv audio format: F1\nwmv audio format: *F2\n" +
        "wmv video codec: WV1\nwmv video codec: *WV2\n";

    /// <summary>
    /// Points the capturer stand-in at a devices file with these entries.
    /// </summary>
    public static void Use(string entries)
    {
        string path = Path.Combine(Path.GetTempPath(), "recorder-tests-devices.txt");
        File.WriteAllText(path, entries);
        Environment.SetEnvironmentVariable("CAPTURER_DEVICES", path);
    }
}
