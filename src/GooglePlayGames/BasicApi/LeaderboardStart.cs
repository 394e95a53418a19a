namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard. Describes where the "top" is on the list.
    /// </summary>
    /// <para>
    /// Public variant of NativeLeaderboardReport.LeaderboardStart.
    /// </para>
    public enum LeaderboardStart
    {
        /// <summary>
        /// All scores will be loaded.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// A page of scores including and surrounding the current player.
        /// </summary>
        PlayerCentered = 2
    }
}
