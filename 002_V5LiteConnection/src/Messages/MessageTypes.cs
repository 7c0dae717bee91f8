namespace V5LiteConnection.Messages
{
    /// <summary>
    /// 客户端消息类型，再在此扩展
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        /// 请求会议链接信息
        /// </summary>
        ConferenceConnectionInfoRequest = 0,
        /// <summary>
        /// 响应结果
        /// </summary>
        ConferenceConnectionInfoResponce = 1,
        /// <summary>
        /// 服务端发出的退出命令
        /// </summary>
        ExitOrder = 2,
        /// <summary>
        /// 应用会议中带宽设置命令
        /// </summary>
        ApplyBandWidthSettingsOrder = 3,
        /// <summary>
        /// 显示链路状态
        /// </summary>
        ShowConnectionStatusOrder = 4,
    }
}
