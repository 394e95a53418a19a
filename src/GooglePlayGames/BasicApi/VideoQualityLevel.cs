namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video quality level.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>Unknown.</summary>
        Unknown = -1,

        /// <summary>The lowest level.</summary>
        SD = 0,

        /// <summary>The mid range level.</summary>
        HD,

        /// <summary>The top level.</summary>
        XHD,

        /// <summary>To be used at the discretion of ISVs, please do not use.</summary>
        FullHD
    }
}
