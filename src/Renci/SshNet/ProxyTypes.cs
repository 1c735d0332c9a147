namespace Renci.SshNet
{
    /// <summary>
    /// Specifies the type of proxy
    /// </summary>
    public enum ProxyTypes
    {
        /// <summary>
        /// No proxy.
        /// </summary>
        None,
        /// <summary>
        /// Socks4 proxy.
        /// </summary>
        Socks4,

        /// <summary>
        /// Socks5 proxy.
        /// </summary>
        Socks5,

        /// <summary>
        /// Http proxy.
        /// </summary>
        Http,
    }
}
