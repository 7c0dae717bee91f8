namespace V5LiteConnection
{
    /// <summary>
    /// 记法服务器端公开常量
    /// </summary>
    internal struct Consts
    {
        /// <summary>
        /// 基地址
        /// </summary>
        public static string BaseAddress = "net.pipe://localhost/MeetingV5";
    }
}
