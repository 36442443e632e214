namespace ixdatra.enums
{
    /// <summary>
    /// Где находится соединение: в лобби арены или в игре
    /// </summary>
    public enum PeerState
    {
        /// <summary>
        /// ARENA is 0, the default.
        /// </summary>
        ARENA,
        ARENA_GAME
    }
}
