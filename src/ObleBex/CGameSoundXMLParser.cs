using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using CLCryptography;

namespace ObleBex
{
    /// <summary>
    /// Keeps the sound table from GameSoundData.bytes: sound ID to sound file name.
    /// </summary>
    public class CGameSoundXMLParser
    {
        private static CGameSoundXMLParser Instance;

        private CLoadAssetbundleUIData MemAssetUIData = new CLoadAssetbundleUIData();
        private EncyptUtil MemEncypt = new EncyptUtil();
        private Dictionary<int, CGameSoundData> MemSoundData = new Dictionary<int, CGameSoundData>();

        public static CGameSoundXMLParser GetInstance
        {
            get
            {
                if (null == Instance)
                {
                    Instance = new CGameSoundXMLParser();
                }
                return Instance;
            }
        }

        /// <summary>
        /// Returns the bundle's load progress; the table is read once it reaches 1.0.
        /// </summary>
        public float Load()
        {
            float ret = MemAssetUIData.Load("GameSoundData", Application.persistentDataPath + "/Assets/Data/", "Data");
            if (1.0f > ret)
            {
                return ret;
            }
            LoadXml();
            return 1.0f;
        }

        /// <summary>
        /// Layout as OtherData.bytes: UTF-16 strings, an Int32 row count, then per row the sound ID
        /// and the file name as strings. A repeated ID keeps the last row.
        /// </summary>
        private void LoadXml()
        {
            MemSoundData.Clear();
            using (FileStream fs = new FileStream(Application.persistentDataPath + "/Assets/Data/GameSoundData.bytes", FileMode.Open))
            using (BinaryReader br = new BinaryReader(fs, Encoding.Unicode))
            {
                int count = br.ReadInt32();
                for (int i = 0; i < count; ++i)
                {
                    CGameSoundData data = new CGameSoundData();
                    data.MemSoundID = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                    data.MemUseSoundName = MemEncypt.DescryptString(br.ReadString());
                    MemSoundData[data.MemSoundID] = data;
                }
            }
        }

        /// <summary>
        /// Null for an unknown sound ID.
        /// </summary>
        public CGameSoundData GetSoundData(int soundID_)
        {
            CGameSoundData data;
            MemSoundData.TryGetValue(soundID_, out data);
            return data;
        }
    }
}
