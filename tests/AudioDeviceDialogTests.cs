/*
 * Drives the audio device dialog against the sample devices file. It checks what the dialog shows
 * and what it writes to the capturer and to CaptureSettings.Instance, and how Cancel restores the
 * earlier state. The dialog reads the settings when it is constructed, so any setup a test needs
 * must happen before the dialog is made.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class AudioDeviceDialogTests
{
    /// <summary>
    /// Both the devices file and the settings are static, so they are reset before every test; the
    /// new settings take their values from the freshly written file.
    /// </summary>
    public AudioDeviceDialogTests()
    {
        Capturer.Use(Capturer.Sample);
        CaptureSettings.Instance = new CaptureSettings();
    }

    static T Find<T>(Form dialog, string name) where T : Control
    {
        // Searches nested controls too; if no control has the name, the array is empty and
        // indexing it throws IndexOutOfRangeException.
        return (T)dialog.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Shows the dialog modally, as the program does, and clicks the buttons once it is up.
    /// </summary>
    static DialogResult Run(AudioDeviceDialog dialog, params string[] buttons)
    {
        // ShowDialog does not return until the form closes, so the clicks are attached to Shown
        // and run inside the modal loop, in the given order.
        dialog.Shown += (sender, e) =>
        {
            foreach (string button in buttons)
            {
                Find<Button>(dialog, button).PerformClick();
            }
        };
        return dialog.ShowDialog();
    }

    [Fact]
    public void StartShowsTheCapturersDevicesAndLines()
    {
        // Set before the dialog is built, so an unchecked box shows that the dialog reads the
        // settings at construction.
        CaptureSettings.Instance.AudioEnabled = false;
        AudioDeviceDialog dialog = new AudioDeviceDialog();
        ComboBox devices = Find<ComboBox>(dialog, "cmbRecordSound");
        ComboBox lines = Find<ComboBox>(dialog, "cmbAudioLine");
        Assert.NotSame(new Form().Icon, dialog.Icon);
        Assert.Equal(new[] { "Mic", "Mix", "Empty" }, devices.Items.Cast<string>());
        // Mix carries the '*' and is current at index 1; its lines are Mix 1 and *Mix 2, which
        // gives line index 1.
        Assert.Equal(1, devices.SelectedIndex);
        Assert.Equal(new[] { "Mix 1", "Mix 2" }, lines.Items.Cast<string>());
        Assert.Equal(1, lines.SelectedIndex);
        Assert.False(Find<CheckBox>(dialog, "cbxRecordSpeaker").Checked);
    }

    [Fact]
    public void SwitchingDeviceSwitchesTheCapturerAndRefillsTheLines()
    {
        AudioDeviceDialog dialog = new AudioDeviceDialog();
        ComboBox devices = Find<ComboBox>(dialog, "cmbRecordSound");
        ComboBox lines = Find<ComboBox>(dialog, "cmbAudioLine");
        devices.SelectedIndex = 0;
        Assert.Equal(0, CaptureEngine.gCapturer.CurrentAudioDevice);
        Assert.Equal(new[] { "Mic in", "Line in" }, lines.Items.Cast<string>());
        Assert.Equal(1, lines.SelectedIndex);
        devices.SelectedIndex = 2;
        Assert.Empty(lines.Items);
    }

    [Fact]
    public void RefreshReadsTheDevicesAgainAndTakesTheSnapshotAgain()
    {
        AudioDeviceDialog dialog = new AudioDeviceDialog();
        // Headset is put in front only after the dialog exists, so only Refresh can see it; Mix
        // moves from index 1 to 2.
        Capturer.Use("audio device: Headset\n" + Capturer.Sample);
        Assert.Equal(DialogResult.Cancel, Run(dialog, "btnRefresh", "btnCancel"));
        string[] expected = { "Headset", "Mic", "Mix", "Empty" };
        Assert.Equal(expected, Find<ComboBox>(dialog, "cmbRecordSound").Items.Cast<string>());
        // These still hold after Cancel, so the snapshot that Cancel restores was taken again at
        // Refresh.
        Assert.Equal(expected, CaptureSettings.Instance.AudioDeviceNames);
        Assert.Equal(2, CaptureSettings.Instance.AudioDeviceIndex);
    }

    [Fact]
    public void OkStoresTheChoiceIntoTheSettings()
    {
        AudioDeviceDialog dialog = new AudioDeviceDialog();
        Find<CheckBox>(dialog, "cbxRecordSpeaker").Checked = false;
        Find<ComboBox>(dialog, "cmbRecordSound").SelectedIndex = 0;
        Find<ComboBox>(dialog, "cmbAudioLine").SelectedIndex = 0;
        Assert.Equal(DialogResult.OK, Run(dialog, "btnOK"));
        CaptureSettings settings = CaptureSettings.Instance;
        Assert.False(settings.AudioEnabled);
        Assert.Equal(0, settings.AudioDeviceIndex);
        Assert.Equal(new[] { "Mic in", "Line in" }, settings.AudioDeviceLineNames);
        Assert.Equal(0, settings.AudioDeviceLineIndex);
    }

    [Fact]
    public void OkWithoutLinesKeepsTheLineIndex()
    {
        AudioDeviceDialog dialog = new AudioDeviceDialog();
        Find<ComboBox>(dialog, "cmbRecordSound").SelectedIndex = 2;
        Assert.Equal(DialogResult.OK, Run(dialog, "btnOK"));
        Assert.Empty(CaptureSettings.Instance.AudioDeviceLineNames);
        // Empty has no lines, so the index stays at 1, left over from Mix's current line.
        Assert.Equal(1, CaptureSettings.Instance.AudioDeviceLineIndex);
    }

    [Fact]
    public void CancelPutsTheSnapshotBack()
    {
        CaptureSettings edited = CaptureSettings.Instance;
        AudioDeviceDialog dialog = new AudioDeviceDialog();
        // These edits happen after the dialog took its snapshot, so the snapshot still holds
        // AudioEnabled true and device 1.
        edited.AudioEnabled = false;
        edited.AudioDeviceIndex = 0;
        Find<ComboBox>(dialog, "cmbRecordSound").SelectedIndex = 0;
        Assert.Equal(DialogResult.Cancel, Run(dialog, "btnCancel"));
        Assert.Equal(1, CaptureEngine.gCapturer.CurrentAudioDevice);
        Assert.NotSame(edited, CaptureSettings.Instance);
        Assert.True(CaptureSettings.Instance.AudioEnabled);
        Assert.Equal(1, CaptureSettings.Instance.AudioDeviceIndex);
    }
}
