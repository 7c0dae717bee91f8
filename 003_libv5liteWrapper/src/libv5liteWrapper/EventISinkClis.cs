using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Interop;

namespace libv5liteWrapper
{
    /// <summary>
    /// 下記V5イベント複合体仮引数で利用される各インターフェイスのクラス。
    /// 現状、コールバック登録ができないので、
    /// C#では使えない型。
    /// </summary>
    public unsafe class EventISinkClis
    {
        /// <summary>
        /// カンファレンス関連のインターフェイスクラス
        /// </summary>
        public IV5ConferenceEventSinkCli iV5ConferenceEventSinkCli;

        /// <summary>
        /// チャット関連のインターフェイスクラス
        /// </summary>
        public IV5ChatEventSinkCli iV5ChatEventSinkCli;

        /// <summary>
        /// デバイス関連のインターフェイスクラス
        /// </summary>
        public IV5DeviceEventSinkCli iV5DeviceEventSinkCli;
    }
}
