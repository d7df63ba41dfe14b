/*
 * Fills one shop row: the item name, description, icon, a price button with a currency icon, and
 * event, bonus, new and help markers. Init caches the child widgets and resets the button to
 * enabled and white. SetData calls Init lazily, using ThisObject as the "already set up" flag,
 * then writes the item into the widgets. SetData also binds the item and the caller's click
 * delegate to the button. GetTutorialBtn later reads the item back from that binding.
 */
using UnityEngine;
using ObleBex;

namespace ScrollList
{
	//<설 명> 돈만 있으면 언제든 구매할 수 있는 아이템들.
	public class Shop_Nomar_Bar : cUIScrollListBase
	{
		UILabel MemItemName;
		UILabel MemExplan;
		UILabel MemBtnLabel;
		public UILabel MemBonusText;	// 하나의 샵에 하나의 연동된 보너스 수치표시를 위해 사용됨
		UISprite MemBtnBackImg;

		UITexture MemTexItem;
		
		UIButton MemBtn;
		UITexture MemBtnTex;
		GameObject ThisObject;
		GameObject MemBonus;    // 하나의 샵에 하나의 스페이스 바
		GameObject MemEvent;	// 샾에 보이는 이벤트 마크
		GameObject MemEventProbUp;	// 샾에 보이는 확률업 이벤트 마크
		GameObject MemBtnHelp;
		GameObject MemNewObj;

		//<설 명> 초기화
		public void Init()
		{
			// ThisObject doubles as the marker SetData checks before calling Init.
			ThisObject = gameObject;

			MemItemName = ThisObject.transform.FindChild("NameTex_text").GetComponent<UILabel>();

			MemBonus = ThisObject.transform.FindChild("Bonus").gameObject;
			MemBonusText = MemBonus.transform.FindChild("Label").GetComponent<UILabel>();

			MemExplan =  ThisObject.transform.FindChild("Explanation_Tex_text").GetComponent<UILabel>();

			MemTexItem = ThisObject.transform.FindChild("Explanation_Tex_item").GetComponent<UITexture>();

			MemBtn = ThisObject.transform.FindChild("Botton").GetComponent<UIButton>();
			MemBtnLabel = ThisObject.transform.FindChild("Botton/text").GetComponent<UILabel>();
			MemBtnBackImg = ThisObject.transform.FindChild("Botton/img").GetComponent<UISprite>();
			MemBtnTex = ThisObject.transform.FindChild("Botton/tex").GetComponent<UITexture>();

			MemEvent = ThisObject.transform.FindChild("Event").gameObject;
			MemEventProbUp = ThisObject.transform.FindChild("EventProbUp").gameObject;

			MemBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
			MemBtnTex.transform.gameObject.SetActive(true);
			MemBtnBackImg.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

			MemBtnHelp = ThisObject.transform.FindChild("BtnHelp").gameObject;

			MemNewObj = ThisObject.transform.FindChild("New").gameObject;

			UIEventListener.Get(MemBtnHelp).onClick = ClickBtnHelp;
		}

		//<설 명> 데이터 입력후 보여줌
		public void SetData(int index_, CBaseItem data_, uint option_, int count_, string explan_, string bonus, bool lucky_, eShopTabState MemShopState, eCashEventType MemEventType_, UIEventListener.VoidDelegate delgate_)
		{
			if (ThisObject == null)
			{
				Init();
			}

			MemEventProbUp.SetActive(false);

			// An active cash event always shows the event mark. Without one, the mark is shown
			// only for the shop codes listed below.
			if (eCashEventType.NONE != MemEventType_)
			{
				MemEvent.SetActive(true);
			}
			else
			{
				switch (data_.MemShopCode)
				{
					// 아케이드 주화 2배 이벤트.
					case 71:	// 청동주화주머니
					case 72:	// 은주화주머니
					case 73:	// 금주화주머니
					case 74:	// 황금주화주머니
						MemEvent.SetActive(true);
					break;

					default:
						MemEvent.SetActive(false);
						break;
				}
			}
			
			MemItemName.text = data_.MemItemName;
			MemExplan.text = explan_;
			MemTexItem.sellectTextureNum = data_.MemUINumber;
			
			// For this item code the currency icon is hidden and the button depends on lucky_. If
			// it is false, the button gets a disabled label, its collider is turned off, and it is
			// greyed to half brightness.
			if(data_.MemItemCode == 10902)
			{
				MemBtnTex.transform.gameObject.SetActive(false);
				
				if(lucky_)
				{
					MemBtnLabel.text = COtherGameTextXml.GetInstance.GetGameTextData(1252);
					MemBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
					MemNewObj.SetActive(true);
				}
				else
				{
					MemBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
					MemBtnLabel.text = COtherGameTextXml.GetInstance.GetGameTextData(1246);
					MemBtnBackImg.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
					MemNewObj.SetActive(false);
				}
			}
			else
			{
				// Other items restore the enabled collider and white color, because rows are
				// reused and an earlier call may have greyed them.
				MemNewObj.SetActive(false);
				MemBtnTex.transform.gameObject.SetActive(true);
				MemBtnLabel.text = ConvertMoney(data_.MemBuyProceeds.ToString());
				MemBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
				MemBtnBackImg.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}

			switch (option_)
			{
				case 1:
					MemBtnTex.sellectTextureNum = 333; // ruby
					break;
				case 2:
					MemBtnTex.sellectTextureNum = 338; // dia
					break;
				case 3:
					MemBtnTex.sellectTextureNum = 334; // gold
					break;
				case 4:
					MemBtnTex.sellectTextureNum = 439;

					// On Android the price label for option 4 is replaced with the entry at index_
					// in resultList3, so index_ must be a valid index into that list.
					if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
					{
						MemBtnLabel.text = Singleton<testbutton00>.INSTANCE.resultList3[index_];
					}
					break;
				case 5:
					MemBtnTex.sellectTextureNum = 346; // 데린스톤
					break;
				case 6:
					MemBtnTex.sellectTextureNum = 347; // 레드넨드
					break;
				case 7:
					MemBtnTex.sellectTextureNum = 348; // 판스톤
					break;

				case 8:
					MemBtnTex.sellectTextureNum = 417; // 명예포인트
					break;
			}

			// An empty bonus string hides the bonus object. Any other string is shown in it.
			if (string.Empty != bonus)
			{
				MemBonus.SetActive(true);
				MemBonusText.text = bonus;
			}
			else
			{
				MemBonus.SetActive(false);
			}

			UIEventListener.Get(MemBtn.gameObject).parameter = data_;
			UIEventListener.Get(MemBtn.gameObject).onClick = delgate_;
			// Shop code 60 alone gets the help button and turns on the optional "Effect" child
			// under the icon, if there is one.
			MemBtnHelp.SetActive(data_.MemShopCode == 60);
			
			Transform effect = MemTexItem.transform.FindChild("Effect");
			if(effect != null)
			{
				effect.gameObject.SetActive(data_.MemShopCode == 60);
			}
		}

		//<설 명> 콤마(,)붙임
		string ConvertMoney(string str_)
		{
			// Inserts at most two separators, counted from the right. "1234567" becomes
			// "1234,567", then "1,234,567". "1000" becomes "1,000". Ten digits get only two
			// commas, as in "1234,567,890".
			if (str_.Length > 3)
			{
				str_ = str_.Insert(str_.Length - 3, ",");
			}

			if (str_.Length > 7)
			{
				str_ = str_.Insert(str_.Length - 7, ",");
			}

			return str_;
		}

		void ClickBtnHelp(GameObject object_, object parameter_)
		{
			CPopupManager.GetInstance.PopUpOpen(ePopupType.SIXREWARD,
				COtherGameTextXml.GetInstance.GetGameTextData(251),
				null,
				COtherGameTextXml.GetInstance.GetGameTextData(1713),
				string.Empty, ePopUpWhere.NONE, null);
		}

		public GameObject GetTutorialBtn()
		{
			// Returns the buy button only when the item bound by SetData has shop code 70. If no
			// item is bound, it returns null.
			CBaseItem item = UIEventListener.Get(MemBtn.gameObject).parameter as CBaseItem;

			if (item == null) return null;

			if (item.MemShopCode != 70) return null;

			return MemBtn.gameObject;
		}
	}// End of class
}// End of namespace
