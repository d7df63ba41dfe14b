/*
 * Loads per-map dungeon reward texts from a binary file into a lazily created shared instance, and
 * answers lookups by map code and difficulty. Load passes back the progress reported by
 * MemAssetDungeonData.Load, and it reads the file only once that value reaches 1, so callers poll
 * Load until it returns 1.0. LoadText clears the list, refills it and then sets isLoad.
 * FindDungeonReward returns an empty string when no row or level matches.
 */
using System.Collections.Generic;

using System.IO;
using System.Linq;
using UnityEngine;

using ObleBex;

// 던전 보상 데이터
public class CotherDungeonReward
{
    private static CotherDungeonReward Instance;

    // 불러오기 완료여부
    public bool isLoad = false;

    // 던전보상 텍스트 데이터
    public List<DungeonRewardData> MemRewardTextData;

    // 불러오기 던전보상 텍스트 데이터
    private CLoadAssetbundleDungeonData MemAssetDungeonData = new CLoadAssetbundleDungeonData();

    public string MemReward = string.Empty;

    public int MemCount = 0;

    public static CotherDungeonReward GetInstance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new CotherDungeonReward();
            }
            return Instance;
        }
    }

	public CotherDungeonReward( )
	{
        MemRewardTextData = new List<DungeonRewardData>();
        MemCount = 0;
        MemReward = string.Empty;
	}

    public void Clear()
    {
        MemRewardTextData.Clear();
    }

    public float Load()
    {
        float fLoadAmount = MemAssetDungeonData.Load("DungeonData", Application.persistentDataPath + "/Assets/DungeonData/");

        // Any value below 1 is returned unchanged, so 0.4 gives 0.4 and no text is read yet.
        if (1.0f > fLoadAmount)
        {
            return fLoadAmount;
        }

        LoadText();

        return 1.0f;
    }

    private bool LoadText()
    {
        // Clearing first keeps repeated loads from adding duplicate rows.
        Clear();

        // The file starts with an int32 read into iKey, then an int32 row count. Each row holds an
        // int32 map code and four length-prefixed strings for Easy, Normal, Hard and Hell.
        FileStream fs = new FileStream(Application.persistentDataPath + "/Assets/DungeonData/DungeonData.bytes", System.IO.FileMode.Open);

        BinaryReader reader = new BinaryReader(fs);
        if (null == reader)
        {
            return false;
        }

        int iKey = reader.ReadInt32();

        int iSize = reader.ReadInt32();

        for (int i = 0; i < iSize; i++ )
        {
            DungeonRewardData info = new DungeonRewardData();
            info.MemMapCode = reader.ReadInt32();
            info.MemEasy = reader.ReadString();
            info.MemNormal = reader.ReadString();
            info.MemHard = reader.ReadString();
            info.MemHell = reader.ReadString();

            MemRewardTextData.Add(info);
        }

        reader.Close();
        fs.Dispose();
        fs.Close();

        isLoad = true;

        return true;
    }

    public List<DungeonRewardData> GetDungeonRewardData()
    {
        return MemRewardTextData;
    }

    public string FindDungeonReward(uint mapcode_, eLevelState levelstate_)
    {
        if (null == MemRewardTextData)
        {
            return string.Empty;
        }

        // If map codes repeat, the first matching row wins; with no matching row the result is an
        // empty string.
        DungeonRewardData data = MemRewardTextData.FirstOrDefault(p => p.MemMapCode == mapcode_);
        if (null == data)
        {
            return string.Empty;
        }
        var value = string.Empty;
        // A level state outside these four cases leaves the value empty.
        switch (levelstate_)
        {
            case eLevelState.Easy: value = data.MemEasy; break;
            case eLevelState.Normal: value = data.MemNormal; break;
            case eLevelState.Hard: value = data.MemHard; break;
            case eLevelState.Hell: value = data.MemHell; break;
        }
        return value;
    }
}
