/*
 * Internal read-only view of connection settings: timeouts, text encoding, retry count and channel
 * requests keyed by string, plus an AuthenticationBanner event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Renci.SshNet.Messages.Connection;
using Renci.SshNet.Common;

namespace Renci.SshNet
{
    internal interface IConnectionInfo
    {
        TimeSpan Timeout { get; }
        Encoding Encoding { get; }
        int RetryAttempts { get; }
        IDictionary<string, RequestInfo> ChannelRequests { get; }
        TimeSpan ChannelCloseTimeout { get; }
        event EventHandler<AuthenticationBannerEventArgs> AuthenticationBanner;
    }
}
