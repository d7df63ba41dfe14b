/*
 * A sound object of the map: its unique ID, its transform and AudioSource settings kept as plain
 * fields.
 */
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// 맵에 놓인 사운드 오브젝트
    /// </summary>
    public class SoundData : IMapObject
    {
        public uint UniqueID;
        public Vector3 Position;
        public Quaternion Rotate;
        public Vector3 Scale;

        // AudioSource settings
        public bool Mute;
        public bool BypassEffects;
        public bool PlayOnAwake;
        public bool Loop;
        public int Priority;
        public float Volume;
        public float Pitch;
        public float DopplerLevel;
        /// <summary>
        /// Kept as an int, so the rolloff mode is stored as its number.
        /// </summary>
        public int VolumeRolloff;
        public float PanLevel;
        public float Spread;
        public float MinDistance;
        public float MaxDistance;
        public float Pan2D;
    }
}
