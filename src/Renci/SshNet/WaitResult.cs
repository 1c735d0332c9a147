/*
 * Internal wait outcomes numbered 1 to 4, so the default value 0 matches none of them.
 */
namespace Renci.SshNet
{
    internal enum WaitResult
    {
        Success = 1,
        TimedOut = 2,
        Disconnected = 3,
        Failed = 4
    }
}
