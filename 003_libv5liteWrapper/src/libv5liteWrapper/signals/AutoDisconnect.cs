/*
 * Owns a pointer to a native signals2 connection and releases it at most once. Dispose() and the
 * finalizer run the same steps (disconnect, destroy, free, then null the field), so any later call
 * finds a null pointer and does nothing.
 */
using System;
using System.Security;

namespace libv5liteWrapper.signals
{
    public unsafe class AutoDisconnect : IDisposable
    {
        /// <summary>
        /// A null value means there is nothing left to release.
        /// </summary>
        private boost.signals2.connection* p;

        #region disposeメソッド

        #region ~AutoDisconnect()

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~AutoDisconnect()
        {
            Dispose(false);
        }

        #endregion ~AutoDisconnect()

        #region Dispose(bool disposing)

        /// <summary>
        /// リソースを開放します。
        /// </summary>
        /// <param name="disposing">
        /// マネージファイルを開放する時は <c>true</c>、それ以外は <c>false</c>。
        /// </param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                // マネージ リソースの破棄
                boost.signals2.connection* connection = p;
                // Order matters: the connection is disconnected and destroyed before delete frees
                // its memory, and clearing p afterwards keeps a second Dispose from touching freed
                // memory.
                if (connection != null)
                {
                    Module1.DisconnectSignals2Connection(connection);
                    Module1.DestroySignals2Connection(connection);
                    Module1.delete(connection);
                    p = null;
                }
            }
            else
            {
                // アンマネージ リソースの破棄
                boost.signals2.connection* connection = p;
                if (connection != null)
                {
                    Module1.DisconnectSignals2Connection(connection);
                    Module1.DestroySignals2Connection(connection);
                    Module1.delete(connection);
                    p = null;
                }
            }
        }

        #endregion Dispose(bool disposing)

        #region public void Dispose()

        /// <summary>
        /// リソースを開放します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing the finalizer skips a second pass that would only find p already null.
            GC.SuppressFinalize(this);
        }

        #endregion public void Dispose()

        #endregion disposeメソッド
    }
}
