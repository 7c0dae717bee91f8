/*
 * Carries the success and failure events of a start request; internal callers fire OnAck through
 * Acknowledge, or OnNack with an error reason through Reject.
 */
using System.Runtime.CompilerServices;
using libv5liteWrapper;

namespace libv5liteWrapper
{
    /// <summary>
    /// 録画・配信開始コールバックのスナップショットを取得するコールバック
    /// </summary>
    public class StartRecordRequest
    {
        /// <summary>
        /// 録画・配信の成功時のspapshotを取得するコールバックデリゲート
        /// </summary>
        public delegate void AckHandler();
        /// <summary>
        ///  録画・配信の失敗時のspapshotを取得するコールバックデリゲート
        /// </summary>
        /// <param name="reason"></param>
        public delegate void NackHandler(milevex5cli.V5ErrorReason_tag reason);

        /// <summary>
        /// 録画・配信の成功時のspapshotを取得するコールバックイベント
        /// </summary>
        public event AckHandler OnAck;
        /// <summary>
        ///  録画・配信の失敗時のspapshotを取得するコールバックイベント
        /// </summary>
        public event NackHandler OnNack;

        /// <summary>
        /// 録画・配信の成功時の処理を行いデリゲートを呼び起こすメソッド
        /// </summary>
        internal void Acknowledge()
        {
            // The event is read into a local once, so a handler removed between the check and the
            // call cannot lead to a null call; with nobody subscribed this does nothing.
            AckHandler onAck = this.OnAck;
            if (onAck != null)
            {
                onAck();
            }
        }

        /// <summary>
        /// 録画・配信の失敗時の処理を行いデリゲートを呼び起こすメソッド
        /// </summary>
        /// <param name="reason"></param>
        internal void Reject(milevex5cli.V5ErrorReason_tag reason)
        {
            // The reason value is handed to the handlers as received, with no mapping or check.
            NackHandler onNack = this.OnNack;
            if (onNack != null)
            {
                onNack(reason);
            }
        }
    }
}
