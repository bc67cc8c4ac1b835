/*
 * Shows the audio device dialog modally, then prints its result and the audio settings to the
 * console. The instance is fetched only after the dialog closes, because cancelling puts another
 * instance in place.
 */
using System;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        DialogResult result = new AudioDeviceDialog().ShowDialog();
        CaptureSettings settings = CaptureSettings.Instance;
        Console.WriteLine("{0}: audio enabled {1}, device {2} ({3}), line {4}, lines [{5}]",
            result, settings.AudioEnabled, settings.AudioDeviceIndex, settings.AudioDeviceName,
            settings.AudioDeviceLineIndex, string.Join(", ", settings.AudioDeviceLineNames));
    }
}
