/*
 * Public enum giving two service names the explicit values 0 and 1.
 */
namespace Renci.SshNet.Messages
{
    public enum ServiceName
    {
        UserAuthentication = 0,
        Connection = 1
    }
}
