namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video capture mode.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is -1, so the zero value is the real mode File.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1
    };

    /// <summary>
    /// Video capture overlay state.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// No member uses 0, so an uninitialised value matches no state.
        /// </summary>
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    };

    /// <summary>
    /// Video quality level.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown is -1, keeping 0 for SD.
        /// </summary>
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    };
}
