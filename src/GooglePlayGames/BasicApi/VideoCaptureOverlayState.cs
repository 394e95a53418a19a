namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// State of the video capture overlay.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>The state is unknown.</summary>
        Unknown = -1,

        /// <summary>Overlay is shown.</summary>
        Shown = 1,

        /// <summary>Overlay has been started.</summary>
        Started = 2,

        /// <summary>Overlay has been stopped.</summary>
        Stopped = 3,

        /// <summary>Overlay has been dismissed.</summary>
        Dismissed = 4
    }
}
