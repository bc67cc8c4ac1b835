public static class LocalizationStrings
{
    /// <summary>
    /// Stands in the camera list when no camera is found.
    /// </summary>
    public const string NoWebCam = "无摄像头";
}
