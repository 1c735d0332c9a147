/*
 * Internal enum giving four SSH channel kinds the fixed values 0 to 3.
 */
namespace Renci.SshNet.Channels
{
    internal enum ChannelTypes
    {
        Session = 0,
        X11 = 1,
        ForwardedTcpip = 2,
        DirectTcpip = 3
    }
}
