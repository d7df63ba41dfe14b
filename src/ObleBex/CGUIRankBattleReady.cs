/*
 * Runs the countdown screen shown before a ranked match. Init looks up the widgets of two player
 * panels and a shared effect object. Open resets the timers, applies a random buff choice, stops
 * background music, starts the window animation, and fills both panels. The left panel comes from
 * the local player's data; the right panel comes from the opponent record held by
 * CRankBattleManager. Update then runs timed steps each frame, and it depends on the references
 * Init stored, so Init must run before Open.
 */
using System;
using UnityEngine;
using AsyncSocketSampleApp;

namespace ObleBex{
	public class CGUIRankBattleReady : INGUIWin {

		//--------------------------------------------
		// Structures
		//--------------------------------------------
		public struct RankBattleUserInfo {
			public GameObject Window;
			public UITexture RankingTexture;
			public UILabel RankKingText;
			public UILabel ScoreText;
			public UILabel LevelNameText;
			/// <summary>
			/// Index 0 shows the character and indexes 1 to 3 show mercenaries, in both setting
			/// methods.
			/// </summary>
			public UITexture[] Slots;
			public UILabel[] EnchantsText;
			public UILabel[] LevelsText;

			public void SetObject(GameObject obj_){
				Slots = new UITexture[4];
				EnchantsText = new UILabel[4];
				LevelsText = new UILabel[4];
				Window = obj_;
				RankingTexture = Window.transform.FindChild("RankingTexture").GetComponent<UITexture>();
				RankKingText = RankingTexture.transform.FindChild("Text").GetComponent<UILabel>();
				ScoreText = Window.transform.FindChild("ScoreText").GetComponent<UILabel>();
				LevelNameText = Window.transform.FindChild("NameText").GetComponent<UILabel>();
				
				string[] temp_kind = {"Slot1", "Slot2", "Slot3", "Slot4"};
				for ( int loop = 0; loop < 4; ++loop ) {
					Slots[loop] = Window.transform.FindChild(temp_kind[loop]).GetComponent<UITexture>();
					EnchantsText[loop] = Slots[loop].transform.FindChild("Enchant").GetComponent<UILabel>();
					LevelsText[loop] = Slots[loop].transform.FindChild("Level").GetComponent<UILabel>();
				}
			}
		}

		//--------------------------------------------
		// Member Variables
		//--------------------------------------------
		public UITexture MemTexture;
		/// <summary>
		/// This is a struct kept in a field, so calling SetObject on the field writes into the
		/// field itself. Copying it to a local first would fill only the copy.
		/// </summary>
		RankBattleUserInfo MemLeftInfo = new RankBattleUserInfo ();
		RankBattleUserInfo MemRightInfo = new RankBattleUserInfo ();

		GameObject MemEffect;
		/// <summary>
		/// Seconds the effect waits before Update switches it on, measured by MemCheckTime.
		/// </summary>
		private float MemEffectTime = 0.9f;
		/// <summary>
		/// Set on the first Update after Open, so the effect timer starts counting only from the
		/// second frame.
		/// </summary>
		private bool MemDirectFlag;
		/// <summary>
		/// Ensures RankBattleEnter is sent once per Open.
		/// </summary>
		private bool MemNextFlag;
		private float MemCheckTime;
		/// <summary>
		/// Seconds since Open; it drives both the sound and the match entry.
		/// </summary>
		private float MemNextTime;

		/// <summary>
		/// Stays true from Open until the one-second sound has played.
		/// </summary>
		private bool MemSoundFlag;


		//--------------------------------------------
		// Constructure
		//--------------------------------------------
		public CGUIRankBattleReady() {}

		//--------------------------------------------
		// Override Functions
		//--------------------------------------------
		public override bool BeforeLoading() {
			return true;
		}

		public override void Init() {
			MemLeftInfo.SetObject(MemWin.transform.FindChild("LeftGroup").gameObject);
			MemRightInfo.SetObject(MemWin.transform.FindChild("RightGroup").gameObject);
			MemTexture = MemWin.transform.FindChild("BG").GetComponent<UITexture>();

			GameObject temp_camera = GameObject.Find("Camera_2");
			// The effect sits under the first UI camera rather than inside this window. That is
			// why Open hides it and Update shows it explicitly.
			MemEffect = CNGUIMngr.GetInstance.GetUICamera(0).transform.FindChild("Anchor-Center/Effect/hfx-ui-pvp01").gameObject;
		}

		public override void Open() {
			// Each Open resets every flag and timer, so every showing replays the whole timed
			// sequence.
			MemSoundFlag = true;
			MemNextFlag = false;
			MemDirectFlag = false;
			MemNextTime = 0.0f;
			MemCheckTime = 0.0f;
			MemEffect.SetActive(false);
			// Only a nonzero index is passed to OnBattleOption; zero sends nothing.
			Int32 temp_buffIndex = CBuffManager.GetInstance.GetClickRandom();
			if( temp_buffIndex != 0 )
				FrmClient.GetInstance.OnBattleOption(temp_buffIndex);
			CSoundPlayerManager.GetInstance.GetSoundManager().OffBGMSnd();

			MemWin.animation.PlayQueued(MemWin.animation.clip.name);
			LeftInfoSetting();
			RightInfoSetting(CRankBattleManager.GetInstance.MemBattleUser);
			base.Open();
		}

		/// <summary>
		/// Fills the right panel from an opponent record: slot 0 gets the character image for job_,
		/// and slots 1 to 3 take battlemer_ entries in order. With two entries, slots 1 and 2 get
		/// texture, level and enchant (the enchant is hidden when 0). The trailing loop then starts
		/// at 2 and clears slot 3 to texture 0 with its labels hidden.
		/// </summary>
		public void RightInfoSetting(_stBattleUserInfo data_) {
			MemRightInfo.LevelNameText.text = "Lv."+data_.level_+" "+data_.nickname_;
			MemRightInfo.ScoreText.text = data_.score_+COtherGameTextXml.GetInstance.GetGameTextData(1770);
			SetRanking(MemRightInfo.RankingTexture, MemRightInfo.RankKingText, (Int32)data_.score_, data_.rank_);
						
			CCharacterData temp_chaData = COtherXMLParser.GetInstance.GetCharacterData(data_.job_);
			MemRightInfo.Slots[0].sellectTextureNum = temp_chaData.MemBigUINumber;
			MemRightInfo.EnchantsText[0].gameObject.SetActive(false);
			MemRightInfo.LevelsText[0].text = "Lv"+data_.level_;

			int temp_count = data_.battlemer_.Count;
			if( temp_count == 0 ) {
				for ( int loop = 1; loop < 4; ++loop ) {
					MemRightInfo.Slots[loop].sellectTextureNum = 0;
					MemRightInfo.LevelsText[loop].gameObject.SetActive(false);
					MemRightInfo.EnchantsText[loop].gameObject.SetActive(false);
				}
			}
			else {
				int temp;
				for ( temp = 0; temp < temp_count; ++temp ) {
					CMercenaryBase mertemp = COtherXMLParser.GetInstance.GetMercenaryData(data_.battlemer_[temp].mercode_);
					// An entry whose mercode_ has no mercenary data leaves its slot as an earlier
					// fill set it.
					if( mertemp != null ) {
						MemRightInfo.Slots[temp+1].gameObject.SetActive(true);
						MemRightInfo.Slots[temp+1].sellectTextureNum = (int)mertemp.MemTextureNumber;
						if( data_.battlemer_[temp].enchant_ == 0 )
							MemRightInfo.EnchantsText[temp+1].gameObject.SetActive(false);
						else {
							MemRightInfo.EnchantsText[temp+1].gameObject.SetActive(true);
							MemRightInfo.EnchantsText[temp+1].text = "+"+data_.battlemer_[temp].enchant_;
						}
						MemRightInfo.LevelsText[temp+1].gameObject.SetActive(true);
						MemRightInfo.LevelsText[temp+1].text = "Lv"+data_.battlemer_[temp].level_;
					}
				}
				if( temp_count < 3 ) {
					for ( int loop = temp_count; loop < 3; ++loop ) {
						MemRightInfo.Slots[loop+1].sellectTextureNum = 0;
						MemRightInfo.LevelsText[loop+1].gameObject.SetActive(false);
						MemRightInfo.EnchantsText[loop+1].gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Picks a tier from 500-wide score bands with inclusive upper bounds. A score of 1200
		/// fails the first two tests, lands in the band above 1000 up to 1500, and gets text 1734
		/// and texture 288. Above 4000, rank_ decides: rank 1 gets texture 295 and any other rank
		/// gets 294. A score of 0 or below matches no branch, so the label and texture keep their
		/// previous values.
		/// </summary>
		public void SetRanking(UITexture texture_, UILabel label_, Int32 score_, Int32 rank_) {
			if( score_ > 0 && score_ <= 500 ) {
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1669);
				texture_.sellectTextureNum = 286;
			}
			else if( score_ > 500 && score_ <= 1000 ) {
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1670);
				texture_.sellectTextureNum = 287;
			}
			else if( score_ > 1000 && score_ <= 1500 ) {
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1734);
				texture_.sellectTextureNum = 288;
			}
			else if( score_ > 1500 && score_ <= 2000 ) {
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1759);
				texture_.sellectTextureNum = 289;
			}
			else if( score_ > 2000 && score_ <= 2500 ) {
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1538);
				texture_.sellectTextureNum = 290;
			}
			else if( score_ > 2500 && score_ <= 3000 ) {
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1689);
				texture_.sellectTextureNum = 291;
			}
			else if( score_ > 3000 && score_ <= 3500 ) {
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1642);
				texture_.sellectTextureNum = 292;
			}
			else if( score_ > 3500 && score_ <= 4000 ) {
				label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1682);
				texture_.sellectTextureNum = 293;
			}
			else if( score_ > 4000 ) {
				if( rank_ == 1) {
					label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1644);
					texture_.sellectTextureNum = 295;
				}
				else {
					label_.text = COtherGameTextXml.GetInstance.GetGameTextData(1628);
					texture_.sellectTextureNum = 294;
				}
			}
		}

		/// <summary>
		/// Fills the left panel for the local player, using the score recorded before the battle
		/// and the rank from MemMyRankingInfo. Slots 1, 2 and 3 take the soldiers returned by
		/// GetData(1), GetData(2) and GetData(3) respectively. A null soldier clears its slot to
		/// texture 0 and hides both labels.
		/// </summary>
		public void LeftInfoSetting() {
			MemLeftInfo.LevelNameText.text = "Lv."+CPlayerManager.GetInstance.MyPlayerData.MemLevel+" "+CPlayerManager.GetInstance.MyPlayerData.MemNickName;
			MemLeftInfo.ScoreText.text = CRankBattleManager.GetInstance.MemBattleBeforeScore+COtherGameTextXml.GetInstance.GetGameTextData(1770);
			SetRanking(MemLeftInfo.RankingTexture, MemLeftInfo.RankKingText, (Int32)CRankBattleManager.GetInstance.MemBattleBeforeScore, (Int32)CRankBattleManager.GetInstance.MemMyRankingInfo.MemRank);
						
			CCharacterData temp_chaData = COtherXMLParser.GetInstance.GetCharacterData(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
			MemLeftInfo.Slots[0].sellectTextureNum = temp_chaData.MemBigUINumber;
			MemLeftInfo.EnchantsText[0].gameObject.SetActive(false);
			MemLeftInfo.LevelsText[0].text = "Lv"+CPlayerManager.GetInstance.MyPlayerData.MemLevel;

			CSoldierDataBase temp_moveSolData = cRegistSoldier.GetInstance.GetData(1);
			CSoldierDataBase temp_normalSolData = cRegistSoldier.GetInstance.GetData(2);
			CSoldierDataBase temp_rareSolData = cRegistSoldier.GetInstance.GetData(3);
			// A soldier whose code_ has no mercenary data leaves its slot unchanged.
			if( temp_moveSolData != null ) {
				CMercenaryBase mertemp = COtherXMLParser.GetInstance.GetMercenaryData(temp_moveSolData.code_);
				if( mertemp != null ) {
					MemLeftInfo.Slots[1].sellectTextureNum = (int)mertemp.MemTextureNumber;
					MemLeftInfo.LevelsText[1].text = "Lv"+temp_moveSolData.level;
					if( temp_moveSolData.enchant_ == 0 )
						MemLeftInfo.EnchantsText[1].gameObject.SetActive(false);
					else {
						MemLeftInfo.EnchantsText[1].gameObject.SetActive(true);
						MemLeftInfo.EnchantsText[1].text = "+"+temp_moveSolData.enchant_;
					}
				}
			}
			else {
				MemLeftInfo.Slots[1].sellectTextureNum = 0;
				MemLeftInfo.LevelsText[1].gameObject.SetActive(false);
				MemLeftInfo.EnchantsText[1].gameObject.SetActive(false);
			}

			// Same handling as slot 1, applied to the second registered soldier and slot 2.
			if( temp_normalSolData != null ) {
				CMercenaryBase mertemp = COtherXMLParser.GetInstance.GetMercenaryData(temp_normalSolData.code_);
				if( mertemp != null ) {
					MemLeftInfo.Slots[2].sellectTextureNum = (int)mertemp.MemTextureNumber;
					MemLeftInfo.LevelsText[2].text = "Lv"+temp_normalSolData.level;
					if( temp_normalSolData.enchant_ == 0 )
						MemLeftInfo.EnchantsText[2].gameObject.SetActive(false);
					else {
						MemLeftInfo.EnchantsText[2].gameObject.SetActive(true);
						MemLeftInfo.EnchantsText[2].text = "+"+temp_normalSolData.enchant_;
					}
				}
			}
			else {
				MemLeftInfo.Slots[2].sellectTextureNum = 0;
				MemLeftInfo.LevelsText[2].gameObject.SetActive(false);
				MemLeftInfo.EnchantsText[2].gameObject.SetActive(false);
			}

			// Same handling again for the third registered soldier and slot 3.
			if( temp_rareSolData != null ) {
				CMercenaryBase mertemp = COtherXMLParser.GetInstance.GetMercenaryData(temp_rareSolData.code_);
				if( mertemp != null ) {
					MemLeftInfo.Slots[3].sellectTextureNum = (int)mertemp.MemTextureNumber;
					MemLeftInfo.LevelsText[3].text = "Lv"+temp_rareSolData.level;
					if( temp_rareSolData.enchant_ == 0 )
						MemLeftInfo.EnchantsText[3].gameObject.SetActive(false);
					else {
						MemLeftInfo.EnchantsText[3].gameObject.SetActive(true);
						MemLeftInfo.EnchantsText[3].text = "+"+temp_rareSolData.enchant_;
					}
				}
			}
			else {
				MemLeftInfo.Slots[3].sellectTextureNum = 0;
				MemLeftInfo.LevelsText[3].gameObject.SetActive(false);
				MemLeftInfo.EnchantsText[3].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Every step here is driven by time accumulated since Open, so the sequence depends on
		/// Update being called each frame while the window is open.
		/// </summary>
		public override void Update() {
			MemNextTime += Time.deltaTime;
			// Fires on the first frame at or past one second. Clearing the flag keeps the sound
			// from repeating.
			if( MemNextTime >= 1.0f && MemSoundFlag ) {
				CSoundPlayerManager.GetInstance.OneShotPlay("Ef_0010");
				MemSoundFlag = false;
			}
			// Needs strictly more than three seconds. MemNextFlag stops the entry request from
			// being sent again on later frames.
			if( MemNextTime > 3.0f && !MemNextFlag ) {
				FrmClient.GetInstance.RankBattleEnter(1);
				MemNextFlag = true;
			}
			// The first Update only sets MemDirectFlag and leaves MemCheckTime at 0. Later frames
			// add deltaTime until it reaches 0.9, and from then on every frame calls
			// SetActive(true). At 60 frames per second, about 0.0167 seconds per frame, the effect
			// appears roughly 55 frames after the first Update.
			if( !MemDirectFlag && MemCheckTime == 0.0f )
				MemDirectFlag = true;
			else if( MemCheckTime < MemEffectTime )
				MemCheckTime+=Time.deltaTime;
			else
				MemEffect.SetActive(true);
		}

		/// <summary>
		/// Nothing is reset here; the timers and flags are cleared in Open instead.
		/// </summary>
		public override void Close() {
			base.Close();
		}	
	}
}
