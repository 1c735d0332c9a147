/*
 * Public enum that picks a direction, either compressing or decompressing.
 */
namespace Renci.SshNet.Compression
{
    public enum CompressionMode
    {
        Compress,
        Decompress
    }
}
