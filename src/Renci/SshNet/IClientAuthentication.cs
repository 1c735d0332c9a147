namespace Renci.SshNet
{
    /// <summary>
    /// Provides functionality for userauth process.
    /// </summary>
    internal interface IClientAuthentication
    {
        /// <summary>
        /// Authenticates the specified connection info.
        /// </summary>
        /// <param name="connectionInfo">The connection info.</param>
        /// <param name="session">The session.</param>
        void Authenticate(IConnectionInfoInternal connectionInfo, ISession session);
    }
}
