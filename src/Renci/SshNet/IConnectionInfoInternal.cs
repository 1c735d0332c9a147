/*
 * Adds to the connection settings a list of authentication methods, a factory for the "none"
 * method, and a banner-message handler.
 */
using System.Collections.Generic;
using Renci.SshNet.Messages.Authentication;

namespace Renci.SshNet
{
    internal interface IConnectionInfoInternal : IConnectionInfo
    {
        void UserAuthenticationBannerReceived(object sender, MessageEventArgs<BannerMessage> e);
        IList<IAuthenticationMethod> AuthenticationMethods { get; }
        IAuthenticationMethod CreateNoneAuthenticationMethod();
    }
}
