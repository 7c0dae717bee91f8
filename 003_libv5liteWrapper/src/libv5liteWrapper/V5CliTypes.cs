namespace libv5liteWrapper
{
    /// <summary>
    /// 描画サイズ
    /// </summary>
    public struct Dimension
    {
        public int width;
        public int height;
    }

    /// <summary>
    /// チャット関連のイベント通知を受け取るインターフェース。
    /// </summary>
    public interface IV5ChatEventSinkCli
    {
    }

    /// <summary>
    /// デバイス関連のイベント通知を受け取るインターフェース。
    /// </summary>
    public interface IV5DeviceEventSinkCli
    {
    }
}
