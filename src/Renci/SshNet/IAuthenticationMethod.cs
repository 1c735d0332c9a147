namespace Renci.SshNet
{
    /// <summary>
    /// Provides functionality for authenticate session.
    /// </summary>
    internal interface IAuthenticationMethod
    {
        /// <summary>
        /// Authenticate specified session.
        /// </summary>
        /// <param name="session">The session to authenticate.</param>
        /// <returns>Authentication result.</returns>
        AuthenticationResult Authenticate(ISession session);

        /// <summary>
        /// Gets the list of allowed authentications after the use of this authentication method, represents by
        /// a comma-separated list of authentication method names
        /// </summary>
        /// <value>The allowed authentications.</value>
        string[] AllowedAuthentications { get; }

        /// <summary>
        /// Gets the authentication method name.
        /// </summary>
        /// <value>The authentication method name.</value>
        string Name { get; }
    }
}
