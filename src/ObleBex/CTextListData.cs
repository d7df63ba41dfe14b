/*
 * Holds the text tables of one language, one list per table kind, covering general game text,
 * skills, items, quests, dungeons, maps and loading info. Every list is created empty along with
 * the object, so a new instance can be counted or iterated before any rows are added. Each list
 * has its own row type, and no list refers to another here.
 */
using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// 한 언어의 텍스트 테이블 전부
    /// </summary>
    public class CTextListData
    {
        /// <summary>
        /// General game text; each list below holds the rows of one named table.
        /// </summary>
        public List<GameTextData> MemGameTextDataList = new List<GameTextData>();
        public List<stSkillTextData> MemSkillTextDataList = new List<stSkillTextData>();
        public List<stGlitteringBoxTextData> MemGlitteringBoxTextDataList = new List<stGlitteringBoxTextData>();
        public List<stFarmInfoTextData> MemFarmInfoTextDataList = new List<stFarmInfoTextData>();
        public List<stTitleInfoTextData> MemTitleInfoTextDataList = new List<stTitleInfoTextData>();
        public List<stEquipCollectionTextData> MemEquipCollectionTextDataList = new List<stEquipCollectionTextData>();
        public List<stMissionRewardTextData> MemMissionRewardTextDataList = new List<stMissionRewardTextData>();
        public List<stTowerOfGhostsTextData> MemTowerOfGhostsTextDataList = new List<stTowerOfGhostsTextData>();
        public List<stCouPonTextData> MemCouPonTextDataList = new List<stCouPonTextData>();
        public List<stCashEventGUI> MemCashEventGUIList = new List<stCashEventGUI>();
        public List<stScenarioListTextData> MemScenarioListTextDataList = new List<stScenarioListTextData>();
        public List<stErrCodeListTextData> MemErrCodeListTextDataList = new List<stErrCodeListTextData>();
        public List<stItemBuffTextData> MemItemBuffTextDataList = new List<stItemBuffTextData>();
        public List<stPassiveSkillTextData> MemPassiveSkillTextDataList = new List<stPassiveSkillTextData>();
        public List<stTeamBuffTextData> MemTeamBuffTextDataList = new List<stTeamBuffTextData>();
        public List<stHiddenRequestTextData> MemHiddenRequestTextDataList = new List<stHiddenRequestTextData>();
        public List<stAchievementTextData> MemAchievementTextDataList = new List<stAchievementTextData>();
        public List<stHelpImgListTextData> MemHelpImgListTextDataList = new List<stHelpImgListTextData>();
        public List<stCashShopTextData> MemCashShopTextDataList = new List<stCashShopTextData>();
        public List<stBaseItemTextData> MemBaseItemTextDataList = new List<stBaseItemTextData>();
        public List<stNPCTextData> MemNPCTextDataList = new List<stNPCTextData>();
        public List<stMercenaryTextData> MemMercenaryTextDataList = new List<stMercenaryTextData>();
        public List<stMonsterTextData> MemMonsterTextDataList = new List<stMonsterTextData>();
        public List<stCharacterTextData> MemCharacterTextDataList = new List<stCharacterTextData>();
        public List<stBuffBaseTextData> MemBuffBaseTextDataList = new List<stBuffBaseTextData>();
        public List<stBuffTextData> MemBuffTextDataList = new List<stBuffTextData>();
        public List<stQuestTextData> MemQuestTextDataList = new List<stQuestTextData>();
        /// <summary>
        /// The field name drops the Info that its row type, stDungeonInfoTextData, keeps.
        /// </summary>
        public List<stDungeonInfoTextData> MemDungeonTextDataList = new List<stDungeonInfoTextData>();
        /// <summary>
        /// These two lists take stMapInfoData and stLoadingInfoData rows, whose type names lack the
        /// TextData ending used by the other row types.
        /// </summary>
        public List<stMapInfoData> MemMapInfoTextDataList = new List<stMapInfoData>();
        public List<stLoadingInfoData> MemLoadingInfoTextDataList = new List<stLoadingInfoData>();
    }
}
