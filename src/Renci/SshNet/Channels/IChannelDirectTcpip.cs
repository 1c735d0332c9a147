/*
 * Disposable channel contract: Open takes a remote host, port, forwarded port and socket,
 * alongside Bind, IsOpen and an Exception event.
 */
using System;
using System.Net.Sockets;
using Renci.SshNet.Common;

namespace Renci.SshNet.Channels
{
    internal interface IChannelDirectTcpip : IDisposable
    {
        event EventHandler<ExceptionEventArgs> Exception;
        bool IsOpen { get; }
        uint LocalChannelNumber { get; }
        void Open(string remoteHost, uint port, IForwardedPort forwardedPort, Socket socket);
        void Bind();
    }
}
