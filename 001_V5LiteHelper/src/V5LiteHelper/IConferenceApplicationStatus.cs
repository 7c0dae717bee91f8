namespace V5LiteHelper
{
    /// <summary>
    /// Conferenceアプリケーションの状態を表すインターフェース
    /// </summary>
    public interface IConferenceApplicationStatus
    {
        /// <summary>
        /// Conference Appが起動中かどうか
        /// </summary>
        bool IsAlive { get; }
    }
}
