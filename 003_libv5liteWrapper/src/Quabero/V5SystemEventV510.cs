/*
 * Converts two native status records, one about CPU load and one about stream alarms, into managed
 * objects made of plain fields. Each pointer constructor reads its record byte by byte at fixed
 * offsets and copies the values once. No pointer is kept, so later changes to the native record
 * are not seen. The parameterless constructors leave every flag false and cpuUsageStatus at its
 * default enum value, for callers who fill the fields themselves.
 */
using System;
using libv5liteWrapper;

namespace Quabero
{
    /// <summary>
    /// V5CPUWarningを保持するためのクラス
    /// </summary>
    public class CPUWarning
    {
        /// <summary>
        /// CPU使用率
        /// </summary>
        public V5CPUUsage_tag cpuUsageStatus;
        /// <summary>
        /// 送信 CPU負荷軽減によるフレームレート低減実施フラグ 30fps
        /// </summary>
        public bool reducedToThirtyFps;
        /// <summary>
        /// 送信 CPU負荷軽減によるフレームレート低減実施フラグ 15fps
        /// </summary>
        public bool reducedToFifteenFps;
        /// <summary>
        /// 送信 CPU負荷軽減によるフレームレート低減実施フラグ 7fps
        /// </summary>
        public bool reducedToSevenFps;
        /// <summary>
        /// 送信 CPU負荷軽減によるダウンサンプリング実施フラグ  3/4
        /// </summary>
        public bool reducedToThreeFourthResolution;
        /// <summary>
        /// 送信 CPU負荷軽減によるダウンサンプリング実施フラグ  1/2
        /// </summary>
        public bool reducedToHalfResolution;
        /// <summary>
        /// 受信 CPU負荷軽減による映像受信ストリーム削減実施フラグ  
        /// </summary>
        public bool reducedNumberOfDecodeStreams;
        /// <summary>
        /// 送信 CPU負荷軽減によるフレームレート低減実施フラグ 1/2
        /// </summary>
        public bool reducedToHalfEncodeFps;
        /// <summary>
        /// 送信 CPU負荷軽減によるダウンサンプリング実施フラグ 3/4
        /// </summary>
        public bool reducedToThreeFourthEncodeResolution;
        /// <summary>
        /// 送信 CPU負荷軽減によるダウンサンプリング実施フラグ 1/2
        /// </summary>
        public bool reducedToHalfEncodeResolution;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CPUWarning()
        {
        }
        /// <summary>
        /// V5AppCPUWarning_tagから変換を行うコンストラクタ
        /// </summary>
        /// <param name="cpuWarning"></param>
        public unsafe CPUWarning(V5AppCPUWarning_tag* cpuWarning)
        {
            // The usage status comes first, as a 32-bit value at offset 0 cast to V5CPUUsage_tag;
            // the nine flags follow as single bytes at offsets 4 through 12.
            this.cpuUsageStatus = (V5CPUUsage_tag)(*(int*)cpuWarning);
            // A flag byte counts as true when it is nonzero, so 1 and 255 both set the field and
            // only 0 clears it.
            this.reducedToThirtyFps = *(byte*)((IntPtr)cpuWarning + 4) != 0;
            this.reducedToFifteenFps = (*(byte*)((IntPtr)cpuWarning + 5) != 0);
            this.reducedToSevenFps = (*(byte*)((IntPtr)cpuWarning + 6) != 0);
            this.reducedToThreeFourthResolution = (*(byte*)((IntPtr)cpuWarning + 7) != 0);
            // The offsets follow the field order with no gaps, from 4 for the 30 fps flag to 12
            // for the last, so inserting a field in the native record would shift every read after
            // it.
            this.reducedToHalfResolution = (*(byte*)((IntPtr)cpuWarning + 8) != 0);
            this.reducedNumberOfDecodeStreams = (*(byte*)((IntPtr)cpuWarning + 9) != 0);
            this.reducedToHalfEncodeFps = (*(byte*)((IntPtr)cpuWarning + 10) != 0);
            this.reducedToThreeFourthEncodeResolution = (*(byte*)((IntPtr)cpuWarning + 11) != 0);
            this.reducedToHalfEncodeResolution = (*(byte*)((IntPtr)cpuWarning + 12) != 0);
        }
    }

    /// <summary>
    /// V5StreamAlarmInfoを保持するためのクラス
    /// </summary>
    public class StreamAlarmInfo
    {
        /// <summary>
        /// CPU使用率警告
        /// </summary>
        public bool CPUUsage;
        /// <summary>
        /// CPU負荷軽減（送信／フレームレート低減）
        ///  </summary>
        public bool TxBandWidth;
        /// <summary>
        /// CPU負荷軽減（送信／ダウンサンプリング）
        /// </summary>
        public bool TxDownSamplingResolutionBandWidth;
        /// <summary>
        /// CPU負荷軽減（送信／フレームレート低減）
        /// </summary>
        public bool TxDownSamplingFPSBandWidth;
        /// <summary>
        /// CPU負荷軽減（送信／ダウンサンプリング）
        /// </summary>
        public bool TxDownSamplingResolutionCPU;
        /// <summary>
        ///  CPU負荷軽減（送信／フレームレート低減）
        /// </summary>
        public bool TxReducedFPSCPU;
        /// <summary>
        ///CPU負荷軽減（受信／映像受信ストリーム削減）
        /// </summary>
        public bool RxSourcesReducedBandWidth;
        /// <summary>
        /// CPU負荷軽減（受信／映像受信ストリーム削減）
        /// </summary>
        public bool LowPowerCPURxSourcesReduced;
        /// <summary>
        /// CPU負荷軽減（受信／フレームレート低減）
        /// </summary>
        public bool RxFPSReducedCPU;
        /// <summary>
        /// CPU負荷軽減（受信／リサンプリング） 
        /// </summary>
        public bool RxResolutionReducedCPU;
        /// <summary>
        /// CPU負荷軽減（受信／映像受信ストリーム削減）
        /// </summary>
        public bool RxSourcesReducedCPU;
        /// <summary>
        /// GUIの安全モード有効
        /// </summary>
        public bool GUISafeModeEnabled;
        /// <summary>
        /// ACDCメッセージ警告通知
        /// </summary>
        public bool ACDC;
        /// <summary>
        /// パワーセーバーメッセージ警告通知
        /// </summary>
        public bool PowerSaver;
        /// <summary>
        /// プロキシ経由警告通知
        /// </summary>
        public bool UsingProxy;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StreamAlarmInfo()
        {
        }
        /// <summary>
        /// V5StreamAlarmInfo_tegから変換を行うコンストラクタ
        /// </summary>
        /// <param name="streamAlarm"></param>
        public unsafe StreamAlarmInfo(V5StreamAlarmInfo_teg* streamAlarm)
        {
            // This record has no leading numeric field: its fifteen flags are one byte each at
            // offsets 0 through 14, in the same order as the fields declared above.
            this.CPUUsage = (*(byte*)streamAlarm != 0);
            this.TxBandWidth = (*(byte*)((IntPtr)streamAlarm + 1) != 0);
            this.TxDownSamplingResolutionBandWidth = (*(byte*)((IntPtr)streamAlarm + 2) != 0);
            this.TxDownSamplingFPSBandWidth = (*(byte*)((IntPtr)streamAlarm + 3) != 0);
            this.TxDownSamplingResolutionCPU = (*(byte*)((IntPtr)streamAlarm + 4) != 0);
            this.TxReducedFPSCPU = (*(byte*)((IntPtr)streamAlarm + 5) != 0);
            this.RxSourcesReducedBandWidth = (*(byte*)((IntPtr)streamAlarm + 6) != 0);
            // Offsets 6, 7 and 10 all carry the same summary text, so only the offset tells
            // RxSourcesReducedBandWidth, LowPowerCPURxSourcesReduced and RxSourcesReducedCPU
            // apart.
            this.LowPowerCPURxSourcesReduced = (*(byte*)((IntPtr)streamAlarm + 7) != 0);
            this.RxFPSReducedCPU = (*(byte*)((IntPtr)streamAlarm + 8) != 0);
            this.RxResolutionReducedCPU = (*(byte*)((IntPtr)streamAlarm + 9) != 0);
            this.RxSourcesReducedCPU = (*(byte*)((IntPtr)streamAlarm + 10) != 0);
            // The last four bytes, at offsets 11 to 14, fill GUISafeModeEnabled, ACDC, PowerSaver
            // and UsingProxy in that order.
            this.GUISafeModeEnabled = (*(byte*)((IntPtr)streamAlarm + 11) != 0);
            this.ACDC = (*(byte*)((IntPtr)streamAlarm + 12) != 0);
            this.PowerSaver = (*(byte*)((IntPtr)streamAlarm + 13) != 0);
            this.UsingProxy = (*(byte*)((IntPtr)streamAlarm + 14) != 0);
        }
    }
}
