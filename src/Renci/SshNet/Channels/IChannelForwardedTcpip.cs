/*
 * Disposable channel contract with a single Bind call taking a remote endpoint and forwarded port,
 * plus an Exception event.
 */
using System;
using System.Net;
using Renci.SshNet.Common;

namespace Renci.SshNet.Channels
{
    internal interface IChannelForwardedTcpip : IDisposable
    {
        event EventHandler<ExceptionEventArgs> Exception;

        void Bind(IPEndPoint remoteEndpoint, IForwardedPort forwardedPort);
    }
}
