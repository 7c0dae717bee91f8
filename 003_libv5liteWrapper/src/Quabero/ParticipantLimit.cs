using System;
using milevex;

#pragma warning disable 1634, 1691

namespace Quabero
{
    /// <summary>
    /// リソース限界値
    /// </summary>
    public class ParticipantLimit
    {
        /// <summary>
        /// 帯域制限
        /// </summary>
        public uint bandwidthLimit;

        /// <summary>
        /// CPU使用率制限  
        /// </summary>
        public uint cpuLimit;

        /// <summary>
        /// 人数
        /// </summary>
        public uint userLimit;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParticipantLimit()
        {
        }

        /// <summary>
        /// V5AppParticipantLimit_tagから変換を行うコンストラクタ
        /// </summary>
        /// <param name="participantLimit"></param>
        public unsafe ParticipantLimit(V5AppParticipantLimit_tag* participantLimit)
        {
            // Three consecutive 32-bit values at offsets 0, 4 and 8, read as unsigned: bandwidth,
            // CPU and users.
            this.bandwidthLimit = (uint)(*(int*)participantLimit);
            this.cpuLimit = (uint)(*(int*)((IntPtr)participantLimit + 4));
            this.userLimit = (uint)(*(int*)((IntPtr)participantLimit + 8));
        }

    }
}
