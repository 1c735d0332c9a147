using System;
using Renci.SshNet.Common;
using Renci.SshNet.Security.Cryptography;

namespace Renci.SshNet
{
    /// <summary>
    /// Provides information about supported cipher algorithms
    /// </summary>
    public class CipherInfo
    {
        /// <summary>
        /// Gets the size of the key.
        /// </summary>
        /// <value>
        /// The size of the key.
        /// </value>
        public int KeySize { get; private set; }

        /// <summary>
        /// Gets a function that will create an instance of the cipher.
        /// </summary>
        /// <value>
        /// A function that will create an instance of the cipher.
        /// </value>
        public Func<byte[], byte[], Cipher> Cipher { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CipherInfo"/> class.
        /// </summary>
        /// <param name="keySize">Size of the key.</param>
        /// <param name="cipher">A function that will create an instance of the cipher.</param>
        public CipherInfo(int keySize, Func<byte[], byte[], Cipher> cipher)
        {
            KeySize = keySize;
            // KeySize is in bits. The factory keeps only the first KeySize / 8 bytes of the key,
            // so 256 passes 32 bytes. The IV is passed through unchanged.
            Cipher = (key, iv) => cipher(key.Take(KeySize / 8), iv);
        }
    }
}
