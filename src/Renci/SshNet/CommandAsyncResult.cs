using System;
using System.Threading;

namespace Renci.SshNet
{
    /// <summary>
    /// Specifies the amount of bytes that were send and received.
    /// </summary>
    public class CommandAsyncResult : IAsyncResult
    {
        /// <summary>
        /// Internal constructor: only the library creates these. The completion properties have
        /// internal setters, so outside callers can read them but not change them.
        /// </summary>
        internal CommandAsyncResult()
        {
        }

        /// <summary>
        /// Gets or sets the amount of bytes received.
        /// </summary>
        public int BytesReceived { get; set; }

        /// <summary>
        /// Gets or sets the amount of bytes sent.
        /// </summary>
        public int BytesSent { get; set; }

        #region IAsyncResult Members

        /// <summary>
        /// Gets a user-defined object that qualifies or contains information about an asynchronous operation.
        /// </summary>
        /// <returns>A user-defined object that qualifies or contains information about an asynchronous operation.</returns>
        public object AsyncState { get; internal set; }

        /// <summary>
        /// Gets a <see cref="WaitHandle"/> that is used to wait for an asynchronous operation to complete.
        /// </summary>
        /// <returns>A <see cref="WaitHandle"/> that is used to wait for an asynchronous operation to complete.</returns>
        public WaitHandle AsyncWaitHandle { get; internal set; }

        /// <summary>
        /// Gets a value that indicates whether the asynchronous operation completed synchronously.
        /// </summary>
        /// <returns><see langword="true" /> if the asynchronous operation completed synchronously; otherwise, <see langword="false" />.</returns>
        public bool CompletedSynchronously { get; internal set; }

        /// <summary>
        /// Gets a value that indicates whether the asynchronous operation has completed.
        /// </summary>
        /// <returns><see langword="true" /> if the operation is complete; otherwise, <see langword="false" />.</returns>
        public bool IsCompleted { get; internal set; }

        /// <summary>
        /// Not part of IAsyncResult even though it sits in this region, and it is hidden from
        /// outside callers.
        /// </summary>
        internal bool EndCalled { get; set; }

        #endregion
    }
}
