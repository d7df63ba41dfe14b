using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// 미니맵의 NPC 정보
    /// </summary>
    public class NpcInfoData : IMapObject
    {
        public NpcInfoData()
        {
            NpcObjName = string.Empty;
            Talk = new string[2] { string.Empty, string.Empty };
            SoundName = new string[2] { string.Empty, string.Empty };
        }

        public int NpcID;
        public uint UniqueID;
        public int Type;

        /// <summary>
        /// NPC 프리팹 이름
        /// </summary>
        public string NpcObjName;

        public Vector3 Position;
        public Quaternion Rotate;
        public Vector3 Scale;
        public Vector3 Forward;

        /// <summary>
        /// 대사 두 줄 (번역 텍스트)
        /// </summary>
        public string[] Talk;

        /// <summary>
        /// 대화 중 NPC 뒤 카메라 위치와 회전
        /// </summary>
        public Vector3 NpcBackPos;
        public Quaternion NpcBackRot;

        /// <summary>
        /// 대사 사운드 두 개
        /// </summary>
        public string[] SoundName;
    }
}
