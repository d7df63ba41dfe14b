/*
 * Holds the game's static reference tables in memory as one lazily created shared instance and
 * answers lookups over them. Load reports progress while two asset loads complete. LoadXml then
 * reads OtherData.bytes section by section: each section starts with an Int32 row count, and most
 * fields are strings passed through MemEncypt.DescryptString and parsed with Convert.
 * LoadEffectXml then appends three plain binary tables from EffectData.bytes.
 * SetTextDataToLanguage overwrites display strings with text from COtherGameTextXml. The Get
 * methods scan these lists or dictionaries and mostly return the first match in file order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObleBex;
using CLCryptography;
using System.IO;
using System.Text;
using UnityEngine;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
    /// <summary>
    /// All state lives on the one instance handed out by GetInstance, so every caller sees the same
    /// tables and a reload through Load changes them for all callers at once.
    /// </summary>
    public class COtherXMLParser
    {
        /// <summary>
        /// Created on the first read of GetInstance and not replaced afterwards; there is no way to
        /// reset it from outside the class.
        /// </summary>
        private static COtherXMLParser Instance;
        /// <summary>
        /// Loader for the two asset bundles; Load scales each of its results by 0.5 and adds them
        /// to build one combined progress value.
        /// </summary>
        private CLoadAssetbundleUIData MemAssetUIData = new CLoadAssetbundleUIData();

        /// <summary>
        /// Set to true only on the last step of LoadXml, after every section has been read; Clear
        /// does not reset it, so an exception thrown during a later reload leaves it at its earlier
        /// value.
        /// </summary>
        public bool isLoad;


        /// <summary>
        /// Skill rows in file order; GetSkillData returns the first row whose code matches, so a
        /// repeated code in the data hides the later row.
        /// </summary>
        private List<CSkillData> MemSkillData;
        private List<CMonsterData> MemMonsterData;
        private List<CEffectData> MemEffectData;
        private List<CEffectTextKeyData> MemEffectTextKeyData;
        private List<CBattleSoundData> MemBattleSoundData;
        private List<CSummonData> MemSummonData;
        private List<CExpData> MemExpData;
        private List<CBaseItem> MemExpBase;
        private List<CCharacterData> MemCharacterData;
        /// <summary>
        /// Item rows keyed by the raw Int32 that precedes each item record in the stream, not by
        /// the decrypted MemItemCode read later in the same record; a repeated key replaces the
        /// earlier item.
        /// </summary>
        private Dictionary<int, CBaseItem> MemItemData;
        private Dictionary<int, CBaseCard> MemCardData;
        private List<CShopData> MemShopData;
        private List<CCardDesignItem> MemCardDesignData;        // 문양정보
        private List<CBuffData> MemBuffData;
        private List<CBuffBaseData> MemBuffBaseData;
        private List<CCashShopData> MemCashShopData;
        private List<CHelpImgeLoadData> MemHelpImgData;
        /// <summary>
        /// Public, unlike the other tables, so other code can read or change mercenary rows
        /// directly as well as through GetMercenaryData.
        /// </summary>
        public List<CMercenaryBase> MemMercenaryBase;
        private List<CCardEnchant> MemCardEnchant;
        private List<CAchievement> MemAchievement;
        private List<CRequest> MemRequest;
        private List<CHiddenRequest> MemHiddenRequest;          // 비표 정보
        /// <summary>
        /// Besides the rows read from the data, LoadXml appends one extra entry of type NONE with
        /// passive code 1 after them.
        /// </summary>
        private List<CTeamBuff> MemTeamBuff;                    // 비표 정보
        private List<CPassiveSkill> MemPassiveSkill;            // 졀전 정보
        private List<CItemBuff> MemItemBuff;
        private List<CEffectSizeData> MemEffectSizeData;
        private List<CTowerOfGhostsData> MemTowerOfGhosts;
        /// <summary>
        /// One list per reward type; LoadXml adds the five known keys before reading any row, so
        /// every parsed row finds a list for its type.
        /// </summary>
        private Dictionary< eMISSION_REWARD_TYPE ,List<CMissionRewardData>> MemMissionRewardDataList;
        private List<CAttendance> MemAttendance;
        /// <summary>
        /// Maps an error packet name, in the form produced by RESULT_T.ToString, to its explanation
        /// text; the first row for a name wins, and localization only replaces values for names
        /// already present.
        /// </summary>
        private Dictionary<string, string> MemErrCodeList;
        private List<CScenarioData> MemScenarioList;
        /// <summary>
        /// Decoder applied to nearly every string read from OtherData.bytes; the fields in
        /// EffectData.bytes and a few description strings are read without it.
        /// </summary>
        private EncyptUtil MemEncypt;
        private List<CVirtualFriendData> MemVirtualFriendData;
        private List<CCashEventData> MemCashEventData;
        private List<CCouponData> MemCouponData;
        private List<CEquipCollectionData> MemEquipCollectionDataList;
        private List<CTitleInfoData> MemTitleInfoDataList;
        private List<CFameInfoData> MemFameInfoDataList;
        private List<C30EventCardData> Mem30EventCardDataList;
        private List<C30EventCardBonusRewardData> Mem30EventCardBonusDataList;
        private List<CGlitteringBoxData> MemGlitteringBoxDataList;
        /// <summary>
        /// Private so the only instance comes from GetInstance; every collection starts empty so
        /// that the getters can run before any load without meeting a null list, and isLoad starts
        /// false.
        /// </summary>
        private COtherXMLParser()
        {
            MemEncypt = new EncyptUtil();
            MemSkillData = new List<CSkillData>();
            MemMonsterData = new List<CMonsterData>();
            MemEffectData = new List<CEffectData>();
            MemEffectTextKeyData = new List<CEffectTextKeyData>();
            MemBattleSoundData = new List<CBattleSoundData>();
            MemSummonData = new List<CSummonData>();
            MemExpData = new List<CExpData>();
            MemExpBase = new List<CBaseItem>();
            MemCharacterData = new List<CCharacterData>();
            MemItemData = new Dictionary<int, CBaseItem>();
            MemCardData = new Dictionary<int, CBaseCard>();
            MemShopData = new List<CShopData>();
            MemCardDesignData = new List<CCardDesignItem>();
            MemBuffData = new List<CBuffData>();
            MemBuffBaseData = new List<CBuffBaseData>();
            MemCashShopData = new List<CCashShopData>();
            MemHelpImgData = new List<CHelpImgeLoadData>();
            MemMercenaryBase = new List<CMercenaryBase>();
            MemCardEnchant = new List<CCardEnchant>();
            MemAchievement = new List<CAchievement>();
            MemRequest = new List<CRequest>();
            MemHiddenRequest = new List<CHiddenRequest>();
            MemTeamBuff = new List<CTeamBuff>();
            MemPassiveSkill = new List<CPassiveSkill>();
            MemItemBuff = new List<CItemBuff>();
            MemEffectSizeData = new List<CEffectSizeData>();
            MemAttendance = new List<CAttendance>();
            MemErrCodeList = new Dictionary<string, string>();
            MemScenarioList = new List<CScenarioData>();
            MemVirtualFriendData = new List<CVirtualFriendData>();
            MemCashEventData = new List<CCashEventData>();
            MemCouponData = new List<CCouponData>();
            MemTowerOfGhosts = new List<CTowerOfGhostsData>();
            MemMissionRewardDataList = new Dictionary<eMISSION_REWARD_TYPE, List<CMissionRewardData>>();
            MemEquipCollectionDataList = new List<CEquipCollectionData>();
            MemTitleInfoDataList = new List<CTitleInfoData>();
            MemFameInfoDataList = new List<CFameInfoData>();
            Mem30EventCardDataList = new List<C30EventCardData>();
            Mem30EventCardBonusDataList = new List<C30EventCardBonusRewardData>();
            MemGlitteringBoxDataList = new List<CGlitteringBoxData>();
            isLoad = false;
        }

        /// <summary>
        /// Creates the instance on the first read and returns the same object on every later read.
        /// </summary>
        public static COtherXMLParser GetInstance
        {
            get
            {
                if (Instance == null)
                {
                    Instance = new COtherXMLParser();
                }
                return Instance;
            }
        }

        /// <summary>
        /// Empties every table, including the effect lists that LoadEffectXml fills and the mission
        /// reward dictionary. LoadXml calls this first, which lets Load run again without doubling
        /// rows and keeps the five Add calls on MemMissionRewardDataList from throwing
        /// ArgumentException for a key that already exists.
        /// </summary>
        public void Clear()
        {
            MemAttendance.Clear();
            MemSkillData.Clear();
            MemMonsterData.Clear();
            MemEffectData.Clear();
            MemEffectTextKeyData.Clear();
            MemBattleSoundData.Clear();
            MemSummonData.Clear();
            MemExpData.Clear();
            MemExpBase.Clear();
            MemCharacterData.Clear();
            MemItemData.Clear();
            MemCardData.Clear();
            MemCardDesignData.Clear();
            MemShopData.Clear();
            MemBuffData.Clear();
            MemBuffBaseData.Clear();
            MemCashShopData.Clear();
            MemHelpImgData.Clear();
            MemMercenaryBase.Clear();
            MemCardEnchant.Clear();
            MemAchievement.Clear();
            MemRequest.Clear();
            MemHiddenRequest.Clear();
            MemTeamBuff.Clear();
            MemPassiveSkill.Clear();
            MemItemBuff.Clear();
            MemErrCodeList.Clear();
            MemScenarioList.Clear();
            MemVirtualFriendData.Clear();
            MemCashEventData.Clear();
            MemCouponData.Clear();
            MemTitleInfoDataList.Clear();
            MemEquipCollectionDataList.Clear();
            MemMissionRewardDataList.Clear();
            MemEffectSizeData.Clear();
            MemTowerOfGhosts.Clear();
            MemFameInfoDataList.Clear();
            Mem30EventCardDataList.Clear();
            Mem30EventCardBonusDataList.Clear();
            MemGlitteringBoxDataList.Clear();
        }

        /// <summary>
        /// Load OtherXMLData
        /// </summary>
        /// <returns>load progress (0 ~ 1)</returns>
        public float Load()
        {
            // First half of the progress: the OtherData bundle result scaled into 0..0.5. Example:
            // a result of 0.6 gives 0.3, which is below 0.5, so 0.3 is returned and nothing is
            // parsed yet.
            var LoadPercen = MemAssetUIData.Load("OtherData", Application.persistentDataPath + "/Assets/Data/", "Data")*0.5f;
            // Only a full first result (1.0, giving 0.5) passes this test, so the EffectData
            // bundle is not asked for until the OtherData bundle reports completion.
            if (0.5f > LoadPercen)
            {
                return LoadPercen;
            }
            // Second half added on top. Example: a complete first bundle (0.5) plus an EffectData
            // result of 0.4 gives 0.5 + 0.2 = 0.7, which is returned; Load has to be called again
            // to make more progress.
            LoadPercen += MemAssetUIData.Load("EffectData", Application.persistentDataPath + "/Assets/Data/", "Data")*0.5f;
            if (1.0f > LoadPercen)
            {
                return LoadPercen;
            }
            // Reached only when both scaled parts sum to 1.0. LoadXml must run before
            // LoadEffectXml because its Clear call also empties the effect lists; in the other
            // order the effect rows would be wiped right after being read.
            LoadXml();
            LoadEffectXml();
            // 언어에 맞는 스트링값 설정
            SetTextDataToLanguage();
            // Every call that gets here reads both data files and localizes again, so repeated
            // calls after completion redo the whole parse each time.
            return 1.0f;
        }

        private bool LoadEffectXml()
        {
            // FileMode.Open throws FileNotFoundException when the file is absent, and that
            // exception passes out through Load. The BinaryReader below uses the default UTF-8
            // encoding, unlike the UTF-16 reader in LoadXml, so the strings in each file must be
            // written with the matching encoding.
            var fs = new FileStream(Application.persistentDataPath + "/Assets/Data/EffectData.bytes", FileMode.Open);
            var br = new BinaryReader(fs);
            if (br == null)
                return false;
            // Three sections follow in fixed order (effects, effect text keys, effect sizes), each
            // starting with an Int32 row count. The stream carries no field names, so the fields
            // of each row must be read in exactly the order they were written.
            var count = br.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var data = new CEffectData();
                data.MemEffectName = br.ReadString();
                // The effect type is stored as a UInt32 and converted to the enum through int, so
                // the writer must use a four-byte unsigned value here.
                data.MemEffectType = (CEffectData.eEffectType)((int)br.ReadUInt32());
                data.MemEndDummyName = br.ReadString();
                data.MemSkillCode = br.ReadInt32();
                data.MemStartDummyName = br.ReadString();
                data.MemRotation = br.ReadBoolean();
                data.MemSndID = br.ReadInt32();
                data.MemHitDummyName = br.ReadString();
                MemEffectData.Add(data);
            }
            // Second section: effect text keys, matched later by GetEffectTextKeyData on skill
            // code alone or on skill code plus category.
            count = br.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var data = new CEffectTextKeyData();
                data.MemHighSkillCode = br.ReadInt32();
                data.MemParameter = (CEffectTextKeyData.eTextKeyCatagory)br.ReadInt32();
                data.MemUseSkillName = br.ReadString();
                data.MemSoundID = br.ReadInt32();
                MemEffectTextKeyData.Add(data);
            }
            // Third section: a one-byte scale type and a float scale per row; GetEffectSizeData
            // returns the first row for a given type.
            count = br.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var data = new CEffectSizeData();
                data.MemScaleType = br.ReadByte();
                data.MemScaleValue = br.ReadSingle();
                MemEffectSizeData.Add(data);
            }
            br.Close();
            fs.Dispose();
            fs.Close();
            // Reached after all three sections; a file cut short makes the reader throw
            // EndOfStreamException partway through, and that exception leaves this method without
            // a return value.
            return true;
        }

        /// <summary>
        /// xml을 읽어드림
        /// </summary>
        /// <returns>불값</returns>
        private bool LoadXml()
        {
            // Scratch holder for the optional skill and passive codes of monsters, characters and
            // mercenaries; a code of zero marks an empty slot and is not added to any list.
            ushort passiveskillcode_ = 0;
            // Empties every table, the effect lists included, so each load starts from nothing and
            // the mission reward keys can be added again.
            Clear();
            var fs = new FileStream(Application.persistentDataPath + "/Assets/Data/OtherData.bytes", FileMode.Open);
            // Strings here are length-prefixed UTF-16 (Encoding.Unicode). Most are passed through
            // DescryptString and parsed with Convert, so text that does not parse, such as letters
            // in a numeric column, throws FormatException and stops the whole load.
            var br = new BinaryReader(fs, Encoding.Unicode);
            if (br == null)
                return false;

            // Section 1, skills: 24 string fields per row in this exact order; any change to the
            // column order on the writing side must be mirrored here, or every later field and
            // section is read out of place.
            var count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CSkillData();
                data.MemBuffCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                // Enum fields are parsed as integers and then cast; a number with no named enum
                // member still casts without error and is stored as that number.
                data.MemCompare = (CSkillData.eSkillCompare)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDamageMin = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDamageMax = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemImageNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                // Convert.ToSingle on a string parses with the current culture, so the decimal
                // separator in the stored text has to suit the culture of the running device.
                data.MemIncreaseactTime = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemSkillAnimationType = MemEncypt.DescryptString(br.ReadString());
                data.MemSkillCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemSkillKind = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemSkillName = MemEncypt.DescryptString(br.ReadString());
                data.MemSkillText = MemEncypt.DescryptString(br.ReadString());
                // Convert.ToByte throws OverflowException for values outside 0..255, so these
                // target fields must hold small numbers in the data.
                data.MemTargetScope = (CSkillData.eTargetScope)Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemTargetTeam = (CSkillData.eTargetTeam)Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemTargetType = (CSkillData.eTargetType)Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemSoundID = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemProbSucesee = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevelMultiple = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCriticalProb = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCriticalMultiple = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemAccuracyProb = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDummyDestName = MemEncypt.DescryptString(br.ReadString());
                data.MemSpecialPoint = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemAggro = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemAniCamera = MemEncypt.DescryptString(br.ReadString());
                MemSkillData.Add(data);
            }
            // Section 2, monsters, later looked up by MemId in GetMonsterData and localized by the
            // same id.
            count = br.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var data = new CMonsterData();
                data.MemId = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemName = MemEncypt.DescryptString(br.ReadString());
                data.MemTargetType = (CMonsterData.eTargetType)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCreateName = MemEncypt.DescryptString(br.ReadString());
                data.MemScale = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemMaterial = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDieSnd = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemHp = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                // Both code lists are created fresh for each row before the optional codes are
                // read into them.
                data.MemSkillList = new List<ushort>();
                data.MemPassiveList = new List<ushort>();
                data.MemGeneralSkill = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                // Four optional codes follow: the first two go to MemSkillList and the last two to
                // MemPassiveList, and zeros are skipped. Example: codes 12, 0, 30, 0 give
                // MemSkillList {12} and MemPassiveList {30}.
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (0 < passiveskillcode_)
                {
                    data.MemSkillList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (0 < passiveskillcode_)
                {
                    data.MemSkillList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (0 < passiveskillcode_)
                {
                    data.MemPassiveList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (0 < passiveskillcode_)
                {
                    data.MemPassiveList.Add(passiveskillcode_);
                }
                data.MemIncreaseAct = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemBossFlag = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemAttack = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDefense = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemMissProb = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemIconNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemJobCode = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemScaleType = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemAttribute = (eCharAttribute)Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                MemMonsterData.Add(data);
            }
            // Section 3, experience per level: the rank list length is a raw Int32 in the stream,
            // not an encrypted string, and that many encrypted UInt64 values follow.
            count = br.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var data = new CExpData();
                data.MemLevel = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                // Parsed as UInt64, so the stored experience text may exceed the int range but
                // must not be negative, or Convert.ToUInt64 throws OverflowException.
                data.MemCharacterExp = Convert.ToUInt64(MemEncypt.DescryptString(br.ReadString()));
                var MercenaryList = br.ReadInt32();
                for (var j = 0; j < MercenaryList; j++)
                {
                    data.MemMercenaryRankList.Add(Convert.ToUInt64(MemEncypt.DescryptString(br.ReadString())));
                }
                data.MemActionKeyMax = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemBattleKeyMax = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                MemExpData.Add(data);
            }
            // Section 4, characters: four optional codes go into MemSkillList, then four more into
            // MemPassiveList, each zero skipped. Example: codes 5, 6, 0, 0, 9, 0, 0, 0 give skills
            // {5, 6} and passives {9}.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CCharacterData();
                data.MemSkillList = new List<ushort>();
                data.MemPassiveList = new List<ushort>();
                data.MemPuIncreaseAct = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemGeneralSkill = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemSkillList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemSkillList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemSkillList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemSkillList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemPassiveList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemPassiveList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemPassiveList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemPassiveList.Add(passiveskillcode_);
                }
                data.MemSpecialSkill = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemBigUINumber = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCharacterCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCharacterName = MemEncypt.DescryptString(br.ReadString());
                data.MemFileName = MemEncypt.DescryptString(br.ReadString());
                data.MemSmallUINumber = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemSkillMotionSnd = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDieSnd = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemHP = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemAttack = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDefense = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemMissProb = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemIncreaseSpecialAct = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevelHp = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevelDefense = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevelAttack = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemAttribute = (eCharAttribute)Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemAttributeValue = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemDungeonScale = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemScaleType = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemJobTalk = MemEncypt.DescryptString(br.ReadString());
                // MemJobExplain is read as a plain string without DescryptString;
                // SetTextDataToLanguage replaces it with localized text afterwards.
                data.MemJobExplain = br.ReadString();
                MemCharacterData.Add(data);
            }
            // Section 5, items. Each record starts with a raw Int32 key. The decrypted item type
            // then chooses the concrete class and which type-specific fields follow, and the
            // common fields come last.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CBaseItem();
                // This raw value is the dictionary key that GetItemData looks up.
                int itemcode = br.ReadInt32();
                var itemType = (CBaseItem.eItemType)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                // Item types other than EQUIP, CONSUME and ETC read no extra fields and keep the
                // plain CBaseItem created above.
                switch (itemType)
                {
                    case CBaseItem.eItemType.EQUIP:
                        // The equipment sub-type chooses the concrete class; sub-types not listed
                        // fall back to CEquipItem.
                        CBaseItem.eEquipType equipType = (CBaseItem.eEquipType)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        switch (equipType)
                        {
                            case CBaseItem.eEquipType.ARMOR:
                                data = new CArmorItem();
                                break;

                            case CBaseItem.eEquipType.HELMET:
                                data = new CHelmetItem();
                                break;

                            case CBaseItem.eEquipType.BOOTS:
                                data = new CBootsItem();
                                break;

                            case CBaseItem.eEquipType.FACE:
                                data = new CFaceItem();
                                break;

                            case CBaseItem.eEquipType.HAIR:
                                data = new CHairItem();
                                break;

                            case CBaseItem.eEquipType.LAYERED:
                                data = new CLayeredItem();
                                break;

                            case CBaseItem.eEquipType.WEAPON:
                                data = new CWeaponItem();
                                break;

                            default:
                                data = new CEquipItem();
                                break;
                        }
                        // The cast relies on every class chosen above deriving from CEquipItem.
                        // The 17 fields below, 16 stats and options plus the 3D name, must match
                        // the order on the writing side.
                        CEquipItem equipItem = data as CEquipItem;
                        equipItem.MemEquipStats.MemGrade = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemAttack = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemDefence = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemPlusAttack = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemPlusDefence = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemHp = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemHit = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemEva = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemMov = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemCritical = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemCriticalMultiple = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemEnchantAttack = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemEnchanDefence = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemItem3DName = MemEncypt.DescryptString(br.ReadString());
                        equipItem.MemEquipStats.MemOption1 = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemOption2 = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        equipItem.MemEquipStats.MemOption3 = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        // Stores the sub-type read at the start of this block, so callers can tell
                        // equipment kinds apart without checking the concrete class.
                        equipItem.MemEquipType = equipType;
                        break;

                    case CBaseItem.eItemType.CONSUME:
                        // The consumable sub-type chooses between the insert, uninsert and plain
                        // consumable classes; any other value falls back to CConsumeItem.
                        CBaseItem.eConsumeType consumeType = (CBaseItem.eConsumeType)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        switch (consumeType)
                        {
                            case CBaseItem.eConsumeType.INSERT_CONSUME:
                                data = new CInsertConsumeItem();
                                break;
                            case CBaseItem.eConsumeType.UNINSERT_CONSUME:
                                data = new CUnInsertConsumeItem();
                                break;
                            default:
                                data = new CConsumeItem();
                                break;
                        }
                        // The cast relies on each class chosen above deriving from CConsumeItem.
                        CConsumeItem consumeItem = data as CConsumeItem;
                        consumeItem.MemConsumeKind = (CBaseItem.eConsumeKind)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                        consumeItem.MemUseItemEffect = MemEncypt.DescryptString(br.ReadString());
                        consumeItem.MemUseItemEffectDummy = MemEncypt.DescryptString(br.ReadString());
                        consumeItem.MemUseItemEffect = MemEncypt.DescryptString(br.ReadString());
                        // The buff list length is a raw Int32, followed by that many encrypted
                        // buff codes; a zero length reads nothing.
                        var buffCount = br.ReadInt32();
                        for (var j = 0; j < buffCount; j++)
                        {
                            consumeItem.MemBuffSolveIList.Add(Convert.ToInt32(MemEncypt.DescryptString(br.ReadString())));
                        }
                        consumeItem.MemConsumeType = consumeType;
                        break;

                    case CBaseItem.eItemType.ETC:
                        // An empty decrypted string means no ETC sub-type and leaves NONE, which
                        // avoids calling Convert.ToInt32 on empty text, where it would throw
                        // FormatException.
                        string etcTypeString = MemEncypt.DescryptString(br.ReadString());
                        CBaseItem.eEtcType etcType = CBaseItem.eEtcType.NONE;
                        if (etcTypeString != string.Empty)
                        {
                            etcType = (CBaseItem.eEtcType)Convert.ToInt32(etcTypeString);
                        }
                        switch (etcType)
                        {
                            case CBaseItem.eEtcType.INGREDIENT:
                                data = new CIngredientItem();
                                break;
                            case CBaseItem.eEtcType.QUEST:
                                data = new CQuestItem();
                                break;
                            case CBaseItem.eEtcType.ENCHANT:
                                data = new CEnchantItem();
                                break;
                            case CBaseItem.eEtcType.CARDDESIGN:
                                data = new CCardDesignItem();
                                break;
                            case CBaseItem.eEtcType.GACHAITEM:
                                data = new CGachaItem();
                                break;
                            case CBaseItem.eEtcType.GACHACARD:
                                data = new CGachaCard();
                                break;
                            case CBaseItem.eEtcType.REVIVAL:
                                data = new RevivalItem();
                                break;
                            case CBaseItem.eEtcType.HIDDENREQUEST:
                                data = new CEtcItem();
                                break;
                            default:
                                data = new CEtcItem();
                                break;
                        }
                        // The cast relies on every class chosen above deriving from CEtcItem.
                        CEtcItem etcItem = data as CEtcItem;
                        etcItem.MemEtcType = etcType;
                        break;
                }
                // Common fields, read for every item type after the type-specific block; their
                // position in the stream depends on how many type-specific fields came before.
                data.MemBuyProceeds = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                // The description is read raw, without DescryptString, and is later replaced by
                // SetTextDataToLanguage.
                data.MemExplan = br.ReadString();
                // Convert.ToBoolean on a string accepts only true or false text in any letter case
                // and throws FormatException for other text such as 1 or 0.
                data.MemItemBelong = Convert.ToBoolean(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemBunch = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemdeal = Convert.ToBoolean(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemDismantle = Convert.ToBoolean(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemLowRankCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemName = MemEncypt.DescryptString(br.ReadString());
                data.MemItemSale = Convert.ToBoolean(MemEncypt.DescryptString(br.ReadString()));
                // The item type stored here is read to keep the stream position right, but the
                // line just before storage sets MemItemType again from the value read at the start
                // of the record.
                data.MemItemType = (CBaseItem.eItemType)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemJobCode = MemEncypt.DescryptString(br.ReadString());
                data.MemLimitsType = (CBaseItem.eLimitsType)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemSaleProceeds = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemShopCode = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemUINumber = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemUseLevel = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemShopTab = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemType = itemType;
                // Indexer assignment, so a repeated key replaces the earlier item where Add would
                // throw.
                MemItemData[itemcode] = data;
            }
            // Section 6, NPC shop rows; the explanation is read raw, and it keeps its file value
            // because localization does not touch this table.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CShopData();
                data.MemItemCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemNpcCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemShopCode = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemShopKind = (CShopData.eShopItemKind)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemExplain = br.ReadString();
                MemShopData.Add(data);
            }
            // Section 7, cash shop rows; the explanation is read raw, and explanation, bonus count
            // and event text are replaced later by localization.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CCashShopData();
                data.MemShopCode = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemNpcCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemShopKind = (CCashShopData.eShopItemKind)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemExplain = br.ReadString();
                data.MemIndex = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCount = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemOption = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemBonusCount = MemEncypt.DescryptString(br.ReadString());
                data.MemEventType = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemEventText = MemEncypt.DescryptString(br.ReadString());
                MemCashShopData.Add(data);
            }
            // Section 8, buffs: the fields are read into locals in stream order and passed to the
            // CBuffData constructor, whose parameter order differs from the stream order, so
            // reorder them with care.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                int Key = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                int BUFFCODE = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                string STAT = MemEncypt.DescryptString(br.ReadString());
                string BUFFTYPE = MemEncypt.DescryptString(br.ReadString());
                int ICON = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                float VALUE = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                float KEEPTIME = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                float ASSAULTTIME = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                float PROBABILITY = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                var async_ = Convert.ToBoolean(MemEncypt.DescryptString(br.ReadString()));
                var compare_ = (CBuffData.eSkillCompare)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                MemBuffData.Add(new CBuffData(BUFFCODE, ICON, BUFFTYPE, STAT, KEEPTIME, ASSAULTTIME, VALUE, PROBABILITY, Key, async_, compare_));
            }
            // Section 9, buff bases: the level array length is a raw Int32 and each level holds
            // four floats. MemLevelDataSize is a separate value stored after the array and is not
            // derived from the array length.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CBuffBaseData();
                data.MemBuffBaseCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemBuffBaseName = MemEncypt.DescryptString(br.ReadString());
                data.MemBuffBaseType = (CBuffBaseData.eBUFFTYPE)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                int size = br.ReadInt32();
                // The array is sized from the raw count; a count of zero gives an empty array and
                // no level rows are read.
                data.MemBuffLevelDataList = new CBuffBaseLevelData[size];
                for (int j = 0; j < size; j++)
                {
                    data.MemBuffLevelDataList[j] = new CBuffBaseLevelData();
                    data.MemBuffLevelDataList[j].MemKeepTime = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                    data.MemBuffLevelDataList[j].MemProbability = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                    data.MemBuffLevelDataList[j].MemRegularTime = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                    data.MemBuffLevelDataList[j].MemValue = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                }
                data.MemLevelDataSize = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemBuffEffect = MemEncypt.DescryptString(br.ReadString());
                MemBuffBaseData.Add(data);
            }
            // Section 10, help pages: a window name and its text, matched later by the exact
            // window name string.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CHelpImgeLoadData();
                data.MemHelpWinName = MemEncypt.DescryptString(br.ReadString());
                data.MemHelpText = MemEncypt.DescryptString(br.ReadString());
                MemHelpImgData.Add(data);
            }
            // Section 11, mercenaries: two optional skill codes follow MemGeneralAttack and two
            // optional passive codes follow the enchant stats, zeros skipped each time.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CMercenaryBase();
                data.MemSkillList = new List<ushort>();
                data.MemPassiveSkill = new List<ushort>();
                data.MemId = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemName = MemEncypt.DescryptString(br.ReadString());
                data.MemTargetType = (eTargetType)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCreateName = MemEncypt.DescryptString(br.ReadString());
                data.MemScale = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemTownScale = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemMaterial = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDieSnd = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemHp = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemGeneralAttack = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemSkillList.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemSkillList.Add(passiveskillcode_);
                }
                data.MemSpecialSkill = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemIncreaseAct = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemTextureNumber = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemAttack = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDefense = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemMissProb = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemRank = (eMercenartRank)Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemAttribute = (eCharAttribute)Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemAttributeValue = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevelHP = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevelDefense = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemEnchantHP = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemEnchantDefense = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemEnchantAttack = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemPassiveSkill.Add(passiveskillcode_);
                }
                passiveskillcode_ = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                if (passiveskillcode_ != 0)
                {
                    data.MemPassiveSkill.Add(passiveskillcode_);
                }
                data.MemcharHeight = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemSaleProceeds = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevelAttack = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemJobCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemInvenHeight = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemScaleType = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemGaChaScale = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemGaChaHeight = Convert.ToSingle(MemEncypt.DescryptString(br.ReadString()));
                data.MemLimitHp = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLimitAttack = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLimitDefence = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemConcept = MemEncypt.DescryptString(br.ReadString());
                MemMercenaryBase.Add(data);
            }
            // Section 12, card enchant rows. Their order matters because GetCardChantPercent
            // indexes this list by position, while GetCardEnchantExpense searches by rank and
            // enchant level.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CCardEnchant();
                data.MemCardRank = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCardEnchant = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemExpense = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemPercent = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemPoint = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                MemCardEnchant.Add(data);
            }
            // Section 13, achievements, looked up by MemCode and localized by the same code.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CAchievement();
                data.MemName = MemEncypt.DescryptString(br.ReadString());
                data.MemCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemNextCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemType = (eAchievementType)Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemSuccessValue = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemIndemnificationType = (eAchievementIndemnificationType)Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemIndemnification = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDayType = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemCreateAdd = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemIcon = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                MemAchievement.Add(data);
            }
            // Section 14, request data per level; GetRequest returns the first row for a level.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CRequest();
                data.MemLevel = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevelUpGold = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemFriendship = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemActinfPower = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemFightingPower = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemGold = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemSoulStone = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemMaterialCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemMaterialCount = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemMultiCount = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                MemRequest.Add(data);
            }
            // Section 15, hidden requests keyed by item code; the reward text is replaced by
            // localization.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CHiddenRequest();
                data.MemItemCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTerms = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemReward = MemEncypt.DescryptString(br.ReadString());
                MemHiddenRequest.Add(data);
            }
            // Section 16, team buffs: each row carries exactly eight values, appended to
            // MemValueList in stream order, so MemValueList[0] through [7] match the eight stored
            // columns.
            count = br.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var data = new CTeamBuff();
                data.MemPK = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTitle = MemEncypt.DescryptString(br.ReadString());
                data.MemType = (CTeamBuff.eTeamBuffType)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemValueList.Add(Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString())));
                data.MemValueList.Add(Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString())));
                data.MemValueList.Add(Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString())));
                data.MemValueList.Add(Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString())));
                data.MemValueList.Add(Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString())));
                data.MemValueList.Add(Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString())));
                data.MemValueList.Add(Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString())));
                data.MemValueList.Add(Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString())));
                data.MemPassiveCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                MemTeamBuff.Add(data);
            }
            // After the rows from the data, one extra entry with type NONE and passive code 1 is
            // appended. GetTeamBuffasPassiveCode(1) finds it unless an earlier row from the data
            // has passive code 1, and its MemPK is not set here.
            CTeamBuff teambuff = new CTeamBuff();
            teambuff.MemType = CTeamBuff.eTeamBuffType.NONE;
            teambuff.MemPassiveCode = 1;
            MemTeamBuff.Add(teambuff);
            // Section 17, passive skills, looked up by MemCode; name, text and buff text are
            // replaced by localization.
            count = br.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var data = new CPassiveSkill();
                data.MemCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemName = MemEncypt.DescryptString(br.ReadString());
                data.MemPassiveType = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemTargetTeam = (CPassiveSkill.eTargetTeam)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTargetScope = (CPassiveSkill.eTargetScope)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCompare = (CPassiveSkill.eSkillCompare)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemValue = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevelMultiple = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemImageNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemPassiveText = MemEncypt.DescryptString(br.ReadString());
                data.MemBuffCode = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemBuffText = MemEncypt.DescryptString(br.ReadString());
                MemPassiveSkill.Add(data);
            }
            // Section 18, item buffs: lookups go by MemPk, while localization goes by MemCode.
            count = br.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var data = new CItemBuff();
                data.MemPk = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemType = (CItemBuff.eItemBuffType)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemPrice = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemName = MemEncypt.DescryptString(br.ReadString());
                MemItemBuff.Add(data);
            }
            // Section 19, attendance rows, handed out as the whole list by GetAttendanceData.
            count = br.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var data = new CAttendance();
                data.MemType = (ATTENDANCE_CHECK_TYPE)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemWork = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemIconNumber = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTextData = MemEncypt.DescryptString(br.ReadString());
                MemAttendance.Add(data);
            }
            // Section 20, error codes: the first row for each packet name is kept, and later rows
            // with the same name are read and dropped, so the stream position stays correct.
            count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var data = new CErrCodeList();
                data.MemErrPacket = MemEncypt.DescryptString(br.ReadString());
                data.MemManual = MemEncypt.DescryptString(br.ReadString());
                if (!MemErrCodeList.ContainsKey(data.MemErrPacket))
                {
                    MemErrCodeList.Add(data.MemErrPacket, data.MemManual);
                }
            }
            // Section 21, scenario talk rows; name and talk text are replaced by localization
            // before the list is passed to CScenarioManager.
            count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var data = new CScenarioData();
                data.MemQuestNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemDungeonNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemScenarioSpot = (CScenarioData.eScenarioSpot)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTalkNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTalkTargetImage = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTalkDirection = (CScenarioData.eTalkDirection)Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTalkText = MemEncypt.DescryptString(br.ReadString());
                data.MemDirectCamera = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemName = MemEncypt.DescryptString(br.ReadString());
                MemScenarioList.Add(data);
            }
            // Section 22, virtual friends, looked up by soldier code.
            count = br.ReadInt32();
            for (int i = 0; count > i; i++)
            {
                var data = new CVirtualFriendData();
                data.MemSoldierDay = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemSoldierCode = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemLevel = Convert.ToByte(MemEncypt.DescryptString(br.ReadString()));
                data.MemEnchant = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemSlot = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                MemVirtualFriendData.Add(data);
            }
            // Section 23, cash events: six text fields plus three item numbers; MemCOST is read
            // here and is not replaced by localization.
            count = br.ReadInt32();
            for (int i = 0; count > i; i++)
            {
                var data = new CCashEventData();
                data.MemEventType = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTitleText = MemEncypt.DescryptString(br.ReadString());
                data.MemSubTitle = MemEncypt.DescryptString(br.ReadString());
                data.MemEventTerm = MemEncypt.DescryptString(br.ReadString());
                data.MemProvision = MemEncypt.DescryptString(br.ReadString());
                data.MemCOST = MemEncypt.DescryptString(br.ReadString());
                data.MemItemOneNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemOneText = MemEncypt.DescryptString(br.ReadString());
                data.MemItemTwoNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemTwoText = MemEncypt.DescryptString(br.ReadString());
                data.MemItemThreeNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemThreeText = MemEncypt.DescryptString(br.ReadString());
                MemCashEventData.Add(data);
            }
            // Section 24, coupons, looked up and localized by category.
            count = br.ReadInt32();
            for (var i = 0; count > i; i++)
            {
                var data = new CCouponData();
                data.MemCategory = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemIconNember = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCouponTitle = MemEncypt.DescryptString(br.ReadString());
                data.MemCouponExplain = MemEncypt.DescryptString(br.ReadString());

                MemCouponData.Add(data);
            }
            // Section 25, tower floors: GetTowerOfGhostData indexes this list by position, while
            // localization looks rows up by MemNumber.
            count = br.ReadInt32();
            for (var i = 0; count > i; i++)
            {
                var data = new CTowerOfGhostsData();
                data.MemNumber = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemImgNumber = Convert.ToUInt16(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemText = MemEncypt.DescryptString(br.ReadString());

                MemTowerOfGhosts.Add(data);
            }
            // Section 26, mission rewards. The five keys are added before any row is read; this
            // depends on Clear having run, because Dictionary.Add throws on a key that already
            // exists.
            var MissionRewardDataCount = br.ReadInt32();
            MemMissionRewardDataList.Add(eMISSION_REWARD_TYPE.ACCESS, new List<CMissionRewardData>());
            MemMissionRewardDataList.Add(eMISSION_REWARD_TYPE.LEVEL, new List<CMissionRewardData>());
            MemMissionRewardDataList.Add(eMISSION_REWARD_TYPE.DUNGEON, new List<CMissionRewardData>());
            MemMissionRewardDataList.Add(eMISSION_REWARD_TYPE.AccrueCash, new List<CMissionRewardData>());
            MemMissionRewardDataList.Add(eMISSION_REWARD_TYPE.UsedCash, new List<CMissionRewardData>());
            for (var i = 0; MissionRewardDataCount > i; i++)
            {
                var data = new CMissionRewardData();
                data.MemID = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));

                // Type codes map as follows: "1" to LEVEL, "2" to DUNGEON, "3" to AccrueCash, "4"
                // to UsedCash. Any other text, "0" or empty included, becomes ACCESS, so every row
                // lands in one of the five lists created above.
                switch (MemEncypt.DescryptString(br.ReadString()))
                {
                    case "1":
                        data.MemType = eMISSION_REWARD_TYPE.LEVEL;
                        break;

                    case "2":
                        data.MemType = eMISSION_REWARD_TYPE.DUNGEON;
                        break;

                    case "3":
                        data.MemType = eMISSION_REWARD_TYPE.AccrueCash;
                        break;

                    case "4":
                        data.MemType = eMISSION_REWARD_TYPE.UsedCash;
                        break;

                    default:
                        data.MemType = eMISSION_REWARD_TYPE.ACCESS;
                        break;
                }

                data.MemText = MemEncypt.DescryptString(br.ReadString());
                data.MemItem00 = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemCount00 = MemEncypt.DescryptString(br.ReadString());
                // A stored count of "0" becomes an empty string, so an empty count stands for
                // zero; the matching item code is kept as read. The same rule applies to the next
                // two slots.
                if (data.MemItemCount00.Equals("0"))
                {
                    data.MemItemCount00 = string.Empty;
                }

                data.MemItem01 = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemCount01 = MemEncypt.DescryptString(br.ReadString());
                if (data.MemItemCount01.Equals("0"))
                {
                    data.MemItemCount01 = string.Empty;
                }

                data.MemItem02 = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemItemCount02 = MemEncypt.DescryptString(br.ReadString());
                if (data.MemItemCount02.Equals("0"))
                {
                    data.MemItemCount02 = string.Empty;
                }
                // This indexer cannot miss, because MemType always holds one of the five keys
                // added above.
                MemMissionRewardDataList[data.MemType].Add(data);
            }
            // Section 27, equipment collections: unlike the other nested counts, the item code
            // list length is an encrypted string parsed with Convert.ToInt32, not a raw Int32.
            var equipcollectioncount = br.ReadInt32();
            for (var i = 0; i < equipcollectioncount; i++)
            {
                var data = new CEquipCollectionData();
                data.MemID = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemTitle = MemEncypt.DescryptString(br.ReadString());
                data.MemRewardIconNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemRewardCount = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                var listcount = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                for (var j = 0; listcount > j; j++)
                {
                    var equipcode_ = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                    data.MemItemCodeList.Add(equipcode_);
                }
                MemEquipCollectionDataList.Add(data);
            }
            // Section 28, titles, looked up by MemCode; name, ability and condition text are
            // replaced by localization.
            int titleinfo = br.ReadInt32();
            for (var i = 0; titleinfo > i; i++)
            {
                var data = new CTitleInfoData();
                data.MemCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemName = MemEncypt.DescryptString(br.ReadString());
                data.MemAbilityText = MemEncypt.DescryptString(br.ReadString());
                data.MemConditionText = MemEncypt.DescryptString(br.ReadString());
                data.MemConditionValue = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemFame = MemEncypt.DescryptString(br.ReadString());
                data.MemPassiveCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                MemTitleInfoDataList.Add(data);
            }
            // Section 29, fame tiers, localized by their MemFame value.
            int fameinfocount = br.ReadInt32();
            for (var i = 0; fameinfocount > i; i++)
            {
                var data = new CFameInfoData();
                data.MemFame = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemAbilityText = MemEncypt.DescryptString(br.ReadString());
                data.MemPassiveCode = Convert.ToUInt32(MemEncypt.DescryptString(br.ReadString()));

                MemFameInfoDataList.Add(data);
            }
            // Section 30, event cards: for each card a raw Int32 reward count, then an image
            // number and a count string for each reward. GetthirtyEventCardDataList reaches cards
            // by position.
            int eventcardcount = br.ReadInt32();
            for (int i = 0; eventcardcount > i; i++)
            {
                var data = new C30EventCardData();
                var itemcount_ = br.ReadInt32();
                for (var j = 0; itemcount_ > j; j++)
                {
                    var rewarddata = new C30EventCardRewardData();
                    rewarddata.MemImageNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                    rewarddata.MemCount = MemEncypt.DescryptString(br.ReadString());
                    data.MemRewardDataList.Add(rewarddata);
                }
                Mem30EventCardDataList.Add(data);
            }
            // Section 31, bonus rewards for the event cards, each with a day string, an image
            // number and a count string.
            int eventbonuscount = br.ReadInt32();
            for (int i = 0; eventbonuscount > i; i++)
            {
                var data = new C30EventCardBonusRewardData();
                data.MemDay = MemEncypt.DescryptString(br.ReadString());
                data.MemImageNum = Convert.ToInt32(MemEncypt.DescryptString(br.ReadString()));
                data.MemCount = MemEncypt.DescryptString(br.ReadString());
                Mem30EventCardBonusDataList.Add(data);
            }
            br.Close();
            fs.Dispose();
            fs.Close();
            // Set only once every section has been parsed without an exception.
            isLoad = true;
            return true;
        }

        /// <summary>
        /// 스트링 매니저가 initialize되어야 로컬라이징되기 때문에 이 함수를 따로 빼서 호출하도록 한다.
        /// </summary>
        public void SetTextDataToLanguage()
        {
            //SkillData
            for (var i = 0; i < MemSkillData.Count; ++i)
            {
                // Every loop below follows one rule: the value from the text table replaces the
                // field, and a null or empty value becomes String.Empty. So the text read from the
                // data is discarded even when no translation exists, and this must run after
                // LoadXml and LoadEffectXml have filled the tables.
                var item = MemSkillData[i];
                stSkillTextData sttdata = COtherGameTextXml.GetInstance.GetSkillTextData(item.MemSkillCode);
                item.MemSkillName = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
                item.MemSkillText = string.IsNullOrEmpty(sttdata.MemText) == true ? String.Empty : sttdata.MemText;
            }

            //BuffData
            for (var i = 0; i < MemBuffData.Count; ++i)
            {
                var item = MemBuffData[i];
                // Buffs are matched by BUFFCODE, not by the row key passed to the CBuffData
                // constructor.
                stBuffTextData sttdata = COtherGameTextXml.GetInstance.GetBuffTextData(item.BUFFCODE);
                item.BUFFNAME = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
            }

            //BuffBaseData
            for (var i = 0; i < MemBuffBaseData.Count; ++i)
            {
                var item = MemBuffBaseData[i];
                // Buff base names are matched by MemBuffBaseCode; the level array and the other
                // fields are left as read.
                stBuffBaseTextData sttdata = COtherGameTextXml.GetInstance.GetBuffBaseTextData(item.MemBuffBaseCode);
                item.MemBuffBaseName = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
            }

            //BuffBaseData
            for (var i = 0; i < MemBuffBaseData.Count; ++i)
            {
                var item = MemBuffBaseData[i];
                stBuffBaseTextData sttdata = COtherGameTextXml.GetInstance.GetBuffBaseTextData(item.MemBuffBaseCode);
                item.MemBuffBaseName = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
            }

            //CharacterData
            for (var i = 0; i < MemCharacterData.Count; ++i)
            {
                var item = MemCharacterData[i];
                // Characters are matched by MemCharacterCode; MemJobExplain, which was read
                // without decryption, is replaced here.
                stCharacterTextData sttdata = COtherGameTextXml.GetInstance.GetCharacterTextData(item.MemCharacterCode);
                item.MemJobTalk = string.IsNullOrEmpty(sttdata.MemJobTalk) == true ? String.Empty : sttdata.MemJobTalk;
                item.MemJobExplain = string.IsNullOrEmpty(sttdata.MemJobExplain) == true ? String.Empty : sttdata.MemJobExplain;
            }

            //MonsterData
            for (var i = 0; i < MemMonsterData.Count; ++i)
            {
                var item = MemMonsterData[i];
                // Monsters are matched by MemId, the same id GetMonsterData searches on.
                stMonsterTextData sttdata = COtherGameTextXml.GetInstance.GetMonsterTextData(item.MemId);
                item.MemName = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
            }

            //MemMercenaryBase
            for (var i = 0; i < MemMercenaryBase.Count; ++i)
            {
                var item = MemMercenaryBase[i];
                // Mercenary name and concept are both replaced; stats are left as read.
                stMercenaryTextData sttdata = COtherGameTextXml.GetInstance.GetMercenaryTextData(item.MemId);
                item.MemName = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
                item.MemConcept = string.IsNullOrEmpty(sttdata.MemConcept) == true ? String.Empty : sttdata.MemConcept;

            }

            //BaseItemData
            foreach (var item in MemItemData.Values)
            {
                // Items are matched by the decrypted MemItemCode, which is read separately from
                // the raw dictionary key used by GetItemData.
                stBaseItemTextData sttdata = COtherGameTextXml.GetInstance.GetBaseItemTextData(item.MemItemCode);
                item.MemItemName = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
                item.MemExplan = string.IsNullOrEmpty(sttdata.MemExplan) == true ? String.Empty : sttdata.MemExplan;
            }

            //CashShopData
            for (var i = 0; i < MemCashShopData.Count; ++i)
            {
                var item = MemCashShopData[i];
                // Cash shop rows are matched by MemShopCode, and three fields are replaced,
                // including MemBonusCount.
                stCashShopTextData sttdata = COtherGameTextXml.GetInstance.GetCashShopTextData(item.MemShopCode);
                item.MemExplain = string.IsNullOrEmpty(sttdata.MemExplan) == true ? String.Empty : sttdata.MemExplan;
                item.MemBonusCount = string.IsNullOrEmpty(sttdata.MemBonus) == true ? String.Empty : sttdata.MemBonus;
                item.MemEventText = string.IsNullOrEmpty(sttdata.MemEventText) == true ? String.Empty : sttdata.MemEventText;
            }

            //HelpImgeLoadData
            for (var i = 0; i < MemHelpImgData.Count; ++i)
            {
                var item = MemHelpImgData[i];
                // Help pages are matched by window name string, not by number.
                stHelpImgListTextData sttdata = COtherGameTextXml.GetInstance.GetHelpImgListTextData(item.MemHelpWinName);
                item.MemHelpText = string.IsNullOrEmpty(sttdata.MemText) == true ? String.Empty : sttdata.MemText;
            }

            //Achievement
            for (var i = 0; i < MemAchievement.Count; ++i)
            {
                var item = MemAchievement[i];
                // Achievements are matched by MemCode; only the name is replaced.
                stAchievementTextData sttdata = COtherGameTextXml.GetInstance.GetAchievementTextData(item.MemCode);
                item.MemName = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
            }

            //HiddenRequest
            for (var i = 0; i < MemHiddenRequest.Count; ++i)
            {
                var item = MemHiddenRequest[i];
                // Hidden request reward text is matched by MemItemCode.
                stHiddenRequestTextData sttdata = COtherGameTextXml.GetInstance.GetHiddenRequestTextData(item.MemItemCode);
                item.MemReward = string.IsNullOrEmpty(sttdata.MemReward) == true ? String.Empty : sttdata.MemReward;
            }

            //MemHiddenRequest
            for (var i = 0; i < MemHiddenRequest.Count; ++i)
            {
                var item = MemHiddenRequest[i];
                stHiddenRequestTextData sttdata = COtherGameTextXml.GetInstance.GetHiddenRequestTextData(item.MemItemCode);
                item.MemReward = string.IsNullOrEmpty(sttdata.MemReward) == true ? String.Empty : sttdata.MemReward;
            }

            //TeamBuffData
            for (var i = 0; i < MemTeamBuff.Count; ++i)
            {
                var item = MemTeamBuff[i];
                // Includes the entry appended after the rows from the data, whose lookup uses
                // whatever MemPK it was created with.
                stTeamBuffTextData sttdata = COtherGameTextXml.GetInstance.GetTeamBuffTextData(item.MemPK);
                item.MemTitle = string.IsNullOrEmpty(sttdata.MemTitle) == true ? String.Empty : sttdata.MemTitle;
            }

            //PassiveSkillData
            for (var i = 0; i < MemPassiveSkill.Count; ++i)
            {
                var item = MemPassiveSkill[i];
                // Passive skills get name, description and buff text from the same lookup by
                // MemCode.
                stPassiveSkillTextData sttdata = COtherGameTextXml.GetInstance.GetPassiveSkillTextData(item.MemCode);
                item.MemName = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
                item.MemPassiveText = string.IsNullOrEmpty(sttdata.MemText) == true ? String.Empty : sttdata.MemText;
                item.MemBuffText = string.IsNullOrEmpty(sttdata.MemBuffText) == true ? String.Empty : sttdata.MemBuffText;
            }

            //ItemBuffData
            for (var i = 0; i < MemItemBuff.Count; ++i)
            {
                var item = MemItemBuff[i];
                // Item buffs are matched by MemCode here, not by MemPk, which GetItemBuff uses.
                stItemBuffTextData sttdata = COtherGameTextXml.GetInstance.GetItemBuffTextData(item.MemCode);
                item.MemName = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
            }

            //ErrCodeListTextData
            for (var i = 0; i < COtherGameTextXml.GetInstance.GetErrCodeTextDataList.Count; ++i)
            {
                // The direction is reversed here: the text table is walked, and only packet names
                // already loaded from the data are updated, so localization cannot add new error
                // codes.
                var item = COtherGameTextXml.GetInstance.GetErrCodeTextDataList[i];
                if (MemErrCodeList.ContainsKey(item.MemPacket) == false)
                {
                    continue;
                }
                MemErrCodeList[item.MemPacket] = string.IsNullOrEmpty(item.MemText) == true ? String.Empty : item.MemText;
            }

            for (var i = 0; i < MemScenarioList.Count; ++i)
            {
                var item = MemScenarioList[i];
                // Scenario rows are matched by quest number together with talk number, so one
                // quest's lines stay separate from another's.
                stScenarioListTextData sttdata = COtherGameTextXml.GetInstance.GetScenarioListTextData(item.MemQuestNum, item.MemTalkNum);
                item.MemName = string.IsNullOrEmpty(sttdata.MemNpcName) == true ? String.Empty : sttdata.MemNpcName;
                item.MemTalkText = string.IsNullOrEmpty(sttdata.MemText) == true ? String.Empty : sttdata.MemText;
            }
            // Called after the scenario rows carry localized names and talk text, so the manager
            // receives the final strings; each localization pass hands the list over again.
            CScenarioManager.GetInstance.SetTalkList(MemScenarioList);
            //CashEventData
            for (var i = 0; i < MemCashEventData.Count; ++i)
            {
                var item = MemCashEventData[i];
                // Cash events are matched by MemEventType; seven text fields are replaced, while
                // MemCOST and the item numbers keep their stored values.
                stCashEventGUI sttdata = COtherGameTextXml.GetInstance.GetCashEventTextData(item.MemEventType);
                item.MemTitleText = string.IsNullOrEmpty(sttdata.MemTitle) == true ? String.Empty : sttdata.MemTitle;
                item.MemSubTitle = string.IsNullOrEmpty(sttdata.MemText) == true ? String.Empty : sttdata.MemText;
                item.MemProvision = string.IsNullOrEmpty(sttdata.MemProvision) == true ? String.Empty : sttdata.MemProvision;
                item.MemEventTerm = string.IsNullOrEmpty(sttdata.MemEventTerm) == true ? String.Empty : sttdata.MemEventTerm;
                item.MemItemOneText = string.IsNullOrEmpty(sttdata.MemItemText00) == true ? String.Empty : sttdata.MemItemText00;
                item.MemItemTwoText = string.IsNullOrEmpty(sttdata.MemItemText01) == true ? String.Empty : sttdata.MemItemText01;
                item.MemItemThreeText = string.IsNullOrEmpty(sttdata.MemItemText02) == true ? String.Empty : sttdata.MemItemText02;
            }

            //CouponData
            for (var i = 0; i < MemCouponData.Count; ++i)
            {
                var item = MemCouponData[i];
                // Coupons are matched by MemCategory, the same key GetCouponData(uint) searches
                // on.
                stCouPonTextData sttdata = COtherGameTextXml.GetInstance.GetCouPonTextData(item.MemCategory);
                item.MemCouponTitle = string.IsNullOrEmpty(sttdata.MemName) == true ? String.Empty : sttdata.MemName;
                item.MemCouponExplain = string.IsNullOrEmpty(sttdata.MemExplan) == true ? String.Empty : sttdata.MemExplan;
            }

            for (var i = 0; i < MemTowerOfGhosts.Count; ++i)
            {
                var data = MemTowerOfGhosts[i];
                // Tower rows are matched by MemNumber, although GetTowerOfGhostData reaches them
                // by list position.
                stTowerOfGhostsTextData sttdata = COtherGameTextXml.GetInstance.GetTowerOfGhostsTextData(data.MemNumber);
                data.MemItemText = string.IsNullOrEmpty(sttdata.MemItemText) == true ? String.Empty : sttdata.MemItemText;
            }

            // The five mission reward lists are localized one after another by MemID; these
            // indexers would throw KeyNotFoundException if this ran before LoadXml had added the
            // keys.
            for (var i = 0; i < MemMissionRewardDataList[eMISSION_REWARD_TYPE.ACCESS].Count; i++)
            {
                var data = MemMissionRewardDataList[eMISSION_REWARD_TYPE.ACCESS][i];
                stMissionRewardTextData sttdata = COtherGameTextXml.GetInstance.GetMissionRewardTextData(data.MemID);
                data.MemText = string.IsNullOrEmpty(sttdata.MemText) ? string.Empty : sttdata.MemText;
            }
            for (var i = 0; i < MemMissionRewardDataList[eMISSION_REWARD_TYPE.LEVEL].Count; i++)
            {
                var data = MemMissionRewardDataList[eMISSION_REWARD_TYPE.LEVEL][i];
                stMissionRewardTextData sttdata = COtherGameTextXml.GetInstance.GetMissionRewardTextData(data.MemID);
                data.MemText = string.IsNullOrEmpty(sttdata.MemText) ? string.Empty : sttdata.MemText;
            }

            for (var i = 0; i < MemMissionRewardDataList[eMISSION_REWARD_TYPE.DUNGEON].Count; i++)
            {
                var data = MemMissionRewardDataList[eMISSION_REWARD_TYPE.DUNGEON][i];
                stMissionRewardTextData sttdata = COtherGameTextXml.GetInstance.GetMissionRewardTextData(data.MemID);
                data.MemText = string.IsNullOrEmpty(sttdata.MemText) ? string.Empty : sttdata.MemText;
            }

            for (var i = 0; i < MemMissionRewardDataList[eMISSION_REWARD_TYPE.AccrueCash].Count; i++)
            {
                var data = MemMissionRewardDataList[eMISSION_REWARD_TYPE.AccrueCash][i];
                stMissionRewardTextData sttdata = COtherGameTextXml.GetInstance.GetMissionRewardTextData(data.MemID);
                data.MemText = string.IsNullOrEmpty(sttdata.MemText) ? string.Empty : sttdata.MemText;
            }

            for (var i = 0; i < MemMissionRewardDataList[eMISSION_REWARD_TYPE.UsedCash].Count; i++)
            {
                var data = MemMissionRewardDataList[eMISSION_REWARD_TYPE.UsedCash][i];
                stMissionRewardTextData sttdata = COtherGameTextXml.GetInstance.GetMissionRewardTextData(data.MemID);
                data.MemText = string.IsNullOrEmpty(sttdata.MemText) ? string.Empty : sttdata.MemText;
            }

            for (var i = 0; i < MemEquipCollectionDataList.Count; i++)
            {
                var data = MemEquipCollectionDataList[i];
                // Equipment collection titles are matched by MemID; the item code lists are left
                // as read.
                stEquipCollectionTextData sttdata = COtherGameTextXml.GetInstance.GetEquipCollectionData(data.MemID);
                data.MemTitle = string.IsNullOrEmpty(sttdata.MemTiTle) ? string.Empty : sttdata.MemTiTle;
            }
            for (var i = 0; i < MemTitleInfoDataList.Count; i++)
            {
                var data = MemTitleInfoDataList[i];
                // Title rows get name, ability text and condition text from one lookup by MemCode;
                // MemFame and the numbers keep their stored values.
                stTitleInfoTextData ttd = COtherGameTextXml.GetInstance.GetTitleInfoTextData(data.MemCode);
                data.MemName = string.IsNullOrEmpty(ttd.MemName) ? string.Empty : ttd.MemName;
                data.MemAbilityText = string.IsNullOrEmpty(ttd.MemAbilityText) ? string.Empty : ttd.MemAbilityText;
                data.MemConditionText = string.IsNullOrEmpty(ttd.MemConditionText) ? string.Empty : ttd.MemConditionText;
            }

            for (var i = 0; i < MemFameInfoDataList.Count; i++)
            {
                var data = MemFameInfoDataList[i];
                // Fame rows are matched by their MemFame value, and only the ability text is
                // replaced.
                stFarmInfoTextData ttd = COtherGameTextXml.GetInstance.GetFarmInfoTextData(data.MemFame);
                data.MemAbilityText = string.IsNullOrEmpty(ttd.MemAbilityText) ? string.Empty : ttd.MemAbilityText;
            }

            for (var i = 0; i < MemGlitteringBoxDataList.Count; i++)
            {
                var data = MemGlitteringBoxDataList[i];
                // Glittering box rows are matched by MemIndex, and only MemText is replaced.
                stGlitteringBoxTextData ttd = COtherGameTextXml.GetInstance.GetGlitteringBoxTextData(data.MemIndex);
                data.MemText = string.IsNullOrEmpty(ttd.MemText) ? string.Empty : ttd.MemText;
            }
        }

        /// <summary>
        /// 아이템 버프 데이터를 가져온다.
        /// </summary>
        /// <param name="pk_">pk값</param>
        /// <returns>CItemBuff</returns>
        public CItemBuff GetItemBuff(uint pk_)
        {
            // Linear scan by MemPk; returns the first match in file order or the default when none
            // matches.
            return MemItemBuff.FirstOrDefault(p => p.MemPk == pk_);
        }

        /// <summary>
        /// 패시브 스킬 데이터를 가져온다.
        /// </summary>
        /// <param name="code_">code number</param>
        /// <returns></returns>
        public CPassiveSkill GetPassiveSkill(uint code_)
        {
            // Linear scan by MemCode over passive skills; the first match in file order wins.
            return MemPassiveSkill.FirstOrDefault(p => p.MemCode == code_);
        }

        /// <summary>
        /// 비표 데이터를 ALL return.
        /// </summary>
        /// <returns></returns>
        public List<CTeamBuff> GetTeamBuffList()
        {
            // Returns the live list, including the appended NONE entry; changes made by a caller
            // affect every other user and are lost on the next Load.
            return MemTeamBuff;
        }

        /// <summary>
        /// 비표 데이터를 passive code를 읽어서 return.
        /// </summary>
        /// <param name="passivecode_">loaded passive code</param>
        /// <returns></returns>
        public CTeamBuff GetTeamBuffasPassiveCode(uint passivecode_)
        {
            // The first entry with the given passive code wins, so rows from the data come before
            // the appended NONE entry with code 1.
            return MemTeamBuff.FirstOrDefault(p => p.MemPassiveCode == passivecode_);
        }

        /// <summary>
        /// 팀버프 데이터를 가져온다.
        /// </summary>
        /// <param name="pk_">pk값</param>
        /// <returns></returns>
        public CTeamBuff GetTeambuff(uint pk_)
        {
            // Searches by MemPK, the first field of each team buff row.
            return MemTeamBuff.FirstOrDefault(p => p.MemPK == pk_);
        }

        /// <summary>
        /// 요청 데이터를 가져온다.
        /// </summary>
        /// <param name="level_">레벨</param>
        /// <returns></returns>
        public CRequest GetRequest(uint level_)
        {
            // MemLevel is an int and level_ is a uint, so both are compared as long; a negative
            // MemLevel can never match.
            return MemRequest.FirstOrDefault(p => p.MemLevel == level_);
        }

        /// <summary>
        /// 퀘스트 요청 데이터를 가져온다.
        /// </summary>
        /// <param name="code_">아이템 코드</param>
        /// <returns></returns>
        public CHiddenRequest GetHiddenRequest(int code_)
        {
            // Searches hidden requests by item code; the first match wins.
            return MemHiddenRequest.FirstOrDefault(p => p.MemItemCode == code_);
        }

        /// <summary>
        /// 성과 정보를 받아온다.
        /// </summary>
        /// <param name="code_">code값</param>
        /// <returns></returns>
        public CAchievement GetAchievement(uint code_)
        {
            // Searches achievements by MemCode, the same key used to localize their names.
            return MemAchievement.FirstOrDefault(p => p.MemCode == code_);
        }

        /// <summary>
        /// 용병 데이터 데이터를 가져온다.
        /// </summary>
        /// <param name="id_">Id</param>
        /// <returns></returns>
        public CMercenaryBase GetMercenaryData(int id_)
        {
            // Searches mercenaries by MemId; the first match in file order wins.
            return MemMercenaryBase.FirstOrDefault(p => p.MemId == id_);
        }

        /// <summary>
        /// 이펙트 스케일 데이터 데이터를 받아옴. 
        /// </summary>
        /// <param name="type_">스케일 타입</param>
        /// <returns></returns>
        public CEffectSizeData GetEffectSizeData(byte type_)
        {
            // Returns the first EffectData.bytes row of the given scale type.
            return MemEffectSizeData.FirstOrDefault(p => p.MemScaleType == type_);
        }


        /// <summary>
        /// Returns the first experience row for the level, or the default for a level not in the
        /// table.
        /// </summary>
        public CExpData GetExpData(int Level_)
        {
            return MemExpData.FirstOrDefault(p => p.MemLevel == Level_);
        }

        /// <summary>
        /// 출석부 정보를 가져온다.
        /// </summary>
        /// <returns></returns>
        public List<CAttendance> GetAttendanceData()
        {
            // Returns the live attendance list, so changes by a caller are visible to every other
            // user until the next Load.
            return MemAttendance;
        }

        /// <summary>
        /// Linear search by summon code with FirstOrDefault.
        /// </summary>
        public CSummonData GetSummonData(int SummonCode_)
        {
            return MemSummonData.FirstOrDefault(p => p.MemSummonCode == SummonCode_);
        }

        /// <summary>
        /// Searches characters by MemCharacterCode, the same code used for localization.
        /// </summary>
        public CCharacterData GetCharacterData(int CharCode_)
        {
            return MemCharacterData.FirstOrDefault(p => p.MemCharacterCode == CharCode_);
        }

        /// <summary>
        /// Dictionary lookup that returns null for an unknown ID instead of throwing
        /// KeyNotFoundException.
        /// </summary>
        public CBaseCard GetCardData(int CardID_)
        {
            if (MemCardData.ContainsKey(CardID_) == false)
            {
                return null;
            }
            else
            {
                return MemCardData[CardID_];
            }
        }

        /// <summary>
        /// Looks up by the raw key written before each item record; an unknown code gives null.
        /// </summary>
        public CBaseItem GetItemData(int ItemCode_)
        {
            if (MemItemData.ContainsKey(ItemCode_) == false)
            {
                return null;
            }
            else
            {
                return MemItemData[ItemCode_];
            }
        }

        /// <summary>
        /// Searches by BUFFCODE; the first row in file order wins when codes repeat.
        /// </summary>
        public CBuffData GetBuffData(int BuffCode_)
        {
            return MemBuffData.FirstOrDefault(p => p.BUFFCODE == BuffCode_);
        }

        /// <summary>
        /// Searches buff bases by MemBuffBaseCode.
        /// </summary>
        public CBuffBaseData GetBuffBaseData(int BuffBaseCode_)
        {
            return MemBuffBaseData.FirstOrDefault(p => p.MemBuffBaseCode == BuffBaseCode_);
        }

        /// <summary>
        /// 버프 기본 리스트를 모두 가져옴.
        /// </summary>
        /// <returns>List<CBuffBaseData></returns>
        public List<CBuffBaseData> GetBuffBaseDataList()
        {
            // Returns the live list, so changes by a caller are shared.
            return MemBuffBaseData;
        }

        /// <summary>
        /// 도움말 이미지 정보를 받음.
        /// </summary>
        /// <param name="Winname_">윈도우 이름</param>
        /// <returns>CHelpImgeLoadData Class</returns>
        public CHelpImgeLoadData GetHelpImgData(string Winname_)
        {
            // Exact, case-sensitive match on the window name.
            return MemHelpImgData.FirstOrDefault(p => p.MemHelpWinName == Winname_);
        }

        /// <summary>
        /// OfType includes subclasses, so GetItemData&lt;CEquipItem&gt;() returns armor, helmets,
        /// weapons and other equipment together. An empty result is returned as null rather than an
        /// empty array, and the order follows the dictionary's enumeration.
        /// </summary>
        public T[] GetItemData<T>() where T : CBaseItem
        {
            var result = MemItemData.Values.OfType<T>();
            if (result.Count() == 0)
            {
                return null;
            }
            else
            {
                return result.ToArray();
            }
        }

        /// <summary>
        /// The int overload; both overloads compare against MemSkillCode the same way.
        /// </summary>
        public CSkillData GetSkillData(int SkillCode_)
        {
            return MemSkillData.FirstOrDefault(p => p.MemSkillCode == SkillCode_);
        }

        /// <summary>
        /// A ushort argument binds to this overload and widens to int for the same comparison as
        /// the int version.
        /// </summary>
        public CSkillData GetSkillData(ushort SkillCode_)
        {
            return MemSkillData.FirstOrDefault(p => p.MemSkillCode == SkillCode_);
        }

        /// <summary>
        /// Searches monsters by MemId; the first match wins.
        /// </summary>
        public CMonsterData GetMonsterData(int MonsterId_)
        {
            return MemMonsterData.FirstOrDefault(p => p.MemId == MonsterId_);
        }

        /// <summary>
        /// Returns the first text key row for the skill, whatever its category.
        /// </summary>
        public CEffectTextKeyData GetEffectTextKeyData(int SkillCode_)
        {
            return MemEffectTextKeyData.FirstOrDefault(p => p.MemHighSkillCode == SkillCode_);
        }

        public CEffectTextKeyData GetEffectTextKeyData(int SkillCode_, CEffectTextKeyData.eTextKeyCatagory textkey_)
        {
            // Both skill code and category must match; use this overload when a skill has rows in
            // several categories.
            return MemEffectTextKeyData.FirstOrDefault(p => (p.MemHighSkillCode == SkillCode_) && (p.MemParameter == textkey_));
        }

        public CEffectData GetEffectData(int SkillCode_)
        {
            // Returns the first effect row whose MemSkillCode matches.
            return MemEffectData.FirstOrDefault(p => p.MemSkillCode == SkillCode_);
        }

        public CBattleSoundData GetBattleSoundData(int SkillCode_)
        {
            // Linear search by skill code with FirstOrDefault.
            return MemBattleSoundData.FirstOrDefault(p => p.MemSkillCode == SkillCode_);
        }

        public CShopData GetShopData(int ShopCode_)
        {
            // Returns the first NPC shop row with the shop code, although several items can share
            // one shop code.
            return MemShopData.FirstOrDefault(p => p.MemShopCode == ShopCode_);
        }

        public List<CShopData> GetShopDataList(int shopnpccode_)
        {
            // FindAll builds a new list, though the rows in it are shared; an NPC with no rows
            // gives null rather than an empty list.
            List<CShopData> lstdata = MemShopData.FindAll(p => p.MemNpcCode == shopnpccode_);
            if (lstdata == null)
            {
                return null;
            }
            if (lstdata.Count == 0)
            {
                return null;
            }
            return lstdata;
        }

        /// <summary>
        /// 일반 상점 데이터 there All data
        /// </summary>
        /// <returns>일반 상점 데이터 there All data</returns>
        public List<CShopData> GetAllShopData()
        {
            // Returns the live shop list.
            return MemShopData;
        }

        /// <summary>
        /// 문양 데이터
        /// </summary>
        /// <param name="itemcode_"></param>
        /// <returns></returns>
        public CCardDesignItem GetCardDesignData(int itemcode_)
        {
            // Searches by item code with FirstOrDefault.
            return MemCardDesignData.FirstOrDefault(p => p.MemItemCode == itemcode_);
        }

        public CCashShopData GetCashShopData(int ShopCode_)
        {
            // Returns the first cash shop row with the shop code.
            return MemCashShopData.FirstOrDefault(p => p.MemShopCode == ShopCode_);
        }

        public List<CCashShopData> GetCashShopDataList(int shopnpccode_)
        {
            // Same pattern as GetShopDataList: a new list of the matching rows, or null when the
            // NPC has none.
            List<CCashShopData> lstdata = MemCashShopData.FindAll(p => p.MemNpcCode == shopnpccode_);
            if (lstdata == null)
            {
                return null;
            }
            if (lstdata.Count == 0)
            {
                return null;
            }
            return lstdata;
        }

        /// <summary>
        /// 캐쉬 상점 데이터를 all return
        /// </summary>
        /// <returns></returns>
        public List<CCashShopData> GetAllCashShopData()
        {
            // Returns the live cash shop list.
            return MemCashShopData;
        }

        public List<CCardEnchant> GetAllCardEnchantData()
        {
            // Returns the live card enchant list in stored order, the same order
            // GetCardChantPercent indexes by position.
            return MemCardEnchant;
        }

        public int GetCardEnchantExpense(int rank_, int enchant_)
        {
            // Returns the expense of the first row that matches both rank and enchant level, or 0
            // when none does. Example: with rows (rank 1, enchant 0, 100) and (1, 1, 200), rank 1
            // with enchant 1 gives 200, and rank 2 gives 0.
            int expense = 0;
            foreach (var item in MemCardEnchant)
            {
                if (item.MemCardRank == rank_ && item.MemCardEnchant == enchant_)
                {
                    expense = item.MemExpense;
                    break;
                }
            }
            return expense;
        }

        public int GetCardChantPercent(int num_)
        {
            // num_ is a position in the card enchant list as loaded, not a rank or level;
            // positions out of range give 0. Example: with 10 rows, num_ 9 reads the last row and
            // num_ 10 returns 0.
            if (num_ < 0)
            {
                return 0;
            }
            if (num_ >= MemCardEnchant.Count)
            {
                return 0;
            }
            return MemCardEnchant[num_].MemPercent;
        }

        public void GetCardChantPoint()
        {
        }

        /// <summary>
        /// 에러코드 설명 가져오기
        /// </summary>
        /// <param name="ErrCode_">에러코드</param>
        /// <returns>설명</returns>
        public string GetErrCodeExplain(RESULT_T ErrCode_)
        {
            // The key is the enum's ToString text. An unknown code returns that text itself: a
            // named member gives its name, and a value with no named member gives its number as
            // text.
            if (MemErrCodeList.ContainsKey(ErrCode_.ToString()))
            {
                return MemErrCodeList[ErrCode_.ToString()];
            }
            return ErrCode_.ToString();
        }

        /// <summary>
        /// 가상 친구 데이타를 가져옴.
        /// </summary>
        /// <param name="code_"></param>
        /// <returns>CVirtualFriendData</returns>
        public CVirtualFriendData GetVirtualFriendData(int code_)
        {
            // Searches virtual friends by soldier code.
            return MemVirtualFriendData.FirstOrDefault(p => p.MemSoldierCode == code_);
        }

        /// <summary>
        /// 가상 친구 데이타를 ALL 조건없이 가져옴.
        /// </summary>
        /// <returns>List<CVirtualFriendData></returns>
        public List<CVirtualFriendData> GetVirtualFriendData()
        {
            // Returns the live list with no filtering.
            return MemVirtualFriendData;
        }

        public CCashEventData GetCashShopEventData(int type_)
        {
            // Returns the first cash event row of the given type.
            return MemCashEventData.FirstOrDefault(p => p.MemEventType == type_);
        }

        /// <summary>
        /// 쿠폰 정보를 리턴.
        /// </summary>
        /// <returns>List<CCouponData></returns>
        public List<CCouponData> GetCouponData()
        {
            // Returns the live coupon list.
            return MemCouponData;
        }

        /// <summary>
        /// 쿠폰 타입으로 쿠폰 정보를 받아옴.
        /// </summary>
        /// <param name="type_"></param>
        /// <returns>CCouponData</returns>
        public CCouponData GetCouponData(uint type_)
        {
            // Searches coupons by category; the first match wins.
            return MemCouponData.FirstOrDefault(p => p.MemCategory == type_);
        }

        /// <summary>
        /// 해당 층수의 정보를 받아옴.
        /// </summary>
        /// <param name="floor_">층수</param>
        /// <returns></returns>
        public CTowerOfGhostsData GetTowerOfGhostData(int floor_)
        {
            // floor_ is a zero-based position in file order. Example: with 5 rows, floor_ 4 gives
            // the last row and floor_ 5 returns null.
            if (MemTowerOfGhosts.Count <= floor_)
            {
                return null;
            }
            else
            {
                return MemTowerOfGhosts[floor_];
            }
        }

        /// <summary>
        /// 유령의 성의 총 크기를 나타냄.
        /// </summary>
        /// <returns></returns>
        public int GetTowerOfGhostCount()
        {
            // Gives the row count, and 0 when the list is null.
            if (MemTowerOfGhosts == null)
            {
                return 0;
            }
            return MemTowerOfGhosts.Count;
        }

        /// <summary>
        /// 미션정보 받아오기.
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public List<CMissionRewardData> GetMemMissionRewardData(eMISSION_REWARD_TYPE Type)
        {
            // Before the first LoadXml the dictionary has no keys, so this returns null; after a
            // load all five types are present.
            if (MemMissionRewardDataList.ContainsKey(Type) == false)
            {
                return null;
            }
            return MemMissionRewardDataList[Type];
        }

        /// <summary>
        /// 미션정보 받아오기.
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="id_"></param>
        /// <returns></returns>
        public CMissionRewardData GetMemMissionRewardData(eMISSION_REWARD_TYPE Type, uint id_)
        {
            // Returns null when the type is missing, otherwise the first row with a matching
            // MemID.
            if (MemMissionRewardDataList.ContainsKey(Type) == false)
            {
                return null;
            }
            return MemMissionRewardDataList[Type].FirstOrDefault(p => p.MemID == id_);
        }

        /// <summary>
        /// Exposes the live equipment collection list.
        /// </summary>
        public List<CEquipCollectionData> GetEquipCollectionDataList { get { return MemEquipCollectionDataList; } }

        /// <summary>
        /// 호칭 정보 받아오기.
        /// </summary>
        /// <param name="code_"></param>
        /// <returns></returns>
        public CTitleInfoData GetTitleInfoData(uint code_)
        {
            // Searches titles by MemCode; the first match wins.
            return MemTitleInfoDataList.FirstOrDefault(p => p.MemCode == code_);
        }

        /// <summary>
        /// 명성 정보를 모두 받아온다.
        /// </summary>
        /// <returns></returns>
        public List<CFameInfoData> GetFameInfoDataList { get { return MemFameInfoDataList; } }

        /// <summary>
        /// index_ is a position in file order; the method returns null for an empty list or for an
        /// index at or above the count.
        /// </summary>
        public C30EventCardData Get30EventCardDataList(int index_)
        {
            if (Mem30EventCardDataList == null)
            {
                return null;
            }
            if (Mem30EventCardDataList.Count == 0)
            {
                return null;
            }
            if(Mem30EventCardDataList.Count <= index_)
            {
                return null;
            }
            return Mem30EventCardDataList[index_];
        }

        /// <summary>
        /// Exposes the live bonus reward list in file order.
        /// </summary>
        public List<C30EventCardBonusRewardData> Get30EventCardBonusDataList{get{return Mem30EventCardBonusDataList;}}

        /// <summary>
        /// Exposes the live glittering box list, the same list SetTextDataToLanguage localizes by
        /// MemIndex.
        /// </summary>
        public List<CGlitteringBoxData> GetGlitteringBoxDataList { get { return MemGlitteringBoxDataList; } }
    }
}
