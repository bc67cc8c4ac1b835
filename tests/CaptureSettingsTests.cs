/*
 * Checks how CaptureSettings fills itself from the capturer's devices file. It covers the lists
 * and current indexes, the failure when a required list is empty, line refresh for a device with
 * no lines, resolution parsing, the webcam placeholder, and what Clone copies or shares. Each test
 * first rewrites the sample file and replaces the shared instance.
 */
using System;
using Xunit;

public class CaptureSettingsTests
{
    public CaptureSettingsTests()
    {
        Capturer.Use(Capturer.Sample);
        CaptureSettings.Instance = new CaptureSettings();
    }

    [Fact]
    public void NewSettingsAreFilledFromTheCapturer()
    {
        CaptureSettings settings = new CaptureSettings();
        // Fetched after construction, so it is the capturer these settings were filled from.
        BytescoutScreenCapturingLib.CapturerClass capturer = CaptureEngine.gCapturer;
        Assert.Equal(new[] { "Mic", "Mix", "Empty" }, settings.AudioDeviceNames);
        // Mic has no '*' and Mix does, so index 1 means the marked entry was chosen rather than
        // the first.
        Assert.Equal(1, settings.AudioDeviceIndex);
        Assert.Equal("Mix", settings.AudioDeviceName);
        Assert.Equal(new[] { "Mix 1", "Mix 2" }, settings.AudioDeviceLineNames);
        Assert.Equal(1, settings.AudioDeviceLineIndex);
        Assert.Equal(new[] { "Cam A", "Cam B" }, settings.WebCamNames);
        Assert.Equal(1, settings.WebCamIndex);
        Assert.Equal(new[] { "PCM", "MP3" }, settings.AudioCodecNames);
        Assert.Equal(1, settings.AudioCodecIndex);
        Assert.Equal(new[] { "V1", "V2" }, settings.VideoCodecNames);
        Assert.Equal(1, settings.VideoCodecIndex);
        Assert.Equal(new[] { "W1", "W2" }, settings.WmvAudioCodecNames);
        Assert.Equal("W2", settings.WmvAudioCodecName);
        Assert.Equal(new[] { "F1", "F2" }, settings.WmvAudioFormatNames);
        Assert.Equal(1, settings.WmvAudioFormatIndex);
        Assert.Equal(new[] { "WV1", "WV2" }, settings.WmvVideoCodecNames);
        Assert.Equal(1, settings.WmvVideoCodecIndex);
        Assert.Contains(settings.SelectedFrameRate, settings.FrameRates);
        Assert.Equal(6, settings.ResolutionOptions.Length);
        Assert.Equal(3, settings.OutputFormats.Length);
        Assert.Equal(capturer.CaptureMouseCursor, settings.CaptureCursor);
        Assert.Equal(capturer.MouseCursorLeftClickAnimationColor, settings.CursorLeftClickColor);
        Assert.Equal(capturer.MouseCursorRightClickAnimationColor, settings.CursorRightClickColor);
        Assert.Equal(capturer.MouseAnimationDuration, settings.MouseAnimationDuration);
        Assert.Equal(capturer.MouseHotSpotColor, settings.HotSpotColor);
    }

    [Theory]
    [InlineData("audio device:")]
    [InlineData("wmv audio codec:")]
    public void NoAudioDeviceOrNoWmvAudioCodecThrows(string kind)
    {
        Capturer.Use(Capturer.Sample.Replace(kind, "# " + kind));
        Assert.Throws<ArgumentOutOfRangeException>(() => new CaptureSettings());
    }

    [Fact]
    public void DeviceWithoutLinesKeepsTheLineIndex()
    {
        CaptureSettings settings = new CaptureSettings();
        // Chooses the device by name on the capturer; the settings change only once
        // RefreshAudioDevices reads it back.
        CaptureEngine.gCapturer.CurrentAudioDeviceName = "Empty";
        settings.RefreshAudioDevices();
        Assert.Equal(2, settings.AudioDeviceIndex);
        Assert.Empty(settings.AudioDeviceLineNames);
        // Empty has no lines, so the line index keeps the 1 it took from Mix's *Mix 2.
        Assert.Equal(1, settings.AudioDeviceLineIndex);
    }

    [Fact]
    public void ResolutionIsParsedFromTheSelectedOption()
    {
        CaptureSettings settings = new CaptureSettings();
        Assert.Equal(640, settings.GetResolutionWidth());
        Assert.Equal(480, settings.GetResolutionHeight());
        settings.ResolutionOptions = new[] { "640*480" };
        settings.ResolutionIndex = 0;
        // A '*' between the numbers is not split, and parsing the width fails with
        // FormatException.
        Assert.Throws<FormatException>(() => settings.GetResolutionWidth());
    }

    [Fact]
    public void WebCamsListTheCamerasOrThePlaceholder()
    {
        CaptureSettings settings = new CaptureSettings();
        Assert.True(settings.IsWebCamAvailable());
        // The file is rewritten after construction, so only RefreshWebCams sees that there are no
        // cameras.
        Capturer.Use(Capturer.Sample.Replace("webcam:", "# webcam:"));
        settings.RefreshWebCams();
        // With no camera the list still holds one entry, the placeholder, so its count alone
        // cannot tell whether a camera is available.
        Assert.Equal(new[] { LocalizationStrings.NoWebCam }, settings.WebCamNames);
        Assert.False(settings.IsWebCamAvailable());
    }

    [Fact]
    public void CloneHasNewListsAndSharedArrays()
    {
        CaptureSettings settings = new CaptureSettings();
        settings.AudioDeviceIndex = 0;
        settings.WebCamNames.Add("Cam C");
        BytescoutScreenCapturingLib.CapturerClass capturer = CaptureEngine.gCapturer;
        CaptureSettings copy = settings.Clone();
        // Cloning leaves the static capturer in place.
        Assert.Same(capturer, CaptureEngine.gCapturer);
        Assert.Equal(0, copy.AudioDeviceIndex);
        Assert.Equal(settings.WebCamNames, copy.WebCamNames);
        Assert.NotSame(settings.WebCamNames, copy.WebCamNames);
        Assert.NotSame(settings.AudioDeviceNames, copy.AudioDeviceNames);
        // The arrays are shared, so writing an element through the copy also changes the original.
        Assert.Same(settings.ResolutionOptions, copy.ResolutionOptions);
        Assert.Same(settings.OutputFormats, copy.OutputFormats);
    }
}
