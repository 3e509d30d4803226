namespace GooglePlayGames.BasicApi
{
    /*
     * Determines whether to read data from the network or local cache.
     */

    public enum DataSource
    {
        ReadCacheOrNetwork,
        /// <summary>
        /// Skips the local cache and always asks the network.
        /// </summary>
        ReadNetworkOnly
    }
}
