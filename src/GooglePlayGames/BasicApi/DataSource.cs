namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where to load data from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>The read cache or network.</summary>
        /// Check the cache first; if the device has a valid snapshot cached, 
        /// return that to the game; otherwise, fetch a snapshot from the network.
        /// If such a network request succeeds, update the cache.
        ReadCacheOrNetwork,

        /// <summary>The read network only.</summary>
        /// Go to the network to get the latest version. 
        /// If the network request fails, return an error.
        ReadNetworkOnly,
    }
}
