/*
 * Copies a native record-result status into managed fields: the status from offset 0 and the
 * reason from offset 4, both 32-bit.
 */
using System;

//戻り値としてのステータス情報クラス
public class V5ResultRecordStatusInfoCli
{
    public uint reason;     //理由
    public milevex5cli.V5ResultRecordStatus_tag status;    //処理ステータス

    //コンストラクタ
    public unsafe V5ResultRecordStatusInfoCli(V5ResultRecordStatusInfo_tag* src)
    {

        this.reason = (uint)(*(int*)((IntPtr)src + 4));
        this.status = (milevex5cli.V5ResultRecordStatus_tag)(*(int*)src);
        
    }
}
