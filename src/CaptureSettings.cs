/*
 * Holds the capture options and the device, codec and format name lists the program reads, filled
 * from the capturer stored in CaptureEngine.gCapturer. The constructor creates a new capturer,
 * replacing the shared one, and then fills audio devices, web cams and codecs in that order; the
 * static Instance is built this way when the type is first used. The Refresh methods rebuild their
 * lists from the capturer, store its current selections as indexes into those lists, and reset
 * several options to fixed defaults. Clone gives a snapshot that owns its own lists but uses the
 * same capturer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Sydeto;

public sealed partial class CaptureSettings
{
    /// <summary>
    /// Index into AudioDeviceNames, taken from the capturer's current device on refresh;
    /// AudioDeviceName holds the entry at that index.
    /// </summary>
    public int AudioDeviceIndex;
    public string AudioDeviceName;
    public int AudioDeviceLineIndex;
    public int AudioCodecIndex;
    public bool AudioEnabled;
    public int WebCamIndex;
    public bool WebCamEnabled;
    public int QualityLevel;
    public int BitrateLevel;
    public int ThumbWidth;
    public int ThumbHeight;
    public int VideoCodecIndex;
    public int WmvAudioCodecIndex;
    public string WmvAudioCodecName;
    public int WmvAudioFormatIndex;
    public int WmvVideoCodecIndex;
    /// <summary>
    /// Holds a boxed value from FrameRates; RefreshCodecs sets it to 14.985f, which is also an
    /// entry in that list.
    /// </summary>
    public object SelectedFrameRate;
    public bool FrameRateSelectable;
    public bool ResolutionSelectable;
    public int RegionWidth;
    public int RegionHeight;
    public bool FrameRateVariable;
    /// <summary>
    /// Each entry has the form width 'x' height; GetResolutionWidth and GetResolutionHeight read
    /// the entry at ResolutionIndex.
    /// </summary>
    public string[] ResolutionOptions;
    public int ResolutionIndex;
    public bool CaptureCursor;
    public bool AnimateButtons;
    public bool AnimateClicks;
    public uint CursorLeftClickColor;
    public uint CursorRightClickColor;
    public int MouseAnimationDuration;
    public bool ShowHotSpot;
    public uint HotSpotColor;
    public string[] OutputFormats;
    public CaptureLayout CaptureMode;
    public ContainerFormat Container;
    public List<string> AudioDeviceNames = new List<string>();
    public List<string> AudioDeviceLineNames = new List<string>();
    public List<string> AudioCodecNames = new List<string>();
    public List<string> VideoCodecNames = new List<string>();
    public List<string> WmvAudioCodecNames = new List<string>();
    public List<string> WmvVideoCodecNames = new List<string>();
    public List<string> WmvAudioFormatNames = new List<string>();
    public List<string> WebCamNames = new List<string>();
    public List<object> FrameRates = new List<object>();
    /// <summary>
    /// Its constructor assigns CaptureEngine.gCapturer, so the first use of this type also sets up
    /// the shared capturer; assigning a clone here later does not construct anything.
    /// </summary>
    public static CaptureSettings Instance = new CaptureSettings();

    public CaptureSettings()
    {
        // Each construction creates a new capturer and queries everything again, which Clone does
        // not do.
        InitializeCapturer();
    }

    public int GetResolutionWidth()
    {
        // For "640x480" (the default index 2), splitting on 'x' gives "640" here and "480" in
        // GetResolutionHeight; int.Parse throws if a part is not a number.
        string src = ResolutionOptions[ResolutionIndex];
        string str = src.Split(new char[] { 'x' })[0];
        return int.Parse(str);        
    }
    public int GetResolutionHeight()
    {
        string src = ResolutionOptions[ResolutionIndex];
        string str = src.Split(new char[] { 'x' })[1];
        return int.Parse(str);
    }
    public bool IsWebCamAvailable()
    {
        // RefreshWebCams adds the placeholder entry only when it found no cameras, so its presence
        // means none are available.
        if (WebCamNames.Contains(LocalizationStrings.NoWebCam))
        {
            return false;
        }
        else
        {
            return true;
        }         
    }
    public void RefreshAudioDevices()
    {
        // Every refresh switches audio on, whatever the setting was before.
        AudioEnabled = true;

        //Obtain the number of audio sources
        AudioDeviceNames.Clear();
        for(int i = 0; i< CaptureEngine.gCapturer.AudioDeviceCount; i++)
        {
            AudioDeviceNames.Add(CaptureEngine.gCapturer.GetAudioDeviceName(i));//Retrieve the name of the audio source
        }
        
        AudioDeviceIndex = CaptureEngine.gCapturer.CurrentAudioDevice;
        // The name is read from the list just built, at the capturer's current device index, so
        // the list and the index come from the same query.
        AudioDeviceName = AudioDeviceNames[AudioDeviceIndex];

        //Obtain the number of audio source lines
        AudioDeviceLineNames.Clear();
        // At this point the line count and line names belong to the capturer's current device.
        for (int j = 0; j < CaptureEngine.gCapturer.CurrentAudioDeviceLineCount; j++)
        {
            AudioDeviceLineNames.Add(CaptureEngine.gCapturer.GetCurrentAudioDeviceLineName(j));//Retrieve the name of the audio source line
        }
        // With no lines, the previous AudioDeviceLineIndex is kept.
        if (AudioDeviceLineNames.Count > 0)
        {
            AudioDeviceLineIndex = CaptureEngine.gCapturer.CurrentAudioDeviceLine;
        }
    }
    public void RefreshWebCams()
    {
        WebCamNames.Clear();
        for (int i = 0; i < CaptureEngine.gCapturer.WebCamCount; i++)
        {
            WebCamNames.Add(CaptureEngine.gCapturer.GetWebCamName(i)); //Retrieve the name of the web camera
        }
        if (WebCamNames.Count != 0)
        {
            WebCamIndex = CaptureEngine.gCapturer.CurrentWebCam;
            WebCamEnabled = true;
        }
        else
        {
            // A single placeholder name keeps the list non-empty so that index 0 is valid, and
            // WebCamEnabled set to false marks that it is not a real camera.
            WebCamNames.Add(LocalizationStrings.NoWebCam);
            WebCamIndex = 0; //absent camera
            WebCamEnabled = false;
        }
        // Every web cam refresh resets quality, bitrate and thumbnail size to these fixed numbers;
        // they are not read from the capturer.
        QualityLevel = 10;
        BitrateLevel = 10;
        ThumbWidth = 120;
        ThumbHeight = 160;        
    }
    public void RefreshCodecs()
    {
        // Each codec refresh resets Container, and CaptureMode further down, to the default value
        // of its type.
        Container = default(ContainerFormat);
        
        //获得音频编解码器的数量
        //音频编解码器
        AudioCodecNames.Clear();
        for (int i = 0; i < CaptureEngine.gCapturer.AudioCodecsCount; i++)
        {
            AudioCodecNames.Add(CaptureEngine.gCapturer.GetAudioCodecName(i));//检索音频编解码器的名称
        }
        AudioCodecIndex = CaptureEngine.gCapturer.CurrentAudioCodec;
        // Initialize Video Codec List

        //视频编解码器
        VideoCodecNames.Clear();
        for (int i = 0; i < CaptureEngine.gCapturer.VideoCodecsCount; i++)
        {
            VideoCodecNames.Add(CaptureEngine.gCapturer.GetVideoCodecName(i));//检索视频编解码器的名称
        }
        VideoCodecIndex = CaptureEngine.gCapturer.CurrentVideoCodec;

        //Obtain the number of WMV audio codecs
        WmvAudioCodecNames.Clear();
        for (int i = 0; i < CaptureEngine.gCapturer.WMVAudioCodecsCount; i++)
        {
            WmvAudioCodecNames.Add(CaptureEngine.gCapturer.GetWMVAudioCodecName(i));//检索音频编解码器的名称
        }
        WmvAudioCodecIndex = CaptureEngine.gCapturer.CurrentWMVAudioCodec;
        // Indexes the new list with the capturer's current WMV audio codec, so the stored name
        // matches the stored index.
        WmvAudioCodecName = WmvAudioCodecNames[WmvAudioCodecIndex];

        //Obtain the number of WMV audio formats
        WmvAudioFormatNames.Clear();
        for (int i = 0; i < CaptureEngine.gCapturer.WMVAudioFormatCount; i++)
        {
            WmvAudioFormatNames.Add(CaptureEngine.gCapturer.GetWMVAudioFormatDescription(i));//检索WMV音频格式的描述
        }
        WmvAudioFormatIndex = CaptureEngine.gCapturer.CurrentWMVAudioFormat;

        //Obtain the number of WMV video codecs
        WmvVideoCodecNames.Clear();
        for (int i = 0; i < CaptureEngine.gCapturer.WMVVideoCodecsCount; i++)
        {
            WmvVideoCodecNames.Add(CaptureEngine.gCapturer.GetWMVVideoCodecName(i));//检索WMV视频编码器的名称
        }
        WmvVideoCodecIndex = CaptureEngine.gCapturer.CurrentWMVVideoCodec;

        FrameRates.Clear();
        // The entries are boxed; all are float except the last literal, 60, which boxes as int.
        FrameRates.AddRange(new object[] { 5f, 7.5f, 10f, 12f, 14.985f, 15f, 19.98f, 20f, 23.976f, 24f, 25f, 29.97f, 30f, 50f, 59.94f, 60});
        SelectedFrameRate = 14.985f;
        FrameRateVariable = false;
        FrameRateSelectable = true;

        ResolutionOptions = new string[6]{
                  "240x160",
                  @"320x240",
                  @"640x480" ,
                  @"1280x720",    
                  @"1600x900",    
                  @"1366x768"
               };
        // Index 2 selects "640x480" in the array above.
        ResolutionIndex = 2;
        ResolutionSelectable = true;

        OutputFormats = new string[3]{
                  ResourceKeys.GetString(596559325),
                  ResourceKeys.GetString(596559494),
                  ResourceKeys.GetString(596559504)
               };
        CaptureMode = default(CaptureLayout);

        // The cursor and click-animation options take whatever values the capturer reports at
        // refresh time.
        CaptureCursor = CaptureEngine.gCapturer.CaptureMouseCursor;
        AnimateButtons = CaptureEngine.gCapturer.AnimateMouseButtons;
        AnimateClicks = CaptureEngine.gCapturer.AnimateMouseClicks;
        CursorLeftClickColor = CaptureEngine.gCapturer.MouseCursorLeftClickAnimationColor;
        CursorRightClickColor = CaptureEngine.gCapturer.MouseCursorRightClickAnimationColor;
        MouseAnimationDuration = CaptureEngine.gCapturer.MouseAnimationDuration;
        ShowHotSpot = CaptureEngine.gCapturer.ShowMouseHotSpot;
        HotSpotColor = CaptureEngine.gCapturer.MouseHotSpotColor;

        RegionWidth = 320;
        RegionHeight = 240;
    }

    public void InitializeCapturer()
    {
        CaptureEngine.gCapturer = new BytescoutScreenCapturingLib.CapturerClass();     
        // Registration values are assigned before the refresh calls below query the capturer.
        CaptureEngine.gCapturer.RegistrationName = "YOUR_REGISTRATION_NAME";
        CaptureEngine.gCapturer.RegistrationKey = "YOUR_REGISTRATION_KEY";

        // The order is audio, web cams, then codecs; each step reads the new capturer's current
        // selections.
        RefreshAudioDevices();

        RefreshWebCams();

        RefreshCodecs();
    }
    public CaptureSettings Clone()
    {
        // Copied without the constructor, so cloning keeps the shared capturer and its state.
        CaptureSettings copy = (CaptureSettings)MemberwiseClone();
        copy.AudioDeviceIndex = AudioDeviceIndex;
        copy.AudioDeviceName = AudioDeviceName;
        copy.AudioDeviceLineIndex = AudioDeviceLineIndex;
        copy.AudioCodecIndex = AudioCodecIndex;
        copy.AudioEnabled = AudioEnabled;
        copy.WebCamIndex = WebCamIndex;
        copy.WebCamEnabled = WebCamEnabled;
        copy.QualityLevel = QualityLevel;
        copy.BitrateLevel = BitrateLevel;
        copy.ThumbWidth = ThumbWidth;
        copy.ThumbHeight = ThumbHeight;
        copy.VideoCodecIndex = VideoCodecIndex;
        copy.WmvAudioCodecIndex = WmvAudioCodecIndex;
        copy.WmvAudioCodecName = WmvAudioCodecName;
        copy.WmvAudioFormatIndex = WmvAudioFormatIndex;
        copy.WmvVideoCodecIndex = WmvVideoCodecIndex;
        copy.SelectedFrameRate = SelectedFrameRate;
        copy.FrameRateSelectable = FrameRateSelectable;
        copy.ResolutionSelectable = ResolutionSelectable;
        copy.RegionWidth = RegionWidth;
        copy.RegionHeight = RegionHeight;
        copy.FrameRateVariable = FrameRateVariable;
        // Arrays are assigned by reference, so the copy and the original share the same
        // ResolutionOptions array, and likewise the OutputFormats array.
        copy.ResolutionOptions = ResolutionOptions;
        copy.ResolutionIndex = ResolutionIndex;
        copy.CaptureCursor = CaptureCursor;
        copy.AnimateButtons = AnimateButtons;
        copy.AnimateClicks = AnimateClicks;
        copy.CursorLeftClickColor = CursorLeftClickColor;
        copy.CursorRightClickColor = CursorRightClickColor;
        copy.MouseAnimationDuration = MouseAnimationDuration;
        copy.ShowHotSpot = ShowHotSpot;
        copy.HotSpotColor = HotSpotColor;
        copy.OutputFormats = OutputFormats;
        copy.CaptureMode = CaptureMode;
        copy.Container = Container;
        // Each list is copied into a new List, so when a Refresh method clears and refills the
        // original's lists, the copy's names stay intact; the strings themselves are shared.
        copy.AudioDeviceNames = new List<string>(AudioDeviceNames);
        copy.AudioDeviceLineNames = new List<string>(AudioDeviceLineNames);
        copy.AudioCodecNames = new List<string>(AudioCodecNames);
        copy.VideoCodecNames = new List<string>(VideoCodecNames);
        copy.WmvAudioCodecNames = new List<string>(WmvAudioCodecNames);
        copy.WmvVideoCodecNames = new List<string>(WmvVideoCodecNames);
        copy.WmvAudioFormatNames = new List<string>(WmvAudioFormatNames);
        copy.WebCamNames = new List<string>(WebCamNames);
        copy.FrameRates = new List<object>(FrameRates);
        return copy;
    }

}
