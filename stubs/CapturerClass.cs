// Stand-in for the screen-capturing library's capturer, a Windows COM library that can't run
// here. It captures nothing: it lists the devices and codecs of a plain text file, the one that
// the environment variable CAPTURER_DEVICES names, else devices.txt beside the program. One entry
// a line, "kind: name"; an "audio line" belongs to the "audio device" above it; a '*' before a
// name marks the current entry of its list, else the first is current; '#' starts a comment line.
// The file is read again on every call, so a changed file is seen at once.
using System;
using System.Collections.Generic;
using System.IO;

namespace BytescoutScreenCapturingLib
{
    public class CapturerClass
    {
        private string chosenAudioDevice;

        public string RegistrationName;
        public string RegistrationKey;

        public bool CaptureMouseCursor = true;
        public bool AnimateMouseButtons = false;
        public bool AnimateMouseClicks = false;
        public uint MouseCursorLeftClickAnimationColor = 0x0000FF;
        public uint MouseCursorRightClickAnimationColor = 0x00FF00;
        public int MouseAnimationDuration = 500;
        public bool ShowMouseHotSpot = false;
        public uint MouseHotSpotColor = 0x00FFFF;

        /// <summary>
        /// The entries of one kind, each with its '*' if it has one; audio lines only under the
        /// named device.
        /// </summary>
        private static List<string> Read(string kind, string device = null)
        {
            string path = Environment.GetEnvironmentVariable("CAPTURER_DEVICES")
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt");
            List<string> names = new List<string>();
            string owner = null;
            foreach (string text in File.ReadAllLines(path))
            {
                int colon = text.IndexOf(':');
                if (text.TrimStart().StartsWith("#") || colon < 0)
                {
                    continue;
                }
                string entryKind = text.Substring(0, colon).Trim();
                string name = text.Substring(colon + 1).Trim();
                if (entryKind == "audio device")
                {
                    owner = Plain(name);
                }
                if (entryKind == kind && (device == null || device == owner))
                {
                    names.Add(name);
                }
            }
            return names;
        }

        private static string Plain(string name)
        {
            return name.TrimStart('*').Trim();
        }

        private static int Current(List<string> names)
        {
            return Math.Max(0, names.FindIndex(n => n.StartsWith("*")));
        }

        private List<string> Lines()
        {
            return Read("audio line", GetAudioDeviceName(CurrentAudioDevice));
        }

        public int AudioDeviceCount { get { return Read("audio device").Count; } }
        public string GetAudioDeviceName(int i) { return Plain(Read("audio device")[i]); }
        public int CurrentAudioDevice
        {
            get
            {
                List<string> devices = Read("audio device");
                int chosen = devices.FindIndex(n => Plain(n) == chosenAudioDevice);
                return chosen < 0 ? Current(devices) : chosen;
            }
        }
        public string CurrentAudioDeviceName { set { chosenAudioDevice = value; } }
        public int CurrentAudioDeviceLineCount { get { return Lines().Count; } }
        public string GetCurrentAudioDeviceLineName(int i) { return Plain(Lines()[i]); }
        public int CurrentAudioDeviceLine { get { return Current(Lines()); } }

        public int WebCamCount { get { return Read("webcam").Count; } }
        public string GetWebCamName(int i) { return Plain(Read("webcam")[i]); }
        public int CurrentWebCam { get { return Current(Read("webcam")); } }

        public int AudioCodecsCount { get { return Read("audio codec").Count; } }
        public string GetAudioCodecName(int i) { return Plain(Read("audio codec")[i]); }
        public int CurrentAudioCodec { get { return Current(Read("audio codec")); } }

        public int VideoCodecsCount { get { return Read("video codec").Count; } }
        public string GetVideoCodecName(int i) { return Plain(Read("video codec")[i]); }
        public int CurrentVideoCodec { get { return Current(Read("video codec")); } }

        public int WMVAudioCodecsCount { get { return Read("wmv audio codec").Count; } }
        public string GetWMVAudioCodecName(int i) { return Plain(Read("wmv audio codec")[i]); }
        public int CurrentWMVAudioCodec { get { return Current(Read("wmv audio codec")); } }

        public int WMVAudioFormatCount { get { return Read("wmv audio format").Count; } }
        public string GetWMVAudioFormatDescription(int i) { return Plain(Read("wmv audio format")[i]); }
        public int CurrentWMVAudioFormat { get { return Current(Read("wmv audio format")); } }

        public int WMVVideoCodecsCount { get { return Read("wmv video codec").Count; } }
        public string GetWMVVideoCodecName(int i) { return Plain(Read("wmv video codec")[i]); }
        public int CurrentWMVVideoCodec { get { return Current(Read("wmv video codec")); } }
    }
}
