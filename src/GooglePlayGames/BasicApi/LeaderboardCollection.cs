namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which leaderboard timespan to use when loading scores.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Use all scores, regardless of the player's social graph.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Use scores from social network.
        /// </summary>
        Social = 2
    }
}
