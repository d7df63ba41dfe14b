/*
 * Shows a popup where the player picks skills for one of two modes: mode 1 lists active skills
 * from the character's skill list, and mode 2 lists passive skills from its passive list. Init
 * binds four skill rows and their check buttons, and hands each row's check sprite to the
 * inventory manager, which keeps the selection state. Open reads the mode stored on the inventory
 * manager, fills the rows from the character XML data and sets the title. Check clicks, OK and
 * Cancel are forwarded to the manager according to MemOpenType, and OK only commits when the
 * manager reports exactly two choices.
 */
using System;
using UnityEngine;

namespace ObleBex
{
	public class CUI_SkillChoice_PopUp : INGUIWin
	{
		GameObject	MemObj;
		/// <summary>
		/// These arrays are indexed by row 0 to 3, matching the children "Skill0" to "Skill3" that
		/// Init looks up.
		/// </summary>
		UISprite[]		MemSkillObj		=new UISprite[4];
		UITexture[]		MemSkillTex		=new UITexture[4];
		UILabel[]		MemSkillName	=new UILabel[4];
		UILabel[]		MemSkillManual	=new UILabel[4];
		UISprite[]		MemCheckBtn		=new UISprite[4];
		CSkillData[]	MemSkillDatas	=new CSkillData[4];
		CPassiveSkill[] MemPassiveSkillData =new CPassiveSkill[4];
		UILabel			MemSkillTitle;
		UIButton		MemOkbtn;
		UIButton		MemCancelBtn;
		/// <summary>
		/// Holds the current mode: 1 for active, 2 for passive, 0 when none. Open(byte) sets it,
		/// and a successful OK or any Cancel resets it to 0.
		/// </summary>
		byte			MemOpenType=0;

		public override bool BeforeLoading()
		{
			return true;
		}

		public override void Init()
		{
			for (byte i=0; i<4; i++)
			{
				MemSkillObj[i]			=MemWin.transform.FindChild("Skill"+i).GetComponent<UISprite>();
				MemSkillName[i]			=MemSkillObj[i].transform.FindChild("skillname").GetComponent<UILabel>();
				MemSkillManual[i]		=MemSkillObj[i].transform.FindChild("skillmanual").GetComponent<UILabel>();
				MemSkillTex[i]			=MemSkillObj[i].transform.FindChild("tex").GetComponent<UITexture>();
				MemCheckBtn[i]			=MemSkillObj[i].transform.FindChild("checkBtn").GetComponent<UISprite>();
				UIEventListener.Get(MemCheckBtn[i].gameObject).onClick=SkillCheckBtn;
				// The row index is boxed as a byte, and SkillCheckBtn unboxes it with (byte), so
				// it must stay a byte or the cast throws.
				UIEventListener.Get(MemCheckBtn[i].gameObject).parameter=i;
	            // The manager receives each check sprite by row index and from then on owns its
	            // selection display; every mark starts hidden.
	            CGUIInventoryMngr.GetInstance.SetSkillCheck(i, MemCheckBtn[i].transform.FindChild("check").GetComponent<UISprite>());
                CGUIInventoryMngr.GetInstance.GetSkillCheck(i).gameObject.SetActive(false);
			}

			   //제목
			MemWin.transform.FindChild("Title/text").GetComponent<UILabel>().text			=COtherGameTextXml.GetInstance.GetGameTextData(1942);	//자유 주력기 설정
			MemSkillTitle	=MemWin.transform.FindChild("SkillTitle").GetComponent<UILabel>();
			
			MemOkbtn		=MemWin.transform.FindChild("OkBtn").GetComponent<UIButton>();
			MemOkbtn.transform.FindChild("text").GetComponent<UILabel>().text				=COtherGameTextXml.GetInstance.GetGameTextData(1941);	//설정 완료
			UIEventListener.Get(MemOkbtn.gameObject).onClick						=OkBtn;

			MemCancelBtn	=MemWin.transform.FindChild("CancelBtn").GetComponent<UIButton>();
			MemCancelBtn.transform.FindChild("text").GetComponent<UILabel>().text			=COtherGameTextXml.GetInstance.GetGameTextData(1901);	//돌아가기
			UIEventListener.Get(MemCancelBtn.gameObject).onClick					=CancelBtn;
			
			base.Init();
		}
		
		public override void Update()
		{
		}
		
		public override void Open()
		{	//이미 오픈되어있는 CUI_Inventory 에서 open 시 인자를 넘겨주어 주력기 혹은 보조기 타입으로 구분한다.
			   //스킬 주력기 보조기 관리 클래스에서 값 가져온다.
			Open(CGUIInventoryMngr.GetInstance.MemSkillPopUpOpenType);
            // 최근 NGUI 에서 팝업창 오픈 시 ESC 키 누를수 잇게 닫기 예약한다.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}

		public void Open(byte type_)
		{
			// Each mode fills the rows, tells the manager to open its selection, and sets its own
			// title gradient and text. Any value other than 1 or 2 touches none of these and
			// leaves MemOpenType unchanged.
			if(type_ == 1)
            {
				SkillList();
				CGUIInventoryMngr.GetInstance.OpenMySkillPopUp();
				MemSkillTitle.gradientTop	=new Color32(109,153,254,255);
				MemSkillTitle.gradientBottom=new Color32(255,255,254,255);
				MemSkillTitle.text			=COtherGameTextXml.GetInstance.GetGameTextData(1414);	//주력기 설정
				MemOpenType =1;
			}
			else if(type_ == 2)
            {
				PassiveSkillList();
				CGUIInventoryMngr.GetInstance.OpenMyPs_SkillPopUp();
				MemSkillTitle.gradientTop	=new Color32(97,253,96,255);
				MemSkillTitle.gradientBottom=new Color32(255,255,254,255);
				MemSkillTitle.text			=COtherGameTextXml.GetInstance.GetGameTextData(1388);	//보조기 설정
				MemOpenType =2;
			}
			
			base.Open();
		}
		
		public override void Close()
		{
			// Removes the close delegate that Open registered under the window name, so it does
			// not remain after closing.
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			base.Close();
		}
		
		private	void	SkillList()
		{	//주력기 보유가능한 스킬 리스트 셋팅
				//스킬 클래스 얻어옴
			CMyCharacter	MyData				=CPlayerManager.GetInstance.MyPlayerData;
			// Both list builders look up the static character data by the player's object code;
			// the player's level is used only for the active skill descriptions.
			CCharacterData	StCharacterData		=COtherXMLParser.GetInstance.GetCharacterData(MyData.MemObjectCode);
				   //기본기 셋팅
			MemSkillDatas[0]	=COtherXMLParser.GetInstance.GetSkillData(StCharacterData.MemGeneralSkill);

				//보유 스킬 리스트 셋팅
			for(int i =0; i < StCharacterData.MemSkillList.Count; i++)
			{
				// The loop writes rows from index 0 upward, one per entry in the character's skill
				// list, so index 0 also receives the first list entry.
				MemSkillDatas[i]						=COtherXMLParser.GetInstance.GetSkillData(StCharacterData.MemSkillList[i]);
				MemSkillTex[i].sellectTextureNum		=MemSkillDatas[i].MemImageNum;//스킬 타입 이미지 설정
				MemSkillManual[i].text					=MemSkillDatas[i].GetSkillAccount(MyData.MemLevel);//스킬 설명 설정
				MemSkillName[i].text					=MemSkillDatas[i].MemSkillName;//스킬 이름 설정
			}
		}

		private void PassiveSkillList()
		{
			CMyCharacter	MyData				=CPlayerManager.GetInstance.MyPlayerData;
			CCharacterData	StCharacterData		=COtherXMLParser.GetInstance.GetCharacterData(MyData.MemObjectCode);
               //보유 스킬 리스트 셋팅
           for (int i = 0; i < StCharacterData.MemPassiveList.Count; i++)
				{
					MemPassiveSkillData[i]					      =COtherXMLParser.GetInstance.GetPassiveSkill(StCharacterData.MemPassiveList[i]);
					MemSkillTex[i].sellectTextureNum		=MemPassiveSkillData[i].MemImageNum;//스킬 타입 이미지 설정
					MemSkillManual[i].text					  =MemPassiveSkillData[i].MemPassiveText;//스킬 설명 설정
					// Only a name containing "(" is split. For "Fire(Lv2)", the first part keeps
					// its NGUI color and the rest follows a white tag as "Fire[FFFFFF](Lv2)". A
					// name without "(" gets the [FFF2AB] color tag, and text after a second "(" is
					// dropped.
					string[] StString              =MemPassiveSkillData[i].MemName.Split('(');
					if(StString.Length == 0) continue;
					else if(StString.Length == 1) MemSkillName[i].text=	"[FFF2AB]"+ StString[0];
					else MemSkillName[i].text				=	StString[0] + "[FFFFFF](" + StString[1];//스킬 이름 설정
				}
		}

		private void SkillCheckBtn(GameObject ptr_, object obj_)
		{	//팝업창 체크버튼 누를때마다 스킬 체크 관리 클래스로 넘김
				// The click parameter is the row index stored in Init, and it is routed by the
				// current mode. With mode 0, a click does nothing.
				byte btnNumber =(byte)obj_;
				if(MemOpenType == 1)
				{
            CGUIInventoryMngr.GetInstance.SkillCheck(btnNumber);
				}
				else if(MemOpenType == 2)
				{
					CGUIInventoryMngr.GetInstance.Ps_SkillCheck(btnNumber);
				}
		}

		private	void OkBtn(GameObject ptr_, object obj_)
		{
            if (MemOpenType == 1)
            {	//주력기
                // Both modes require exactly two choices. Otherwise a notice is posted and the
                // popup stays open with its mode kept.
                if (CGUIInventoryMngr.GetInstance.GetChoiceCount() != 2)
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(960));  //주력기는 2개를 선정해주셔야 합니다.
                    return;
                }
				CGUIInventoryMngr.GetInstance.SkillChoiceSetting();
            }	//보조기
            else if(MemOpenType == 2)
            {
                if (CGUIInventoryMngr.GetInstance.GetChoiceCount() != 2)
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(960));  //주력기는 2개를 선정해주셔야 합니다.
                    return;
                }
                CGUIInventoryMngr.GetInstance.Ps_SkillChoiceSetting();
            }
			MemOpenType=0;
			Close();
		}

		private void CancelBtn(GameObject ptr_, object obj_)
		{
            // Every mode other than 1, including 0, cancels the passive selection.
            if (MemOpenType == 1)
            {
				CGUIInventoryMngr.GetInstance.CancelChoiceSkill();
            }
            else
            {
				CGUIInventoryMngr.GetInstance.CancelChoicePs_Skill();
            }
			MemOpenType=0;
			Close();
		}

	}
}
