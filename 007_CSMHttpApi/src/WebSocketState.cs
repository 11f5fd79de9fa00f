namespace CSM.HttpApi
{
    /// <summary>
    /// WebSocket state.
    /// </summary>
    public enum WebSocketState
    {
        /// <summary>
        /// New is first, so it is the default (zero) value.
        /// </summary>
        New,
        Connecting,
        Open,
        Closing,
        Closed
    }
}
