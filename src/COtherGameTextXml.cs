/*
 * Loads every language's game texts from one binary file in the persistent data path into a
 * per-language table, then answers lookups against whichever language is current. Load polls the
 * asset-bundle loader and reads the file only once that loader reports 1.0. It then picks the
 * current language from saved player preferences or from the system language. SetCurrentLanguage
 * saves a new choice, and SetTextDataToLanguage pushes the new texts into the NPC, quest, map,
 * zone-object and NGUI data held by other managers. Every getter indexes MemTextDataList by
 * MemCurrentLanguage, so Load must have finished and the current language must be a key read from
 * the file.
 */
using UnityEngine;

using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using ObleBex;

public class COtherGameTextXml
{
    /// <summary>
    /// Created on the first read of GetInstance and then kept in this static field, so later reads
    /// share the same tables.
    /// </summary>
    private static COtherGameTextXml Instance;

    /// <summary>
    /// Positions in the game text table of the customer service texts.
    /// </summary>
    public enum eChargeType
    {
        /// <summary>
        /// Members after this one count up by one from 2500: CUSTOMER_SERVICE_EMPTY is 2501 and
        /// CUSTOMER_SERVICE_TEXT_01 is 2509. Passed to GetGameTextData(Enum), each value indexes
        /// MemGameTextDataList directly.
        /// </summary>
        CUSTOMER_SERVICE = 2500,
        CUSTOMER_SERVICE_EMPTY,
        CUSTOMER_SERVICE_INQUIRY,
        CUSTOMER_SERVICE_INQUIRY_LIST,
        CUSTOMER_SERVICE_INQUIRY_SEND,
        CUSTOMER_SERVICE_LINE_ID,
        CUSTOMER_SERVICE_OK_BTN,
        CUSTOMER_SERVICE_REPLY_INQUIRY,
        CUSTOMER_SERVICE_TEXT_00,
        CUSTOMER_SERVICE_TEXT_01,
    }

    /// <summary>
    /// Positions in the game text table where a run of texts starts; callers add an offset.
    /// </summary>
    public enum eOtherStringType
    {
        /// <summary>
        /// Start positions are spaced 20 or 10 apart, so a run can hold that many entries before it
        /// reaches the next start. MyParticipate plus 3 reads entry 2703, and Five_soldier2 follows
        /// Five_Soldier as 2741.
        /// </summary>
        MyParticipate = 2700,
        MyButt = 2720,
        SolLevelGrade = 2730,
        Five_Soldier = 2740,
        Five_soldier2,
    }

    /// <summary>
    /// The dictionaries exist from construction, so Clear and the guards in GetGameTextData work
    /// before any file has been read.
    /// </summary>
    public COtherGameTextXml()
    {
        MemTextDataList = new Dictionary<string, CTextListData>();
        MemLanguageList = new Dictionary<string, string>();
    }
    public static COtherGameTextXml GetInstance
    {
        get
        {
            if (null == Instance)
            {
                Instance = new COtherGameTextXml();
            }
            return Instance;
        }
    }

    /// <summary>
    /// Its Load result gates LoadText, and it is given the same folder that LoadText later opens.
    /// </summary>
    private CLoadAssetbundleGameTextData MemAssetTextData = new CLoadAssetbundleGameTextData();
    /// <summary>
    /// Set to true only at the end of a LoadText that read every section; Clear does not reset it.
    /// </summary>
    public bool isLoad = false;
    /// <summary>
    /// One CTextListData per language, keyed by the first string of each pair in the file's
    /// language list.
    /// </summary>
    public Dictionary<string, CTextListData> MemTextDataList;
    /// <summary>
    /// Maps each language key to the second string of its pair; LoadText reads the language
    /// sections in the order of these keys.
    /// </summary>
    public Dictionary<string, string> MemLanguageList;
    /// <summary>
    /// Holds this value only until Load completes; after that it is either the saved preference or
    /// a code from GetSystemLanguage. The getters that index the dictionary directly throw
    /// KeyNotFoundException if this code is not a key in MemTextDataList.
    /// </summary>
    public string MemCurrentLanguage = "KR";

    /// <summary>
    /// Empties both tables, but isLoad and MemCurrentLanguage keep their values.
    /// </summary>
    public void Clear()
    {
        MemTextDataList.Clear();
        MemLanguageList.Clear();
    }

    /// <summary>
    /// Returns loading progress. While the loader reports less than 1.0, its value is passed
    /// straight back and no text is read; for example, 0.4 means the caller should poll again. Once
    /// progress reaches 1.0, the whole file is read and exactly 1.0 is returned, so each further
    /// completed call reads the file again.
    /// </summary>
    public float Load()
    {
        float ret = MemAssetTextData.Load("TextData", (Application.persistentDataPath + "/Assets/GameTextData/"));
        if (1.0f > ret)
        {
            return ret;
        }
        // The bool from LoadText is not used; an exception from opening or reading the file
        // propagates out of Load.
        LoadText();
        // 로컬라이제이션 기본 언어 선택.
        string current_language = PlayerPrefs.GetString("GameLanguage");

        // A saved preference wins. PlayerPrefs.GetString returns an empty string for a missing
        // key, which falls back to the system language.
        MemCurrentLanguage = string.IsNullOrEmpty(current_language) ? this.GetSystemLanguage() : current_language;

        return 1.0f;
    }
    // 시스템 언어를 참조하여 기본 언어를 반환.
    private string GetSystemLanguage()
    {
        // 아랍어는 누락
        switch(Application.systemLanguage) {
            // 한국어
            case SystemLanguage.Korean:         return "KO";
            // 태국어
            case SystemLanguage.Thai:           return "TH";
            // 러시아어
            case SystemLanguage.Russian:        return "RU";
            // 스페인어
            case SystemLanguage.Spanish:        return "ES";
            // 독일어
            case SystemLanguage.German:         return "DE";
            // 프랑스어
            case SystemLanguage.French:         return "FR";
            // 일본어
            case SystemLanguage.Japanese:       return "JA";
            // 포르투갈어
            case SystemLanguage.Portuguese:     return "PT-BR";
            // 중국어 번체
            case SystemLanguage.Chinese:        return "TW";
            // 기본 : 영어
            default: return "EN";
        }
    }

    // 바이너리 파일 읽기.
    private bool LoadText()
    {
        // Emptying both tables first lets a second Load succeed, because Dictionary.Add throws
        // ArgumentException on a key that is already present.
        Clear();

        // The same folder that Load passes to the loader, with the file name TextData.bytes.
        string path = Application.persistentDataPath + "/Assets/GameTextData/" + "TextData" + ".bytes";

        // FileMode.Open throws FileNotFoundException if the file is not there yet.
        FileStream fs = new FileStream(path, FileMode.Open);
        // With Encoding.Unicode, each ReadString reads a 7-bit encoded byte length and then UTF-16
        // characters, so a 3-character string has a length prefix of 6.
        BinaryReader reader = new BinaryReader(fs, Encoding.Unicode);
        if (null == reader)
        {
            return false;
        }
        // The version number is read only to move past it; its value is never compared.
        reader.ReadInt32();// 버전 읽기.

        // Number of language pairs; each pair is two strings.
        int count = reader.ReadInt32();
        for (int j = 0; j < count; ++j)
        {
            // C# evaluates arguments left to right, so the first string read becomes the key and
            // the second the value. A repeated key in the file throws here.
            MemLanguageList.Add(reader.ReadString(), reader.ReadString());
        }
        //--------------------------------------------------------------
        foreach (string key in MemLanguageList.Keys)
        {
            // A fresh list per language; it is stored under the key only after all of that
            // language's sections have been read.
            CTextListData list = new CTextListData();
            // Every section begins with an Int32 record count. The sections must appear in exactly
            // this order for each language, and an empty section is still a count of 0.
            count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                GameTextData data = new GameTextData();

                // General texts of every language go into the korean field; they have no code and
                // are found only by their position, which is what GetGameTextData and the enum
                // start positions rely on.
                data.korean = reader.ReadString();
                list.MemGameTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stSkillTextData data = new stSkillTextData();

                // Codes are stored as strings and converted. Convert.ToInt32 throws
                // FormatException for non-digits and OverflowException for values outside the int
                // range, and either exception stops the whole load.
                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                data.MemText = reader.ReadString();
                list.MemSkillTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stGlitteringBoxTextData data = new stGlitteringBoxTextData();

                // Unsigned conversion: a negative number in the file throws OverflowException.
                data.MemIndex = Convert.ToUInt32(reader.ReadString());
                data.MemText = reader.ReadString();
                list.MemGlitteringBoxTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stFarmInfoTextData data = new stFarmInfoTextData();

                data.MemFarm = Convert.ToUInt32(reader.ReadString());
                data.MemAbilityText = reader.ReadString();
                list.MemFarmInfoTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stTitleInfoTextData data = new stTitleInfoTextData();

                data.MemCode = Convert.ToUInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                data.MemAbilityText = reader.ReadString();
                data.MemConditionText = reader.ReadString();
                list.MemTitleInfoTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stEquipCollectionTextData data = new stEquipCollectionTextData();

                data.MemCode = Convert.ToUInt32(reader.ReadString());
                data.MemTiTle = reader.ReadString();
                list.MemEquipCollectionTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stMissionRewardTextData data = new stMissionRewardTextData();

                data.MemCode = Convert.ToUInt32(reader.ReadString());
                data.MemText = reader.ReadString();
                list.MemMissionRewardTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stTowerOfGhostsTextData data = new stTowerOfGhostsTextData();

                // Floors are converted to ushort, so any value above 65535 throws
                // OverflowException.
                data.MemFloor = Convert.ToUInt16(reader.ReadString());
                data.MemItemText = reader.ReadString();
                list.MemTowerOfGhostsTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stCouPonTextData data = new stCouPonTextData();

                data.MemCode = Convert.ToUInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                data.MemExplan = reader.ReadString();
                list.MemCouPonTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stCashEventGUI data = new stCashEventGUI();

                // Each record is eight strings in this fixed order, and only the first is
                // converted to a number.
                data.MemType = Convert.ToInt32(reader.ReadString());
                data.MemTitle = reader.ReadString();
                data.MemText = reader.ReadString();
                data.MemProvision = reader.ReadString();
                data.MemEventTerm = reader.ReadString();
                data.MemItemText00 = reader.ReadString();
                data.MemItemText01 = reader.ReadString();
                data.MemItemText02 = reader.ReadString();
                list.MemCashEventGUIList.Add(data);
            }
            count = reader.ReadInt32();
            for( int i=0; i<count; ++i)
            {
                stScenarioListTextData data = new stScenarioListTextData();

                data.MemQuextCode = Convert.ToInt32(reader.ReadString());
                data.MemOrder=Convert.ToInt32(reader.ReadString());
                data.MemText = reader.ReadString();
                data.MemNpcName = reader.ReadString();
                list.MemScenarioListTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                stErrCodeListTextData data = new stErrCodeListTextData();

                // The packet field stays a string; no conversion is done.
                data.MemPacket=reader.ReadString();
                data.MemText = reader.ReadString();
                list.MemErrCodeListTextDataList.Add(data);
            }
            count = reader.ReadInt32();//stItemBuffTextData
            for (int i = 0; i < count; i++)
            {
                stItemBuffTextData data = new stItemBuffTextData();

                data.MemCode = Convert.ToUInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                list.MemItemBuffTextDataList.Add(data);
            }

            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stPassiveSkillTextData data = new stPassiveSkillTextData();

                data.MemCode = Convert.ToUInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                data.MemText = reader.ReadString();
                data.MemBuffText = reader.ReadString();
                list.MemPassiveSkillTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stTeamBuffTextData data = new stTeamBuffTextData();

                data.MemCode = Convert.ToUInt32(reader.ReadString());
                data.MemTitle = reader.ReadString();
                list.MemTeamBuffTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stHiddenRequestTextData data = new stHiddenRequestTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemReward = reader.ReadString();
                list.MemHiddenRequestTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stAchievementTextData data = new stAchievementTextData();

                data.MemCode = Convert.ToUInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                list.MemAchievementTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for( int i=0; i<count; ++i)
            {
                stHelpImgListTextData data = new stHelpImgListTextData();

                // The window name is the string key that GetHelpImgListTextData compares against.
                data.MemWindowName=reader.ReadString();
                data.MemText = reader.ReadString();
                list.MemHelpImgListTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for ( int i=0; i<count; ++i)
            {
                stCashShopTextData data = new stCashShopTextData();

                // Converted to ushort, so codes above 65535 throw.
                data.MemCode = Convert.ToUInt16(reader.ReadString());
                data.MemExplan=reader.ReadString();
                data.MemBonus=reader.ReadString();
                data.MemEventText=reader.ReadString();
                list.MemCashShopTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                stBaseItemTextData data = new stBaseItemTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                data.MemExplan = reader.ReadString();
                list.MemBaseItemTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stNPCTextData data = new stNPCTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                data.MemTalk00 = reader.ReadString();
                data.MemTalk01 = reader.ReadString();
                list.MemNPCTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stMercenaryTextData data = new stMercenaryTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                data.MemConcept = reader.ReadString();
                list.MemMercenaryTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stMonsterTextData data = new stMonsterTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                list.MemMonsterTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stCharacterTextData data = new stCharacterTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemJobTalk = reader.ReadString();
                data.MemJobExplain = reader.ReadString();
                list.MemCharacterTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stBuffBaseTextData data = new stBuffBaseTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                list.MemBuffBaseTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stBuffTextData data = new stBuffTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                list.MemBuffTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stQuestTextData data = new stQuestTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                data.MemIngText = reader.ReadString();
                data.MemCompleteText = reader.ReadString();
                data.MemChaseText = reader.ReadString();
                data.MemTapIngText=reader.ReadString();
                data.MemNextQuestAcceptText=reader.ReadString();
                list.MemQuestTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stDungeonInfoTextData data = new stDungeonInfoTextData();

                data.MemCode = Convert.ToInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                list.MemDungeonTextDataList.Add(data);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                stMapInfoData data = new stMapInfoData();

                data.MemCode = Convert.ToUInt32(reader.ReadString());
                data.MemName = reader.ReadString();
                list.MemMapInfoTextDataList.Add(data);
            }

            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // These nine strings carry no code, so GetLoadingInfoTextData reaches them only by
                // position.
                stLoadingInfoData data = new stLoadingInfoData();

                data.MemName = reader.ReadString();
                data.MemText = reader.ReadString();
                data.MemJob = reader.ReadString();
                data.MemHp = reader.ReadString();
                data.MemAttack = reader.ReadString();
                data.MemDefance = reader.ReadString();
                data.MemAttSpeed = reader.ReadString();
                data.MemAttribute = reader.ReadString();
                data.MemImgName = reader.ReadString();
                list.MemLoadingInfoTextDataList.Add(data);
            }

            // Because the file is read in sequence, a truncated file throws EndOfStreamException
            // before this Add. Languages that were read before the failure stay in the table, and
            // isLoad stays false.
            MemTextDataList.Add(key, list);
        }// foreach(string)

        // Closing the BinaryReader also closes the FileStream under it.
        reader.Close();
        fs.Dispose();
        fs.Close();

        // Reached only when every language has been read.
        isLoad = true;
        return true;
    }

    /// <summary>
    /// Returns the whole table for the current language, and throws KeyNotFoundException if
    /// MemCurrentLanguage is not a loaded key.
    /// </summary>
    public CTextListData GetCurrentLanguage()
    {
        return MemTextDataList[MemCurrentLanguage];
    }
    /// <summary>
    /// The field is set before SetTextDataToLanguage runs, so every lookup it makes already uses
    /// the new language. The value is also saved, so the next Load starts with it.
    /// </summary>
    public void SetCurrentLanguage(string lanaguage_)
    {
        // The code is not checked against MemTextDataList; an unknown code makes the following
        // lookups throw.
        MemCurrentLanguage = lanaguage_;
        PlayerPrefs.SetString("GameLanguage",lanaguage_);
        PlayerPrefs.Save();
        this.SetTextDataToLanguage();
    }

    /// <summary>
    /// Refreshes other managers' copies of the texts. COtherXMLParser goes first, then NPCs,
    /// quests, maps and zone-object titles; after that all windows are closed and the initialized
    /// NGUI windows are refreshed or rebuilt.
    /// </summary>
    public void SetTextDataToLanguage()
    {
        //NPC
        COtherXMLParser.GetInstance.SetTextDataToLanguage();
        {
            // The foreach casts each IMapObject in this list to NpcInfoData.
            List <IMapObject> temp=CMapDataManager.GetInstance.FindNpcInfo();//Npc정보 리스트
            foreach(NpcInfoData npcinfo in temp)
            {
                // The returned record's fields are read without a check, so this relies on a text
                // entry existing for every NPC ID.
                stNPCTextData NpcListInfo = GetNpcTextData(npcinfo.NpcID);
                npcinfo.Name = NpcListInfo.MemName;
                npcinfo.Talk[0] = NpcListInfo.MemTalk00;
                npcinfo.Talk[1] = NpcListInfo.MemTalk01;

                // NPCs without a live object only get their NpcInfoData updated; the nickname
                // label update below is skipped for them.
                if (false == AllObjectManager.GetInstance.MemNPCList.ContainsKey( (ulong)npcinfo.NpcID)) 
                    continue;
                AllObjectManager.GetInstance.MemNPCList[ (ulong)npcinfo.NpcID].MemObjectData.MemNickName=npcinfo.Name;

                // Searches the NPC's object tree for its nickname label; if there is no such
                // label, only the stored nickname is updated.
                Transform transform = CGUIPrefabManager.GetInstance.FindChildALL( AllObjectManager.GetInstance.MemNPCList[ (ulong)npcinfo.NpcID].MemGameObject.transform, "NickName(Clone)");
                if( null == transform) 
                    continue;
                Color32[] nickname_color_list = 
                {
                    new Color32(15, 123, 255, 255),
                    new Color32(15, 167, 255, 255),
                    new Color32(46, 233, 42, 255),
                };
                // The index is fixed at 2, so the label always gets the third color in the list.
                int nickname_color = 2;
                transform.GetComponent<TextMesh>().text = AllObjectManager.GetInstance.MemNPCList[(ulong)npcinfo.NpcID].MemObjectData.MemNickName;
                transform.GetComponent<TextMesh>().color = nickname_color_list[nickname_color];
            }
        }

        //QuestData
        int[] keydata = new int[CQuestDataManager.GetInstance.MemBaseData.Count];
        // The loop walks a copied array of quest codes, and each code is also used as the code for
        // the quest text lookup.
        CQuestDataManager.GetInstance.MemBaseData.Keys.CopyTo(keydata, 0);
        for (int idx = 0; idx < keydata.Length; idx++)
        {
            // The indexer is safe here because every key comes from the same dictionary.
            QuestBaseData info = CQuestDataManager.GetInstance.MemBaseData[keydata[idx]];

            stQuestTextData questTextData = GetQuestTextData(keydata[idx]);
            info.Name = questTextData.MemName;
            info.NextExplain = questTextData.MemNextQuestAcceptText;// 다음받기 퀘스트 설명
            info.SucExplain=questTextData.MemCompleteText;
            info.Explain = questTextData.MemIngText;
            info.Condition1 = questTextData.MemChaseText;//진행조건
            // The tab text fills Condition2, and the chase text above fills Condition1.
            info.Condition2 = questTextData.MemTapIngText;
        }

        //MapInfo
        for (int idx = 0; idx < CMapDataManager.GetInstance.MemMapList.Count; idx++)
        {
            // Each map's ID is used as the map text code, and only the zone name is replaced.
            MapListInfo temp = CMapDataManager.GetInstance.MemMapList[idx];
            temp.ZoneName = GetMapInfoTextData(temp.ID).MemName;
        }

        // Object title Text를 설정한다
        foreach( CZoneObject zone_object in AllObjectManager.GetInstance.MemObjectList.Values)
        {
            // Each zone object rebuilds its own title text, which now comes from the current
            // language.
            zone_object.SetTitleTextObj();
        }

        // 열려있는 윈도우 강제로 닫기
        CNGUIMngr.GetInstance.CloseAllUICoercively();
        //NGUI
        string[] keylist=new string[CNGUIMngr.GetInstance.MemGUIList.Count];
        // A copied array of window keys is used. Windows that were never initialized are skipped.
        // For the others, SetChangeLanguage is tried first, and only when it returns false is the
        // full Init run again.
        CNGUIMngr.GetInstance.MemGUIList.Keys.CopyTo(keylist, 0);
        for (int i = 0; i < keylist.Length; i++)
        {
            if ( false == CNGUIMngr.GetInstance.MemGUIList[keylist[i]].MemInit) 
                continue;
            if ( true == CNGUIMngr.GetInstance.MemGUIList[keylist[i]].SetChangeLanguage()) 
                continue;
            CNGUIMngr.GetInstance.MemGUIList[keylist[i]].Init();
        }
    }

    /// <summary>
    /// Unlike the other getters, this one returns an empty string instead of throwing when the
    /// table, the language or the entry is missing. Only the upper bound is checked: with 2400
    /// entries, number 2501 gives an empty string, but a negative number throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public string GetGameTextData(int number_)
    {
        if( null == MemTextDataList) 
            return string.Empty;
        if( false == MemTextDataList.ContainsKey(MemCurrentLanguage)) 
            return string.Empty;
        if( null == MemTextDataList[MemCurrentLanguage]) 
            return string.Empty;
        if( MemTextDataList[MemCurrentLanguage].MemGameTextDataList.Count <= number_) 
            return string.Empty;
        return MemTextDataList[MemCurrentLanguage].MemGameTextDataList[number_].korean;
    }
    /// <summary>
    /// Text at the position an enum value names (eChargeType, GameText, e_DungeonCommon ...).
    /// </summary>
    public string GetGameTextData(Enum number_)
    {
        // Convert.ToInt32 yields the enum's underlying value; for example,
        // eChargeType.CUSTOMER_SERVICE_OK_BTN becomes 2506.
        return GetGameTextData(Convert.ToInt32(number_));
    }

    /// <summary>
    /// This getter and the ones after it scan their list linearly with List.Find. Each returns the
    /// first record whose code matches, or the type's default value when none does.
    /// </summary>
    public stSkillTextData GetSkillTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemSkillTextDataList.Find(delegate(stSkillTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stBuffTextData GetBuffTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemBuffTextDataList.Find(delegate(stBuffTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stBuffBaseTextData GetBuffBaseTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemBuffBaseTextDataList.Find(delegate(stBuffBaseTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stCharacterTextData GetCharacterTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemCharacterTextDataList.Find(delegate(stCharacterTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stMonsterTextData GetMonsterTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemMonsterTextDataList.Find(delegate(stMonsterTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stMercenaryTextData GetMercenaryTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemMercenaryTextDataList.Find(delegate(stMercenaryTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stNPCTextData GetNpcTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemNPCTextDataList.Find(delegate(stNPCTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stBaseItemTextData GetBaseItemTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemBaseItemTextDataList.Find(delegate(stBaseItemTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stCashShopTextData GetCashShopTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemCashShopTextDataList.Find(delegate(stCashShopTextData p)
        {
            return p.MemCode == code_;
        });
    }
    /// <summary>
    /// Window names are compared with string ==, which is case-sensitive and ordinal.
    /// </summary>
    public stHelpImgListTextData GetHelpImgListTextData(string winName_)
    {
        return MemTextDataList[MemCurrentLanguage].MemHelpImgListTextDataList.Find(delegate(stHelpImgListTextData p)
        {
            return p.MemWindowName == winName_;
        });
    }
    public stAchievementTextData GetAchievementTextData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemAchievementTextDataList.Find(delegate(stAchievementTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stHiddenRequestTextData GetHiddenRequestTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemHiddenRequestTextDataList.Find(delegate(stHiddenRequestTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stTeamBuffTextData GetTeamBuffTextData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemTeamBuffTextDataList.Find(delegate(stTeamBuffTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stPassiveSkillTextData GetPassiveSkillTextData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemPassiveSkillTextDataList.Find(delegate(stPassiveSkillTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stItemBuffTextData GetItemBuffTextData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemItemBuffTextDataList.Find(delegate(stItemBuffTextData p)
        {
            return p.MemCode == code_;
        });
    }
    /// <summary>
    /// Returns the stored list itself, so changes a caller makes to it change the loaded table for
    /// the current language.
    /// </summary>
    public List<stErrCodeListTextData> GetErrCodeTextDataList
    {
        get
        {
            return MemTextDataList[MemCurrentLanguage].MemErrCodeListTextDataList;
        }
    }
    /// <summary>
    /// Both fields must match: (1001, 3) finds the record whose MemQuextCode is 1001 and whose
    /// MemOrder is 3.
    /// </summary>
    public stScenarioListTextData GetScenarioListTextData(int questCode_, int talkNum_)
    {
        return MemTextDataList[MemCurrentLanguage].MemScenarioListTextDataList.Find(delegate(stScenarioListTextData p)
        {
            return (p.MemQuextCode == questCode_) && (p.MemOrder == talkNum_);
        });
    }
    public stCashEventGUI GetCashEventTextData(int type_)
    {
        return MemTextDataList[MemCurrentLanguage].MemCashEventGUIList.Find(delegate(stCashEventGUI p)
        {
            return (p.MemType == type_);
        });
    }
    public stCouPonTextData GetCouPonTextData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemCouPonTextDataList.Find(delegate(stCouPonTextData p)
        {
            return p.MemCode == code_;
        });
    }
    /// <summary>
    /// Matches on the floor number read in LoadText, not on a code.
    /// </summary>
    public stTowerOfGhostsTextData GetTowerOfGhostsTextData(ushort code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemTowerOfGhostsTextDataList.Find(delegate(stTowerOfGhostsTextData p)
        {
            return p.MemFloor == code_;
        });
    }
    public stMissionRewardTextData GetMissionRewardTextData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemMissionRewardTextDataList.Find(delegate(stMissionRewardTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stEquipCollectionTextData GetEquipCollectionData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemEquipCollectionTextDataList.Find(delegate(stEquipCollectionTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stTitleInfoTextData GetTitleInfoTextData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemTitleInfoTextDataList.Find(delegate(stTitleInfoTextData p)
        {
            return p.MemCode == code_;
        });
    }
    /// <summary>
    /// Matches on the farm field, which plays the role of the code here.
    /// </summary>
    public stFarmInfoTextData GetFarmInfoTextData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemFarmInfoTextDataList.Find(delegate(stFarmInfoTextData p)
        {
            return p.MemFarm == code_;
        });
    }
    public stGlitteringBoxTextData GetGlitteringBoxTextData(uint index_)
    {
        return MemTextDataList[MemCurrentLanguage].MemGlitteringBoxTextDataList.Find(delegate(stGlitteringBoxTextData p)
        {
            return p.MemIndex == index_;
        });
    }
    public stQuestTextData GetQuestTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemQuestTextDataList.Find(delegate(stQuestTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stDungeonInfoTextData GetDungeonInfoTextData(int code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemDungeonTextDataList.Find(delegate(stDungeonInfoTextData p)
        {
            return p.MemCode == code_;
        });
    }
    public stMapInfoData GetMapInfoTextData(uint code_)
    {
        return MemTextDataList[MemCurrentLanguage].MemMapInfoTextDataList.Find(delegate(stMapInfoData p)
        {
            return p.MemCode == code_;
        });
    }
    /// <summary>
    /// An index past the end falls back to entry 0: with 12 entries, 15 returns entry 0. A negative
    /// index, or an empty list, still throws ArgumentOutOfRangeException.
    /// </summary>
    public stLoadingInfoData GetLoadingInfoTextData(int num_)
    {
        if (MemTextDataList[MemCurrentLanguage].MemLoadingInfoTextDataList.Count <= num_)
        {
            num_ = 0;
        }
        return MemTextDataList[MemCurrentLanguage].MemLoadingInfoTextDataList[num_];
    }
}
