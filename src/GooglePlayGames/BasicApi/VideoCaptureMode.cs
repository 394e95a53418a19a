namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Mode of video capture.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>The mode is Unknown.</summary>
        Unknown = -1,

        /// <summary>Capture to File.</summary>
        File,

        /// <summary>Capture as a Stream.</summary>
        Stream
    }
}
