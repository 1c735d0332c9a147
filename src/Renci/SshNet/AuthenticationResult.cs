namespace Renci.SshNet
{
    /// <summary>
    /// All possible states of an authentication result
    /// </summary>
    public enum AuthenticationResult
    {
        /// <summary>
        /// Authentication success.
        /// </summary>
        Success,
        /// <summary>
        /// Authentication partialy success.
        /// </summary>
        PartialSuccess,
        /// <summary>
        /// Authentication failure.
        /// </summary>
        Failure,
    }
}
