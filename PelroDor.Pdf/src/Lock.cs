using System;
using System.Threading;

namespace PelroDor.Pdf
{
    /// <summary>
    /// The process-wide lock that serialises every call into pdfium. It is re-entrant: a wrapper
    /// may call another wrapper while holding it.
    /// </summary>
    internal sealed class Lock : IDisposable
    {
        private static readonly object _sync = new object();
        private static readonly Lock _instance = new Lock();

        /// <summary>
        /// Takes the lock; disposing the result releases it.
        /// </summary>
        public static Lock SyncMT
        {
            get
            {
                Monitor.Enter(_sync);
                return _instance;
            }
        }

        public void Dispose()
        {
            Monitor.Exit(_sync);
        }
    }
}
