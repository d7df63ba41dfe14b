/*
 * Fills one scroll-list row for choosing a friend's mercenary to rent. The row shows the nickname,
 * the button state, a lock with the remaining wait, and the mercenary's portrait, enchant, level
 * and up to four skill icons. Init caches the widgets and the rental popup window, and SetData
 * runs it lazily. SetData compares the given selected keys with the row's friend to set the
 * button, then picks a mercenary by slot priority and lays out its active skills before its
 * passive ones.
 */
using System;
using UnityEngine;

namespace ScrollList
{
	public class CRentalSodier_bar : cUIScrollListBase
	{
		private	UIImagesIcon	MemBtn;
		private	UILabel			MemLevel;
		private	UITexture		MemTex;
		private	UILabel			MemEnchant;
		private UILabel			MemNickName;
		private UILabel			MemBtnText;
		private	UIImagesIcon	MemBtnColor;
		public	UITexture[]		MemSkill	= new UITexture[4];
		private	UISprite		MemBtnBlock;
		private UISprite		MemChack;
		private UISprite		MemLock;
		private UISprite		MemVFBG;
		private GameObject		MemWin;
		/// <summary>
		/// These run parallel to MemSkill and hold the skill code in each icon slot and its kind: 1
		/// for active, 2 for passive.
		/// </summary>
		public	int[]				SkillCodeSelect;
		public  int[]				SkillType;
		public	CFriendMercenary	MemMercenarydata;
		public 	CMyFriendData		MemFriendData;
		private ObleBex.CUI_RentalSoldier	MemRentalSoldierWin;
		public void Init( GameObject obj_ )
		{
			SkillCodeSelect	= new int[4];
			SkillType		= new int[4];
			MemWin			= obj_;
			MemChack		= obj_.transform.FindChild("BG_Select").GetComponent<UISprite>();
			MemBtn			= obj_.transform.FindChild("nBotton").GetComponent<UIImagesIcon>();
			MemBtnText		= obj_.transform.FindChild("nBotton/Botton/text").GetComponent<UILabel>();
			MemBtnColor		= obj_.transform.FindChild("nBotton/Botton/").GetComponent<UIImagesIcon>();
			MemBtnBlock		= obj_.transform.FindChild("nBotton/Botton/Block").GetComponent<UISprite>();
			MemTex			= obj_.transform.FindChild("Soldier/tex_Char").GetComponent<UITexture>();
			MemEnchant		= obj_.transform.FindChild("Soldier/enchant").GetComponent<UILabel>();
			MemLevel		= obj_.transform.FindChild("Soldier/level").GetComponent<UILabel>();
			MemNickName		= obj_.transform.FindChild("Sprite/level").GetComponent<UILabel>();
			MemLock			= obj_.transform.FindChild("lock").GetComponent<UISprite>();
			MemVFBG			= obj_.transform.FindChild("VirtualFriend_BG").GetComponent<UISprite>();
			
			for( int i = 0; i < 4; i++ )
			{
				MemSkill[i]	= obj_.transform.FindChild("Skill_" + i).GetComponent<UITexture>();
			}
			
			MemRentalSoldierWin	= CNGUIMngr.GetInstance.MemGUIList["DungeonSoldierRentalPopUpWin"] as ObleBex.CUI_RentalSoldier;
		}
		
		public CFriendMercenary GetMercenarydata()
		{
			return MemMercenarydata;
		}
		
		public void	SetData( int ilndex_, CMyFriendData frienddata_, UIEventListener.VoidDelegate delegate_, int selectindex_, UIEventListener.VoidDelegate skilldelegate_, uint friendpk_, byte virtualfriendpk_ )
		{
			// Rows for friends without a mercenary list are left untouched, and the method returns
			// before even MemFriendData is stored.
			if ( frienddata_.MercenaryList == null )
			{
				return;
			}
			MemFriendData = frienddata_;
			if( MemWin == null )
			{
				Init(this.gameObject);
			}
			UIEventListener.Get(MemBtn.gameObject).parameter	= this;
			UIEventListener.Get(MemBtn.gameObject).onClick		= delegate_;
			this.MemLock.gameObject.SetActive(false);
			if( frienddata_.MemVirtualFriend == true )
			{
				MemVFBG.gameObject.SetActive(true);
                // For virtual friends the button uses icon 2 when the row is not chosen. The row
                // is marked chosen, with check mark, icon 1 and text 1535, only when
                // virtualfriendpk_ equals its nonzero key.
                if (frienddata_.MemVirtualFriendPk == 0)
                {
                    MemChack.gameObject.SetActive(false);
                    MemBtnColor.sellectIconNum 	= 2;
                    MemBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1552);
                }
                else if (virtualfriendpk_ == frienddata_.MemVirtualFriendPk)
                {
                    MemChack.gameObject.SetActive(true);
                    MemBtnColor.sellectIconNum 	= 1;
                    MemBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1535);
                }
                else if (virtualfriendpk_ != frienddata_.MemVirtualFriendPk)
                {
                    MemChack.gameObject.SetActive(false);
                    MemBtnColor.sellectIconNum 	= 2;
                    MemBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1552);
                }
            }
			if( frienddata_.MemVirtualFriend == false )
			{
				MemVFBG.gameObject.SetActive(false);
                // Real friends use icon 0 when the row is not chosen. A friendpk_ of 0 means no
                // friend is selected; otherwise the row is chosen only when friendpk_ equals its
                // MemFriendpk.
                if (friendpk_ == 0)
                {
                    MemChack.gameObject.SetActive(false);
                    MemBtnColor.sellectIconNum 	= 0;
                    MemBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1537);
                }
                else if (friendpk_ == frienddata_.MemFriendpk)
                {
                    MemChack.gameObject.SetActive(true);
                    MemBtnColor.sellectIconNum 	= 1;
                    MemBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1535);
                }
                else if (friendpk_ != frienddata_.MemFriendpk)
                {
                    MemChack.gameObject.SetActive( false );
                    MemBtnColor.sellectIconNum 	= 0;
                    MemBtnText.text = COtherGameTextXml.GetInstance.GetGameTextData(1537);
                }
				
				// Remaining wait in ticks is the stored rent value minus the local time, corrected
				// by MemCompTick. A positive result locks the row and replaces the button caption
				// with the time left.
				Int64 curTicks	= frienddata_.MemFriendrent_ - DateTime.Now.Ticks + 
					ObleBex.CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
				if ( 0 < curTicks )
				{
					MemLock.gameObject.SetActive(true);	
					TimeSpan timeSpan = TimeSpan.FromTicks(curTicks);
					// TotalHours is truncated and only the minute part is kept, so seconds are
					// dropped. For example, 1 h 30 min 40 s gives 1 and 30, and 40 s alone gives 0
					// minutes.
					int hour = (int)timeSpan.TotalHours;
					int minute = timeSpan.Minutes;
					
					// Hour text 1665 follows the hours and minute text 1778 follows the minutes.
					// For example, 2 h 0 min shows only hours, and 0 h 45 min shows only minutes.
					if( hour > 0 )
					{
						if( minute > 0 )
						{
							MemBtnText.text = hour + COtherGameTextXml.GetInstance.GetGameTextData(1665) + minute + 
								COtherGameTextXml.GetInstance.GetGameTextData(1778);
						}
						else
						{
							MemBtnText.text = hour + COtherGameTextXml.GetInstance.GetGameTextData(1665);
						}
					}
					else
					{
						MemBtnText.text = minute + COtherGameTextXml.GetInstance.GetGameTextData(1778);
					}
				}
			}
			MemNickName.text		= frienddata_.MemFriendNick;
			
			CFriendMercenary		defaultMercenary	= null;
			CFriendMercenary		selectedMercenary	= null;
			CFriendMercenary		thirdMercenary		= null;
			// The scan keeps the last entry found for each of slots 1, 2 and 3. Slot 1 wins, then
			// 2, then 3, and entries in any other slot are ignored.
			if( frienddata_.MercenaryList != null )
			{
				for( int i = 0; i < frienddata_.MercenaryList.Count; ++i )
				{
					if( frienddata_.MercenaryList[i].MemSlot == 1 )
					{
						defaultMercenary = frienddata_.MercenaryList[i];
					}
					else if( frienddata_.MercenaryList[i].MemSlot == 2 )
					{
						selectedMercenary = frienddata_.MercenaryList[i];
					}
					else if( frienddata_.MercenaryList[i].MemSlot == 3 )
					{
						thirdMercenary = frienddata_.MercenaryList[i];
					}
				}
			}
			
			if( defaultMercenary != null )
			{
				MemMercenarydata	= defaultMercenary;
			}
			else if( selectedMercenary != null )
			{
				MemMercenarydata	= selectedMercenary;
			}
			else if( thirdMercenary != null )
			{
				MemMercenarydata	= thirdMercenary;
			}
			
			// MemMercenarydata is only assigned when a slot matched, so this return is taken only
			// when no mercenary has been stored for the row, leaving the soldier widgets as they
			// were.
			if( MemMercenarydata == null )
				return;
			
				MemBtnBlock.gameObject.SetActive( false );
			
			MemTex.sellectTextureNum			= (int)MemMercenarydata.MemMercenary.MemTextureNumber;
			if( MemMercenarydata.MemEnchant != 0 )
			{
				MemEnchant.text				= "+" + MemMercenarydata.MemEnchant.ToString();
			}
			else
			{
				MemEnchant.text				= string.Empty;
			}
			
			MemLevel.text						= "Lv"+ MemMercenarydata.MemLevel.ToString();
			
			// All four icons are hidden first so that slots beyond the mercenary's skill count do
			// not keep icons from an earlier SetData call.
			for( int i = 0; i < 4; i++ )
			{
				MemSkill[i].gameObject.SetActive(false);
			}
			
			int	arrayIndex	= 0;
			
			// Active skills fill slots from 0 and passives continue at arrayIndex, and the
			// combined count must not exceed the four MemSkill slots or the index goes out of
			// range. For example, two active skills and one passive use slots 0 and 1 as type 1,
			// slot 2 as type 2, and leave slot 3 hidden.
			for( int i = 0; i < MemMercenarydata.MemMercenary.MemSkillList.Count; i++ )
			{
				ObleBex.CSkillData skillData		= ObleBex.COtherXMLParser.GetInstance.GetSkillData(MemMercenarydata.MemMercenary.MemSkillList[i]);
				MemSkill[i].gameObject.SetActive(true);
				MemSkill[i].sellectTextureNum	= skillData.MemImageNum;
				
				SkillCodeSelect[i]	= MemMercenarydata.MemMercenary.MemSkillList[i];
				SkillType[i]		= 1;
				
				UIEventListener.Get(MemSkill[i].gameObject).parameter	= this;
				UIEventListener.Get(MemSkill[i].gameObject).onClick = skilldelegate_;
				++arrayIndex;
			}
			
			for( int i = 0; i < MemMercenarydata.MemMercenary.MemPassiveSkill.Count; i++ )
			{
				ObleBex.CPassiveSkill passive						= ObleBex.COtherXMLParser.GetInstance.GetPassiveSkill(MemMercenarydata.MemMercenary.MemPassiveSkill[i]);
				MemSkill[arrayIndex + i].gameObject.SetActive(true);
				MemSkill[arrayIndex + i].sellectTextureNum	= passive.MemImageNum;
				
				SkillCodeSelect[arrayIndex + i]		= MemMercenarydata.MemMercenary.MemPassiveSkill[i];
				SkillType[arrayIndex + i]			= 2;
				
				UIEventListener.Get(MemSkill[arrayIndex + i].gameObject).parameter	= this;
				UIEventListener.Get(MemSkill[arrayIndex + i].gameObject).onClick 	= skilldelegate_;
			}
		}
	}
}
