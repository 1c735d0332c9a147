/*
 * Wraps thread operations: a blocking sleep, running an action on its own new thread, or queuing
 * it on the shared thread pool.
 */
using System;
using System.Threading;

namespace Renci.SshNet.Abstractions
{
    /// <summary>
    /// Provides thread related functionality.
    /// </summary>
    internal static class ThreadAbstraction
    {
        public static void Sleep(int millisecondsTimeout)
        {
            Thread.Sleep(millisecondsTimeout);
        }

        public static void ExecuteThreadLongRunning(Action action)
        {
            // The new thread is foreground by default, so it keeps the process alive until the
            // action returns.
            var thread = new Thread(() => action());
            thread.Start();
        }

        public static void ExecuteThread(Action action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            // Returns at once; the action runs later on a pool thread.
            ThreadPool.QueueUserWorkItem((o) => action());
        }
    }
}
