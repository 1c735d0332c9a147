using System;
using Renci.SshNet.Common;

namespace Renci.SshNet
{
    /// <summary>
    /// Provides connection authentication functionality.
    /// </summary>
    public abstract class AuthenticationMethod : IAuthenticationMethod
    {
        /// <summary>
        /// Gets authentication method name.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the username to authenticate.
        /// </summary>
        public string Username { get; private set; }

        /// <summary>
        /// Gets the authentication methods that can continue.
        /// </summary>
        public string[] AllowedAuthentications { get; protected set; }

        /// <summary>
        /// Initializes a new instance of <see cref="AuthenticationMethod"/> class.
        /// </summary>
        /// <param name="username">The username to authenticate.</param>
        /// <exception cref="ArgumentException"><paramref name="username"/> is <c>null</c> or empty.</exception>
        protected AuthenticationMethod(string username)
        {
            // Whitespace-only names are rejected as well as null and empty ones.
            if (username.IsNullOrWhiteSpace())
                throw new ArgumentException("username");

            Username = username;
        }

        /// <summary>
        /// Authenticates the specified session.
        /// </summary>
        /// <param name="session">The session to authenticate.</param>
        /// <returns>
        /// Result of authentication process.
        /// </returns>
        public abstract AuthenticationResult Authenticate(Session session);

        #region IAuthenticationMethod Members

        /// <summary>
        /// Explicit implementation that casts to the concrete Session. Any other ISession
        /// implementation makes the cast throw InvalidCastException.
        /// </summary>
        AuthenticationResult IAuthenticationMethod.Authenticate(ISession session)
        {
            return Authenticate((Session)session);
        }

        #endregion
    }
}
