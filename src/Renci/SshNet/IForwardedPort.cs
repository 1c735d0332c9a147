using System;

namespace Renci.SshNet
{
    /// <summary>
    /// Recieve notification of closing events from different kinds of ports.
    /// </summary>
    public interface IForwardedPort
    {
        /// <summary>
        /// Occurs when the port is closing
        /// </summary>

        event EventHandler Closing;
    }
}
