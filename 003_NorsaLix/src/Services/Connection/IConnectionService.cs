namespace NorsaLix.Services.Connection
{
    /// <summary>
    /// Signs the device in to and out of the server.
    /// </summary>
    public interface IConnectionService
    {
        /// <summary>
        /// - returns Ok if authentication succeeded
        /// - returns an error code from created enum if authentication failed
        /// </summary>
        Task<ConnectionResult> Connect(string login, string password);

        /// <summary>
        /// disconnect the device
        /// if already disconnect do not do anything
        /// </summary>
        void Disconnect();
    }
}
