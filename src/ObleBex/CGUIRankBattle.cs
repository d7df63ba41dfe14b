/*
 * Drives the rank battle window. Init binds its labels, buttons, scroll views and click handlers
 * from the window's object tree, and Open then fills the season bar, selects the top-ranking tab
 * and shows the player's record from CRankBattleManager. Tab clicks go through BtnCLick to
 * SettingTab, which swaps the two groups and rebuilds the matching list through SettingScroll.
 * Update rewrites the weekly reset countdown on every call. The other buttons hand off to other
 * windows or the server, and Close undoes the sound, flag and delegate state that Open and the
 * ready button set.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace ObleBex
{
	/// <summary>
	/// Every FindChild path in Init resolves under the inherited MemWin root, so renaming an object
	/// in that tree breaks the lookup for it.
	/// </summary>
	public class CGUIRankBattle : INGUIWin
	{
		UIToggle MemHighRankingBtn = null; // 상위 랭킹 버튼
		UIToggle MemLoseListBtn = null; // 패자 목록 버튼
		/// <summary>
		/// Row data for the top-ranking tab. SettingScroll takes its Count as the item count and
		/// indexes it inside the fill callback.
		/// </summary>
		public List<_sRankingUsers> MemRankingUsers = new List<_sRankingUsers>(); //서버로 받아온 리스트
		UITexture MemBackTex = null;    // 배경
		UITexture MemRanKingTexture = null; // 랭킹 아이콘 텍스처
		UISprite MemHighRankingGradation = null;   // 그라데이션 상위 랭킹버튼
		UISprite MemLoseListGradation = null;  // 그라데이션 패자 목록 버튼
		UISprite MemBGGtop = null; // 하이드 배너그림자
		public UISprite MemRewardacceptBlock = null; // 보상 수령
		UILabel MemHighRankingText = null; // 상위랭킹 버튼텍스트
		UILabel MemLoseListText = null; // 패자 목록 버튼 텍스트
		UILabel MemMyScoreText = null; // 내 점수 
		UILabel MemMyRankText = null; // 내 랭킹
		UILabel MemEmptyText = null; // 빈 스크롤 일 때 텍스트
		UILabel MemMyWinngText = null; // 연승 텍스트
		UILabel MemMyTotalText = null; // 승패
		UILabel MemMyRankWordText = null; // 내 랭킹 위상 텍스트
		UILabel MemMyVictoryPercentText = null; // 승률 퍼센트
		UILabel MemMyRankPercentText = null; // 랭킹 퍼센트
		UIButton MemRewardListBtn = null; // 보상 목록 보기 버튼
		UIButton MemRewardAcceptBtn = null; // 보상 수령 버튼
		UIButton MemBattleReadyBtn = null; // 전투 준비 버튼
		GameObject MemHighRankingGroup = null; // 상위 랭킹 그룹
		GameObject MemLoseListGroup = null; // 패자 목록 그룹
		UIScrollView2 MemHighRankScroll = null; // 상위 랭킹 스크롤 뷰
		UIScrollView2 MemLoseListScroll = null; // 패자 목록 스크롤 뷰
		UIGrid MemHighRankGrid = null; // 상위 랭킹 스크롤 리스트
		UIGrid MemLoseListGrid = null; // 패배 목록 스크롤 리스트

		UISlider MemProgressBar = null; // 시즌종료까지 Progress Bar

		UILabel MemProgressText = null; // 몇일 남았는지 daysleft

		/// <summary>
		/// Starts with a fixed caption from Init, then Update overwrites it with the countdown to
		/// the weekly reset.
		/// </summary>
		UILabel MemInitRemainTime = null;

		// 탭 상태 관련
		public enum eRankBattleTabState
		{
			NONE,
			HIGHRANKING,
			LOSELIST
		};

		/// <summary>
		/// The tab now shown. BtnCLick compares against it so that clicking the active tab does not
		/// rebuild the list.
		/// </summary>
		eRankBattleTabState MemTabState = eRankBattleTabState.HIGHRANKING;

		/// <summary>
		/// Set only by Open, so the SettingTab call made there skips the tab-change sound.
		/// SettingTab clears it again.
		/// </summary>
		bool FirstOpen = false;

		/// <summary>
		/// Must run before Open, because Open, Update and the handlers all use the fields bound
		/// here. A missing child makes FindChild return null, and the chained GetComponent then
		/// throws.
		/// </summary>
		public override void Init()
		{
			base.Init();

			GameObject LobbyBG1 = GameObject.Find("Camera_4");

			MemBackTex = this.MemWin.transform.FindChild("BG").GetComponent<UITexture>();

			MemBGGtop = this.MemWin.transform.FindChild("BGTop").GetComponent<UISprite>();

			MemHighRankingBtn = this.MemWin.transform.FindChild("RanKingInfo/RankingBtn").GetComponent<UIToggle>();
			MemLoseListBtn = this.MemWin.transform.FindChild("RanKingInfo/LoseBtn").GetComponent<UIToggle>();
			MemHighRankingGroup = this.MemWin.transform.FindChild("RanKingInfo/HighRankGroup").gameObject;
			MemLoseListGroup = this.MemWin.transform.FindChild("RanKingInfo/LoseList").gameObject;
			MemHighRankingGradation = this.MemWin.transform.FindChild("RanKingInfo/RankingBtn/bg/Sprite").GetComponent<UISprite>();
			MemLoseListGradation = this.MemWin.transform.FindChild("RanKingInfo/LoseBtn/bg/Sprite").GetComponent<UISprite>();

			MemHighRankingText = this.MemWin.transform.FindChild("RanKingInfo/RankingBtn/Text").GetComponent<UILabel>();
			// Fixed captions are taken from COtherGameTextXml by numeric id, so the visible text
			// follows the loaded text table rather than these strings.
			MemHighRankingText.text = COtherGameTextXml.GetInstance.GetGameTextData(1974);
			MemLoseListText = this.MemWin.transform.FindChild("RanKingInfo/LoseBtn/Text").GetComponent<UILabel>();
			MemLoseListText.text = COtherGameTextXml.GetInstance.GetGameTextData(1975);

			UILabel MyRankText = this.MemWin.transform.FindChild("MyRankInfo/ImagesAndTexts/NameText").GetComponent<UILabel>();
			MyRankText.text = COtherGameTextXml.GetInstance.GetGameTextData(1976);
			UILabel MyScoreText = this.MemWin.transform.FindChild("MyRankInfo/ImagesAndTexts/MyScoreText").GetComponent<UILabel>();
			MyScoreText.text = COtherGameTextXml.GetInstance.GetGameTextData(1977);
			UILabel MyVictoryText = this.MemWin.transform.FindChild("MyRankInfo/ImagesAndTexts/VictoryText").GetComponent<UILabel>();
			MyVictoryText.text = COtherGameTextXml.GetInstance.GetGameTextData(1978);
			UILabel MyPercentText = this.MemWin.transform.FindChild("MyRankInfo/ImagesAndTexts/PercentText").GetComponent<UILabel>();
			MyPercentText.text = COtherGameTextXml.GetInstance.GetGameTextData(1979);
			UILabel RewardAcceptText = this.MemWin.transform.FindChild("MyRankInfo/Rewardaccept_Btn/Label").GetComponent<UILabel>();
			RewardAcceptText.text = COtherGameTextXml.GetInstance.GetGameTextData(1937);
			UILabel RewardListText = this.MemWin.transform.FindChild("MyRankInfo/RewardList_Btn/Label").GetComponent<UILabel>();
			RewardListText.text = COtherGameTextXml.GetInstance.GetGameTextData(1980);
			UILabel BattleReadyText = this.MemWin.transform.FindChild("Ready_Btn/Background/Label").GetComponent<UILabel>();
			BattleReadyText.text = COtherGameTextXml.GetInstance.GetGameTextData(1981);
			// This caption lasts only until the first Update call replaces it.
			MemInitRemainTime = this.MemWin.transform.FindChild("MyRankInfo/ImagesAndTexts/SeasontText").GetComponent<UILabel>();
			MemInitRemainTime.text = COtherGameTextXml.GetInstance.GetGameTextData(1982);
			UILabel EmptyText = this.MemWin.transform.FindChild("RanKingInfo/LoseList/Empty_Text").GetComponent<UILabel>();
			EmptyText.text = COtherGameTextXml.GetInstance.GetGameTextData(1983);
			UILabel FineText = this.MemWin.transform.FindChild("RanKingInfo/LoseList/Bottom_Text").GetComponent<UILabel>();
			FineText.text = COtherGameTextXml.GetInstance.GetGameTextData(1984);
			UILabel HighFineText = this.MemWin.transform.FindChild("RanKingInfo/HighRankGroup/Bottom_Text").GetComponent<UILabel>();
			HighFineText.text = COtherGameTextXml.GetInstance.GetGameTextData(1985);
			
			MemMyScoreText = this.MemWin.transform.FindChild("MyRankInfo/MyScoreText").GetComponent<UILabel>(); // 내 점수 
			MemMyRankText = this.MemWin.transform.FindChild("MyRankInfo/MyRankText").GetComponent<UILabel>(); // 내 랭킹 
			// This is the same object as EmptyText above, so the caption set there stays.
			// SettingScroll only toggles whether it is visible.
			MemEmptyText = this.MemWin.transform.FindChild("RanKingInfo/LoseList/Empty_Text").GetComponent<UILabel>(); // 패자 목록 없을 때

			MemMyWinngText = this.MemWin.transform.FindChild("MyRankInfo/MyVictoryText").GetComponent<UILabel>(); // 내 연승 텍스트
			MemMyTotalText = this.MemWin.transform.FindChild("MyRankInfo/MyTotalCountText").GetComponent<UILabel>(); // 내승패
			MemMyRankWordText = this.MemWin.transform.FindChild("MyRankInfo/RankWordText").GetComponent<UILabel>(); // 계급

			MemRanKingTexture = this.MemWin.transform.FindChild("MyRankInfo/RankingTexture").GetComponent<UITexture>(); // 계급 이미지
			MemRewardacceptBlock = this.MemWin.transform.FindChild("MyRankInfo/Rewardaccept_Btn/Block").GetComponent<UISprite>(); // 레드도트
			MemRewardAcceptBtn = this.MemWin.transform.FindChild("MyRankInfo/Rewardaccept_Btn").GetComponent<UIButton>(); // 보상 수령 버튼
			MemMyVictoryPercentText = this.MemWin.transform.FindChild("MyRankInfo/MyVictoryPercentText").GetComponent<UILabel>(); // 승률 %
			MemMyRankPercentText = this.MemWin.transform.FindChild("MyRankInfo/MyRankPercentText").GetComponent<UILabel>(); // 랭킹 %

			MemProgressBar = this.MemWin.transform.FindChild("MyRankInfo/Progress Bar").GetComponent<UISlider>(); // 시즌종료 바
			MemProgressText = this.MemWin.transform.FindChild("MyRankInfo/ProgressText").GetComponent<UILabel>(); // 시즌 종료 진행도


			// The handlers are assigned with '=' rather than '+=', so running Init again replaces
			// them instead of stacking duplicates.
			UIEventListener.Get(MemRewardAcceptBtn.gameObject).onClick = RewardAcceptDelegate;

			MemHighRankScroll = this.MemWin.transform.FindChild("RanKingInfo/HighRankGroup/Scroll").GetComponent<UIScrollView2>();
			MemLoseListScroll = this.MemWin.transform.FindChild("RanKingInfo/LoseList/Scroll").GetComponent<UIScrollView2>();
			// The grids are children of the scroll views, so the scroll lookups above must succeed
			// first.
			MemHighRankGrid = MemHighRankScroll.transform.FindChild("Grid").GetComponent<UIGrid>();
			MemLoseListGrid = MemLoseListScroll.transform.FindChild("Grid").GetComponent<UIGrid>();

			MemRewardListBtn = this.MemWin.transform.FindChild("MyRankInfo/RewardList_Btn").GetComponent<UIButton>();
			MemBattleReadyBtn = this.MemWin.transform.FindChild("Ready_Btn").GetComponent<UIButton>();

			// Both tab toggles share one handler, which tells them apart by GameObject name
			// ("RankingBtn" / "LoseBtn").
			UIEventListener.Get(MemHighRankingBtn.gameObject).onClick = BtnCLick;
			UIEventListener.Get(MemLoseListBtn.gameObject).onClick = BtnCLick;
			UIEventListener.Get(MemRewardListBtn.gameObject).onClick = ShowRewardList;
			UIEventListener.Get(MemBattleReadyBtn.gameObject).onClick = BattleReadyDelegate;
		}

		/// <summary>
		/// Rebuilds the whole view on each open, so tab choice and data from an earlier open do not
		/// carry over.
		/// </summary>
		public override void Open()
		{
			// Sets the progress bar and text before base.Open shows the window.
			SeassionEndCalculate();

			base.Open();
			CSoundPlayerManager.GetInstance.GetSoundManager().ChangeBGMPlay("BGM_0008");

			((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1543), new UIEventListener.VoidDelegate(CloseDelegate), 50);

			// Each open starts on the top-ranking tab. FirstOpen makes that first SettingTab call
			// silent.
			MemTabState = eRankBattleTabState.HIGHRANKING;
			FirstOpen = true;
			SettingTab(MemTabState);
			// Fills the personal panel from the manager's cached record. No request is sent from
			// here.
			SetMyData(CRankBattleManager.GetInstance.MemMyRankingInfo);

			// Registers Close under the window name. Close removes this entry again with
			// RemoveSoloCloseDelegate.
			CNGUIMngr.GetInstance.ADDCloseDelegate(this.MemWin.name, Close);

			// 튜토리얼 상태 검사
			if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.TOWEROFGHOST_OPEN)
			{
				// Sends the tutorial state to the server only at level 7 or higher. The finger
				// cleanup below runs for any level while the tutorial is in this state.
				if (7 <= CPlayerManager.GetInstance.MyPlayerData.GetLevel())
				{
					// 룬타워 튜토리얼 이면 전송
					AsyncSocketSampleApp.FrmClient.GetInstance.TutorialSendState(13);
				}

				// 튜토리얼 네모칸을 destroy 한다.
				if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainTopRightWin"))
				{
					// Checks that the top-right window is registered and that its MemWin exists
					// before calling DestroyFinger on it.
					if (((CGUIMainTopRight)CNGUIMngr.GetInstance.MemGUIList["MainTopRightWin"]).MemWin != null)
					{
						((CGUIMainTopRight)CNGUIMngr.GetInstance.MemGUIList["MainTopRightWin"]).DestroyFinger();
					}
				}
			}
		}
		
		/// <summary>
		/// Recomputes the reset countdown on every call, with no caching, so the label always
		/// matches the clock.
		/// </summary>
		public override void Update()
		{
			if(MemInitRemainTime != null)
			{
				// Local time plus MemServerTimeTotalSec gives the estimated server time, which is
				// compared against MemWeekInitTime.
				System.DateTime tNow = System.DateTime.Now;
				tNow = tNow.AddSeconds(CPlayerManager.GetInstance.MemServerTimeTotalSec);
				// 초기화 시간 - 현재 시간
				System.TimeSpan tInitRemainTime = CPlayerManager.GetInstance.MemWeekInitTime - tNow;
				
				// TotalHours folds days into hours, and the cast truncates. For example, 1 day 2 h
				// 5 m 9 s left gives 26, and the string becomes "26:5:9".
				int nHours = (int)tInitRemainTime.TotalHours;
				string oStr = nHours.ToString() + ":" + tInitRemainTime.Minutes.ToString() + ":" + tInitRemainTime.Seconds.ToString();

				// The bracketed hex codes are NGUI colour tags. The first line is orange and the
				// time below it is white.
				MemInitRemainTime.text = string.Format("[FE7538FF]{0} {1}\n[FFFFFFFF]{2} "
				                                       , COtherGameTextXml.GetInstance.GetGameTextData(1917)	// 남은시간
				                                       , COtherGameTextXml.GetInstance.GetGameTextData(1516)// 갱신
				                                       , oStr);
			}
		}
		/// <summary>
		/// Fills the personal panel from one CMyRanking. It also writes two pieces of manager
		/// state: MemBattleBeforeScore, and the red-dot state taken from MemRewardFlag.
		/// </summary>
		void SetMyData(CMyRanking data_)
		{
			// Sorts the record by which of the win and loss counts are positive. Only
			// NOTRANKBATTLE changes what is shown below, replacing the rank and percent with the
			// placeholder and "0%".
			if (0 < data_.MemLoseCount && 0 < data_.MemWinCount) // 승패 둘다 있을 때 
			{
				MemMyJsonType = eJsonDataType.WINLOSE;
			}
			else if (0 == data_.MemLoseCount && 0 == data_.MemWinCount) // 승패 둘다 없을 때 
			{
				MemMyJsonType = eJsonDataType.NOTRANKBATTLE;
			}
			else if (0 == data_.MemLoseCount && 0 < data_.MemWinCount) // 승만 있을 때 
			{
				MemMyJsonType = eJsonDataType.NOTLOSE;
			}
			else if (0 < data_.MemLoseCount && 0 == data_.MemWinCount) // 패배만 있을 때 
			{
				MemMyJsonType = eJsonDataType.NOTWIN;
			}

			// 내 랭킹 퍼센트 처리
			if (MemMyJsonType != eJsonDataType.NOTRANKBATTLE)
			{
                // A player with at least one game gets their numeric rank plus a suffix from the
                // text table, and the percent is truncated to an int.
                MemMyRankText.text = data_.MemRank.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1776);//"등";
				MemMyRankPercentText.text = (int)data_.MemRankPercent + " %";
			}
			else
			{
                MemMyRankText.text = COtherGameTextXml.GetInstance.GetGameTextData(1768);//"미정";
				MemMyRankPercentText.text = "0%";
			}

			// 저장해놓으셈
			CRankBattleManager.GetInstance.MemBattleBeforeScore = data_.MemScore;
			// 내 점수 
			MemMyScoreText.text = data_.MemScore + COtherGameTextXml.GetInstance.GetGameTextData(1770);// "점";

			// 연승
			MemMyWinngText.text = data_.MemWinningCount.ToString();

			// 승률 퍼센트 (승/(승+패))
			if(data_.MemWinCount == 0 && data_.MemLoseCount == 0)
			{
				// Guards the division below. With no games the denominator would be 0, so a fixed
				// "0%" is shown instead.
				MemMyVictoryPercentText.text = "0%";
			}
			else
			{
				// Win rate is wins / (wins + losses) × 100, truncated. For example, 7 wins and 3
				// losses give 70%, and 2 wins and 1 loss give 66.66, shown as 66%.
				MemMyVictoryPercentText.text = (int)((float)data_.MemWinCount / (float)((float)data_.MemWinCount + (float)data_.MemLoseCount) * 100.0f) + "%";
			}

			// 승패
			MemMyTotalText.text = "( " + data_.MemWinCount.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1585) + data_.MemLoseCount.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1626);	//"승  " + "패 )";

			// 랭킹과 그에 따른 계급 이미지 텍스처
			SetRanking(MemRanKingTexture, MemMyRankWordText, data_.MemScore, data_.MemRank);

			// 레드도트 체크
			if (CRankBattleManager.GetInstance.MemRewardFlag == true)
			{
				// When MemRewardFlag is true the Block sprite is hidden. When it is false the
				// sprite stays visible over the accept button.
				MemRewardacceptBlock.gameObject.SetActive(false);
			}
			else
			{
				MemRewardacceptBlock.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Maps a score onto a tier label and tier texture in 500-point bands whose upper bound is
		/// inclusive. For example, a score of 500 is the first band and 501 is the second. A score
		/// of 0 or below matches no branch, so the label and texture keep whatever they showed
		/// before.
		/// </summary>
		public void SetRanking(UITexture texture_, UILabel label_, int score_, int rank_)
		{
			// 랭킹
			if (0 < score_ && score_ <= 500)
			{
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1669);
				texture_.sellectTextureNum = 286;
			}
			else if (500 < score_ && score_ <= 1000)
			{
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1670);
				texture_.sellectTextureNum = 287;
			}
			else if (1000 < score_ && score_ <= 1500)
			{
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1734);
				texture_.sellectTextureNum = 288;
			}
			else if (1500 < score_ && score_ <= 2000)
			{
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1759);
				texture_.sellectTextureNum = 289;
			}
			else if (2000 < score_ && score_ <= 2500)
			{
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1538);
				texture_.sellectTextureNum = 290;
			}
			else if (2500 < score_ && score_ <= 3000)
			{
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1689);
				texture_.sellectTextureNum = 291;
			}
			else if (3000 < score_ && score_ <= 3500)
			{
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1642);
				texture_.sellectTextureNum = 292;
			}
			else if (3500 < score_ && score_ <= 4000)
			{
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1682);
				texture_.sellectTextureNum = 293;
			}
			else if (4000 < score_)
			{
				// Above 4000, rank decides the tier: rank 1 gets its own label and texture, and
				// every other rank shares the one below.
				if (rank_ == 1)
				{
					label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1644);
					texture_.sellectTextureNum = 295;
				}
				else
				{
					label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1628);
					texture_.sellectTextureNum = 294;
				}
			}
		}

		/// <summary>
		/// Classifies a record by which of wins and losses it has. SetMyData fills it from the
		/// counts, and GetJsonDataType from the keys in a JSON string.
		/// </summary>
		enum eJsonDataType
		{
			NONE,
			NOTRANKBATTLE,// 랭킹전 정보가 없을 때
			NOTWIN, // 승리정보가 없을 때
			NOTLOSE, // 패배 정보가 없을 때
			WINLOSE // 승패가 있을 때
		}

		/// <summary>
		/// The last classification set by SetMyData. It stays on the window between calls.
		/// </summary>
		eJsonDataType MemMyJsonType = eJsonDataType.NONE;


		/// <summary>
		/// Classifies a raw JSON string by plain substring tests, before any parsing. Any key or
		/// value that contains "score", "rank", "lose" or "win" counts. Without both "score" and
		/// "rank", the result stays NONE.
		/// </summary>
		eJsonDataType GetJsonDataType(string json_)
		{
			eJsonDataType result = eJsonDataType.NONE;

			bool score = false;
			bool rank = false;
			bool lose = false;
			bool win = false;

			if (json_.Contains("score"))
			{
				score = true;
			}

			if (json_.Contains("rank"))
			{
				rank = true;
			}

			if (json_.Contains("lose"))
			{
				lose = true;
			}

			if (json_.Contains("win"))
			{
				win = true;
			}

			// json 얻기 전 이곳에서 판단
			if (score == true && rank == true)
			{
				// Later checks overwrite this one. For example, text with score, rank and win but
				// no lose ends as NOTLOSE, and score plus rank alone stays NOTRANKBATTLE.
				result = eJsonDataType.NOTRANKBATTLE;

			}
			if (score == true && rank == true && lose == true && win == false)
			{
				result = eJsonDataType.NOTWIN;
			}
			if (score == true && rank == true && lose == false && win == true)
			{
				result = eJsonDataType.NOTLOSE;

			}
			if (score == true && rank == true && lose == true && win == true)
			{
				result = eJsonDataType.WINLOSE;
			}

			return result;
		}

		/// <summary>
		/// Shows one tab's group, button state, gradation and label colour, then rebuilds that
		/// tab's list. NONE matches no case here, but SettingScroll is still called with it.
		/// </summary>
		void SettingTab(eRankBattleTabState state_)
		{
			if (FirstOpen == true)
			{
				FirstOpen = false;
			}
			else
			{
				// The click sound plays on every later tab change. The first call after Open stays
				// silent.
				CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
			}


			switch (state_)
			{
				case eRankBattleTabState.HIGHRANKING:
				{
					MemHighRankingGroup.SetActive(true);
					MemLoseListGroup.SetActive(false);

					MemHighRankingBtn.value = true;
					MemLoseListBtn.value = false;

					MemHighRankingGradation.gameObject.SetActive(true);
					MemLoseListGradation.gameObject.SetActive(false);

					// The active tab label gets RGB (255,226,165) and the inactive one gets
					// (111,90,72), written as 0–1 floats.
					MemHighRankingText.color = new Color(1,226 / 255.0f, 165 / 255.0f);
					MemLoseListText.color = new Color(111 / 255.0f, 90 / 255.0f, 72 / 255.0f);
					
					break;						
				}
				case eRankBattleTabState.LOSELIST:
				{
					MemHighRankingGroup.SetActive(false);
					MemLoseListGroup.SetActive(true);

					MemHighRankingBtn.value = false;
					MemLoseListBtn.value = true;

					MemHighRankingGradation.gameObject.SetActive(false);
					MemLoseListGradation.gameObject.SetActive(true);

					MemHighRankingText.color = new Color(111 / 255.0f, 90 / 255.0f, 72 / 255.0f);
					MemLoseListText.color = new Color(1, 226/255.0f, 165 / 255.0f);
					break;
				}
			}

			// The list is rebuilt on every tab switch, so it always reflects the current data.
			SettingScroll(state_);
		}

		/// <summary>
		/// Clears the chosen scroll view and re-initialises it with an item count and a fill
		/// callback. The grid is then repositioned and the scroll reset to the start.
		/// </summary>
		void SettingScroll(eRankBattleTabState state_)
		{
			switch (state_)
			{
				case eRankBattleTabState.HIGHRANKING:
				{
                    // Clears existing items first so that Init starts from an empty view.
                    MemHighRankScroll.RemoveAll();
					// The callback receives each item and its index and passes the matching
					// MemRankingUsers row to the item's CHighRankBattle_Bar component.
					MemHighRankScroll.Init(MemRankingUsers.Count, (item, index) =>
					{
						ScrollList.CHighRankBattle_Bar scroll = item.Target.GetComponent<ScrollList.CHighRankBattle_Bar>();
						scroll.SetData(MemRankingUsers[index]);
					});
					MemHighRankGrid.Reposition();
					MemHighRankScroll.ResetPosition();
					break;
				}
				case eRankBattleTabState.LOSELIST:
				{
                    MemLoseListScroll.RemoveAll();
					// Holds a reference to the manager's list, and the fill callback below reads
					// entries from this reference.
					List<_stCharRankBattleRevenge> listdata = CRankBattleManager.GetInstance.MemRevengeUserList;

					// An empty list shows the empty-text label instead of rows. Init is still
					// called, with a count of 0.
					if (listdata.Count == 0)
					{
						MemEmptyText.gameObject.SetActive(true);
					}
					else
					{
						MemEmptyText.gameObject.SetActive(false);
					}

					// Each row gets the nick, level, rank and the revengepk_ value of its entry,
					// passed to the item's CLoseList_Bar component.
					MemLoseListScroll.Init(listdata.Count, (item, index) =>
					{
						ScrollList.CLoseList_Bar scroll = item.Target.GetComponent<ScrollList.CLoseList_Bar>();
						scroll.SetData(listdata[index].revengecharnick_, listdata[index].revengecharlevel_, listdata[index].revengecharrank_, listdata[index].revengepk_);
					});
					// Repositions the grid after Init and then resets the scroll to the start.
					MemLoseListGrid.Reposition();
					MemLoseListScroll.ResetPosition();
					break;
				}
			}
		}

		/// <summary>
		/// Undoes Open: removes the close delegate, restores BGM_0001, clears MemRankBattleFlag and
		/// closes the status panel. The panel is closed after base.Close.
		/// </summary>
		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(this.MemWin.name);
			CSoundPlayerManager.GetInstance.GetSoundManager().ChangeBGMPlay("BGM_0001");
			// Clears the flag that BattleReadyDelegate sets.
			CRankBattleManager.GetInstance.MemRankBattleFlag = false;
			base.Close();
			((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).ClosePanel();
		}

		// 전투 준비 버튼
		void BattleReadyDelegate(GameObject obj_, object data_)
		{
			// 랭크전으로 SET해주고 존입장 UI 보이게 해준다.
			CRankBattleManager.GetInstance.MemRankBattleFlag = true;
			// The ready button marks the entry as a rank battle with MemRankBattleFlag true and
			// MemRevengeFlag false before the dungeon entry window opens.
			CRankBattleManager.GetInstance.MemRevengeFlag = false;

			// CBuffManager gets the RANKBATTLE dungeon type.
			CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.RANKBATTLE;

			// 존 입장 UI 보여줌.
			if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin") == false)
			{
				// The entry window class is created and registered only on first use. Later clicks
				// reopen the registered instance.
				CUI_DungeonEnter tCUI = new CUI_DungeonEnter();
				CNGUIMngr.GetInstance.SetUIClass("DungeonEnterWin", tCUI, 2, UIAnchor.Side.Center);
				CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
			}
			else
			{
				CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
			}
		}



		// 보상 보기 버튼
		void ShowRewardList(GameObject obj_, object data_)
		{
			// 보상 리스트가 처음 열리는 것에 대한 체크
			if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("RankBattle_BattleReward") == false)
			{
				// Same lazy pattern as the entry window: the class is registered once, and OpenGUI
				// runs on every click.
				CGUIRankRewardList tGUI = new CGUIRankRewardList();
				CNGUIMngr.GetInstance.SetUIClass("RankBattle_BattleReward", tGUI, 1, UIAnchor.Side.Center);
			}

			CNGUIMngr.GetInstance.OpenGUI("RankBattle_BattleReward");
		}

		/// <summary>
		/// Sets the season bar and days/hours-left text from the local weekday. Thursday has no
		/// case, so nowday stays 0 and the reset-day branch at the end picks the bar value.
		/// </summary>
		void SeassionEndCalculate()
		{
			System.DateTime now = System.DateTime.Now;
			System.DateTime SessionEnd;
			int nowday = 0;

			// Matches on the English weekday name that ToString returns. The day count falls as
			// the week nears the end of the cycle, from 6 on Friday to 1 on Wednesday.
			switch (now.DayOfWeek.ToString())
			{
				case "Monday":
				{
					nowday = 3;
					MemProgressBar.value = 0.55f;
					break;
				}
				case "Tuesday":
				{
					nowday = 2;
					MemProgressBar.value = 0.7f;
					break;
				}
				case "Wednesday":
				{
					nowday = 1;
					MemProgressBar.value = 0.85f;
					break;
				}
				case "Friday":
				{
					nowday = 6;
					MemProgressBar.value = 0.1f;
					break;
				}
				case "Saturday":
				{
					nowday = 5;
					MemProgressBar.value = 0.25f;
					break;
				}
				case "Sunday":
				{
					nowday = 4;
					MemProgressBar.value = 0.4f;
					break;
				}
			}

			SessionEnd = now.AddDays(nowday);

			// Shows the day count and then the hours left today. For example, Monday at 14:00
			// shows 3 days and 9 hours.
			MemProgressText.text = nowday + COtherGameTextXml.GetInstance.GetGameTextData(1727)//daysleft
				+ (23 - now.Hour) + COtherGameTextXml.GetInstance.GetGameTextData(1501);//hoursleft
			
			// 리셋날은 barValue 를 수동으로 세팅해준다.(시간 단위로 세팅해줌)
			if (nowday == 0 && 23 - now.Hour < 10)
			{
				// On the reset day, fewer than 10 hours left (after 13:00) sets the bar to 0.99,
				// and earlier hours set it to 0.9.
				MemProgressBar.value = 0.99f;
			}
			else if (nowday == 0)
			{
				MemProgressBar.value = 0.9f;
			}
		}
		#region delegate
		// 토글
		void BtnCLick(GameObject obj_, object data_)
		{
			// The names here must match the toggle objects' names, the last parts of the Init
			// paths "RanKingInfo/RankingBtn" and "RanKingInfo/LoseBtn".
			switch (obj_.name)
			{
				case "RankingBtn":
				{
					// Clicking the tab already active does nothing: no sound and no rebuild.
					if (MemTabState != eRankBattleTabState.HIGHRANKING)
					{
						MemTabState = eRankBattleTabState.HIGHRANKING;
						SettingTab(MemTabState);
					}
					break;
				}
				case "LoseBtn":
				{
					if (MemTabState != eRankBattleTabState.LOSELIST)
					{
						MemTabState = eRankBattleTabState.LOSELIST;
						SettingTab(MemTabState);
					}
					break;
				}
			}
		}
		#endregion delegate

		#region delegate 통신


		/// <summary>
		/// Handed to the status panel in Open, so its close control runs this window's full Close.
		/// </summary>
		void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}

		void RewardAcceptDelegate(GameObject obj_, object data_)
		{
			// Only sends the reward request. This handler does not change the red dot or any
			// label.
			AsyncSocketSampleApp.FrmClient.GetInstance.RankBattleRewardREQ();
		}
		
		#endregion delegate 통신
	}
}
