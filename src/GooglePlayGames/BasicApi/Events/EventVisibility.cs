namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Whether to reveal events to players.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event should be hidden from the player in UI.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event should be revealed to the player in UI.    
        /// </summary>
        Revealed
    }
}
