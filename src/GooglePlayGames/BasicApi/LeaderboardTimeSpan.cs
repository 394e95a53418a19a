namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which leaderboard timespan to use when loading scores.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Use scores set in the last day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Use scores set in the last week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Use all scores.
        /// </summary>
        AllTime = 3
    }
}
