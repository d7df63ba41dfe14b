/*
 * Runs a four-tab numeric input panel whose buttons send typed values to the client connection and
 * whose public ServerDataGroup methods apply the replies. Init must run before Open: it finds
 * every widget by its path under the window root, wires each button's click handler with its row
 * index as the listener parameter, and hooks each input's onChange to a delegate that checks the
 * text and mirrors it into a label. Each click handler reads the mirrored label, not the raw
 * input, checks ranges and sends through FrmClient. Replies arrive through the ServerDataGroup
 * methods, which update player data, reset the fields and redraw an open inventory window.
 */
using System.Collections.Generic;
using UnityEngine;
using AsyncSocketSampleApp;

namespace ObleBex
{

	/// <summary>
	/// Holds the widget references built by Init plus two pieces of state shared across calls:
	/// Group1Number, set by a click and read when the reply arrives, and QuestKey, set when the
	/// quest tab is shown.
	/// </summary>
	public class CGUICheatkey : INGUIWin
{
		private UIButton MemBtnClost;				// 닫기버튼
		/// <summary>
		/// Indexed 0..3 to match CategoryState; each button's listener parameter is that same
		/// index, which ClickCategory casts back to the enum.
		/// </summary>
		private UIButton[] MemBtnCategory;		// 치트키 그룹 4개.
		/// <summary>
		/// Callback arrays are indexed so that Init can hook inputs in loops; their sizes (5, 4, 6)
		/// must match the number of delegates assigned to them.
		/// </summary>
		private EventDelegate.Callback[] MemGroup1CallBack;
		private EventDelegate.Callback[] MemGroup3CallBack;
		private EventDelegate.Callback[] MemGroup4CallBack;
		/// <summary>
		/// Tab pages, indexed like MemBtnCategory; ScreenActive keeps just one of them active.
		/// </summary>
		private GameObject[] MemObjGroup;	// 치트키 그룹 스크린 자체
		private UIGroup1 MemGroup1;
        private UIGroup2 MemGroup2;
        private UIGroup3 MemGroup3;
        private UIGroup4 MemGroup4;
		private UILabel MemTitle;					// 치트키 타이틀
		private CategoryState MemStateCategory;	// 현재 상태오브젝트 *중요*
		/// <summary>
		/// Set by ClickGroup1 as row index plus one (1..5) and read later by ServerDataGroup1 to
		/// decide which player value the reply updates; it keeps the value of the last click.
		/// </summary>
		private int Group1Number;	// 그룹1 타입버튼 인덱스

        /// <summary>
        /// Filled only by SetQuestName, so it is stale or 0 until the Group2 tab has been opened;
        /// ClickGroup2 casts it to ushort before sending.
        /// </summary>
        public int QuestKey;		// 완료 할수 있는 퀘스트 코드.

		/// <summary>
		/// One row with a single input. Text and Input come from the same "Input" child, so the
		/// label sits on the input object.
		/// </summary>
		private struct Group1_Sub
		{
			/// <summary>
			/// Label showing the checked number; click handlers parse this text rather than
			/// Input.value.
			/// </summary>
			public UILabel Text;
			public UIInput Input;
			public UIButton Btn;
		}

        private struct Group3_Sub
        {
            public UILabel Text;
            public UILabel Text2;
            public UILabel Text3;
            public UIInput Input;
            public UIInput Input2;
            public UIInput Input3;
            public UIButton Btn;
        }

        private struct Group4_Sub
        {
            public UILabel Text;
            public UILabel Text2;
            public UILabel Text3;
            public UILabel Text4;
            public UIInput Input;
            public UIInput Input2;
            public UIInput Input3;
            public UIInput Input4;
            public UIButton Btn;
        }

		/// <summary>
		/// Group2 reuses Group1_Sub rows, but only its second row gets an Input; the first row has
		/// a label and button only.
		/// </summary>
		private struct UIGroup1 {
			public Group1_Sub[] Sub;
		}

        private struct UIGroup2
        {
            public Group1_Sub[] Sub;
        }

        private struct UIGroup3
        {
            public Group3_Sub[] Sub;
        }

        private struct UIGroup4
        {
            public Group4_Sub[] Sub;
        }

		/// <summary>
		/// Values must stay 0..3 because they are used directly as indices into MemObjGroup,
		/// MemBtnCategory and SetTitlename's cases.
		/// </summary>
		private enum CategoryState {
			Group1 = 0,
            Group2= 1,
            Group3 = 2,
            Group4 = 3,
		}
		
		public CGUICheatkey()
		{
		
		}

		#region 함수
		/// <summary>
		/// Always reports ready.
		/// </summary>
		public override bool BeforeLoading () {
			return true;
		}
		
		/// <summary>
		/// Builds the whole widget table. A missing path makes FindChild return null, so the
		/// chained GetComponent call throws and the rest of the setup is skipped. Registers the
		/// quest popup first, because ClickGroup2 opens it by name later.
		/// </summary>
		public override void Init () {
            CNGUIMngr.GetInstance.SetUIClass("NpcTalkPopupWin", new CUIQuestRwdPopup(), 1, UIAnchor.Side.Center);

			// Slots are filled before the loops below read them; hooking an input to an empty slot
			// would add a null callback.
			MemGroup1CallBack = new EventDelegate.Callback[5];
			MemGroup3CallBack = new EventDelegate.Callback[4];
			MemGroup4CallBack = new EventDelegate.Callback[6];
			MemBtnCategory = new UIButton[4];
			MemObjGroup = new GameObject[4];
			
			Transform temptranform = MemWin.transform;
			
			// 타이틀
			MemTitle = temptranform.FindChild ("CheatKey/Back/Titlie/ItemName").GetComponent<UILabel>();

			// 닫기버튼
			MemBtnClost = temptranform.FindChild ("CheatKey/CloseBtn").GetComponent<UIButton>();
			// The close button takes no parameter; the category and row buttons below set a
			// listener parameter that their handlers unbox as int.
			UIEventListener.Get (MemBtnClost.gameObject).onClick = ClickClose;
			
			// 카테고리
			for (int i=0; i<4; i++) {
				MemBtnCategory[i] = temptranform.FindChild ("CheatKey/Category_Main/"+(i+1)+"_Btn").GetComponent<UIButton>();
				UIEventListener.Get (MemBtnCategory[i].gameObject).onClick = ClickCategory;
				// The parameter is boxed as int; ClickCategory casts it with (int), so it must
				// stay an int.
				UIEventListener.Get (MemBtnCategory[i].gameObject).parameter = i;
			}

			// 스크린화면.
			for (int i=0; i<4; i++) {
				MemObjGroup[i] = temptranform.FindChild ("CheatKey/Group"+(i+1)).gameObject;
			}

            MemGroup1 = new UIGroup1();
            MemGroup1.Sub = new Group1_Sub[5];

            MemGroup1CallBack[0] = DelegateGroup1_1;
            MemGroup1CallBack[1] = DelegateGroup1_2;
            MemGroup1CallBack[2] = DelegateGroup1_3;
            MemGroup1CallBack[3] = DelegateGroup1_4;
            MemGroup1CallBack[4] = DelegateGroup1_5;

			// Row i of Group1 gets callback i, so row 0 uses DelegateGroup1_1, row 4 uses
			// DelegateGroup1_5. Every row uses the same ClickGroup1 handler, told apart by the
			// parameter.
			for (int i=0; i<5; i++) {
                MemGroup1.Sub[i] = new Group1_Sub();
                MemGroup1.Sub[i].Text = temptranform.FindChild("CheatKey/Group1/Sub"+(i+1)+"/Input").GetComponent<UILabel>();
                MemGroup1.Sub[i].Input = temptranform.FindChild("CheatKey/Group1/Sub" + (i + 1) + "/Input").GetComponent<UIInput>();
                MemGroup1.Sub[i].Btn = temptranform.FindChild("CheatKey/Group1/Sub" + (i + 1) + "/OkBtn").GetComponent<UIButton>();
                UIEventListener.Get(MemGroup1.Sub[i].Btn.gameObject).onClick = ClickGroup1;
				UIEventListener.Get(MemGroup1.Sub[i].Btn.gameObject).parameter = i;
				// Integer validation and a number pad limit typing, but ChangeText still checks
				// each character, since a value can contain a minus sign or come from elsewhere.
				MemGroup1.Sub[i].Input.validation = UIInput.Validation.Integer;
				MemGroup1.Sub[i].Input.keyboardType = UIInput.KeyboardType.NumberPad;
				EventDelegate.Add (MemGroup1.Sub[i].Input.onChange, MemGroup1CallBack[i]);
			}

            MemGroup2 = new UIGroup2();
            MemGroup2.Sub = new Group1_Sub[2];
            
            for (int i = 0; i < 2; i++)
            {
                MemGroup2.Sub[i] = new Group1_Sub();
                MemGroup2.Sub[i].Text = temptranform.FindChild("CheatKey/Group2/Sub" + (i + 1) + "/Input").GetComponent<UILabel>();
                // Only row 1 has an input; row 0 shows quest text from SetQuestData and has
                // nothing to validate.
                if (i == 1)
                {
                    MemGroup2.Sub[i].Input = temptranform.FindChild("CheatKey/Group2/Sub" + (i + 1) + "/Input").GetComponent<UIInput>();
                }
                MemGroup2.Sub[i].Btn = temptranform.FindChild("CheatKey/Group2/Sub" + (i + 1) + "/OkBtn").GetComponent<UIButton>();
                UIEventListener.Get(MemGroup2.Sub[i].Btn.gameObject).onClick = ClickGroup2;
                UIEventListener.Get(MemGroup2.Sub[i].Btn.gameObject).parameter = i;
                if (i == 1)
                {
                    MemGroup2.Sub[i].Input.validation = UIInput.Validation.Integer;
                    MemGroup2.Sub[i].Input.keyboardType = UIInput.KeyboardType.NumberPad;
                    EventDelegate.Add(MemGroup2.Sub[i].Input.onChange, DelegateGroup2_1);
                }
            }

            MemGroup3 = new UIGroup3();
            MemGroup3.Sub = new Group3_Sub[2];

            MemGroup3CallBack[0] = DelegateGroup3_1;
            MemGroup3CallBack[1] = DelegateGroup3_2;
            MemGroup3CallBack[2] = DelegateGroup3_3;
            MemGroup3CallBack[3] = DelegateGroup3_4;

            // Row 0 has one input; row 1 has three. Row i's first input uses callback i, and row
            // 1's Input2 and Input3 use slots 2 and 3.
            for (int i = 0; i < 2; i++)
            {
                MemGroup3.Sub[i] = new Group3_Sub();
                MemGroup3.Sub[i].Btn = temptranform.FindChild("CheatKey/Group3/Sub" + (i + 1) + "/OkBtn").GetComponent<UIButton>();
                UIEventListener.Get(MemGroup3.Sub[i].Btn.gameObject).onClick = ClickGroup3;
                UIEventListener.Get(MemGroup3.Sub[i].Btn.gameObject).parameter = i;
                MemGroup3.Sub[i].Text = temptranform.FindChild("CheatKey/Group3/Sub" + (i + 1) + "/Input").GetComponent<UILabel>();
                MemGroup3.Sub[i].Input = temptranform.FindChild("CheatKey/Group3/Sub" + (i + 1) + "/Input").GetComponent<UIInput>();
                if (i == 1)
                {
                    MemGroup3.Sub[i].Text2 = temptranform.FindChild("CheatKey/Group3/Sub" + (i + 1) + "/Input2").GetComponent<UILabel>();
                    MemGroup3.Sub[i].Input2 = temptranform.FindChild("CheatKey/Group3/Sub" + (i + 1) + "/Input2").GetComponent<UIInput>();
                    MemGroup3.Sub[i].Text3 = temptranform.FindChild("CheatKey/Group3/Sub" + (i + 1) + "/Input3").GetComponent<UILabel>();
                    MemGroup3.Sub[i].Input3 = temptranform.FindChild("CheatKey/Group3/Sub" + (i + 1) + "/Input3").GetComponent<UIInput>();
                    MemGroup3.Sub[i].Input2.validation = UIInput.Validation.Integer;
                    MemGroup3.Sub[i].Input2.keyboardType = UIInput.KeyboardType.NumberPad;
                    EventDelegate.Add(MemGroup3.Sub[i].Input2.onChange, MemGroup3CallBack[2]);
                    MemGroup3.Sub[i].Input3.validation = UIInput.Validation.Integer;
                    MemGroup3.Sub[i].Input3.keyboardType = UIInput.KeyboardType.NumberPad;
                    EventDelegate.Add(MemGroup3.Sub[i].Input3.onChange, MemGroup3CallBack[3]);
                }
                MemGroup3.Sub[i].Input.validation = UIInput.Validation.Integer;
                MemGroup3.Sub[i].Input.keyboardType = UIInput.KeyboardType.NumberPad;
                EventDelegate.Add(MemGroup3.Sub[i].Input.onChange, MemGroup3CallBack[i]);
            }

            MemGroup4 = new UIGroup4();
            MemGroup4.Sub = new Group4_Sub[2];

            MemGroup4CallBack[0] = DelegateGroup4_1;
            MemGroup4CallBack[1] = DelegateGroup4_2;
            MemGroup4CallBack[2] = DelegateGroup4_3;
            MemGroup4CallBack[3] = DelegateGroup4_4;
            MemGroup4CallBack[4] = DelegateGroup4_5;
            MemGroup4CallBack[5] = DelegateGroup4_6;

            // Both rows have Input and Input2; only row 0 has Input3 and Input4. Mapping: Input
            // uses slot i and Input2 uses slot i+2, so row 0 gets slots 0 and 2, row 1 gets 1 and
            // 3; row 0's extra inputs take slots 4 and 5.
            for (int i = 0; i < 2; i++)
            {
                MemGroup4.Sub[i] = new Group4_Sub();
                MemGroup4.Sub[i].Btn = temptranform.FindChild("CheatKey/Group4/Sub" + (i + 1) + "/OkBtn").GetComponent<UIButton>();
                UIEventListener.Get(MemGroup4.Sub[i].Btn.gameObject).onClick = ClickGroup4;
                UIEventListener.Get(MemGroup4.Sub[i].Btn.gameObject).parameter = i;
                MemGroup4.Sub[i].Text = temptranform.FindChild("CheatKey/Group4/Sub" + (i + 1) + "/Input").GetComponent<UILabel>();
                MemGroup4.Sub[i].Input = temptranform.FindChild("CheatKey/Group4/Sub" + (i + 1) + "/Input").GetComponent<UIInput>();
                MemGroup4.Sub[i].Text2 = temptranform.FindChild("CheatKey/Group4/Sub" + (i + 1) + "/Input2").GetComponent<UILabel>();
                MemGroup4.Sub[i].Input2 = temptranform.FindChild("CheatKey/Group4/Sub" + (i + 1) + "/Input2").GetComponent<UIInput>();
                if (i == 0) {
                    MemGroup4.Sub[i].Text3 = temptranform.FindChild("CheatKey/Group4/Sub" + (i + 1) + "/Input3").GetComponent<UILabel>();
                    MemGroup4.Sub[i].Input3 = temptranform.FindChild("CheatKey/Group4/Sub" + (i + 1) + "/Input3").GetComponent<UIInput>();
                    MemGroup4.Sub[i].Text4 = temptranform.FindChild("CheatKey/Group4/Sub" + (i + 1) + "/Input4").GetComponent<UILabel>();
                    MemGroup4.Sub[i].Input4 = temptranform.FindChild("CheatKey/Group4/Sub" + (i + 1) + "/Input4").GetComponent<UIInput>();

                    MemGroup4.Sub[i].Input3.validation = UIInput.Validation.Integer;
                    MemGroup4.Sub[i].Input3.keyboardType = UIInput.KeyboardType.NumberPad;
                    EventDelegate.Add(MemGroup4.Sub[i].Input3.onChange, MemGroup4CallBack[4]);
                    MemGroup4.Sub[i].Input4.validation = UIInput.Validation.Integer;
                    MemGroup4.Sub[i].Input4.keyboardType = UIInput.KeyboardType.NumberPad;
                    EventDelegate.Add(MemGroup4.Sub[i].Input4.onChange, MemGroup4CallBack[5]);
                }
                MemGroup4.Sub[i].Input.validation = UIInput.Validation.Integer;
                MemGroup4.Sub[i].Input.keyboardType = UIInput.KeyboardType.NumberPad;
                EventDelegate.Add(MemGroup4.Sub[i].Input.onChange, MemGroup4CallBack[i]);

                MemGroup4.Sub[i].Input2.validation = UIInput.Validation.Integer;
                MemGroup4.Sub[i].Input2.keyboardType = UIInput.KeyboardType.NumberPad;
                EventDelegate.Add(MemGroup4.Sub[i].Input2.onChange, MemGroup4CallBack[i + 2]);
            }
		}
		
		/// <summary>
		/// Sets the non-forced-window flag before base.Open so the manager sees it while opening;
		/// Close clears it after.
		/// </summary>
		public override void Open ()
        {
            CNGUIMngr.GetInstance.NotCoercively = true;		//비강제창으로 설정
            base.Open();

			// Each open starts on tab 0 with its toggle set, and all four groups are cleared.
			// QuestKey is not recomputed here; only selecting the Group2 tab does that.
			MemStateCategory = CategoryState.Group1;	// 최초 상태
            MemBtnCategory[0].gameObject.GetComponent<UIToggle>().value = true;
            ScreenActive((int)MemStateCategory);
            SetTitlename((int)MemStateCategory);
            DataInitGroup1();
            DataInitGroup2();
            DataInitGroup3();
            DataInitGroup4();
		}
		
		/// <summary>
		/// Restores the flag set in Open before closing the window.
		/// </summary>
		public override void Close ()
		{
			CNGUIMngr.GetInstance.NotCoercively = false;// 강제창으로 풀기.
			base.Close();
		}
		
		public override void Update ()
		{
		}

		/// <summary>
		/// Maps tab index 0..3 to a game text entry; any other value leaves the title empty.
		/// </summary>
		private void SetTitlename(int num_) {
			string strTitle = string.Empty;

			switch (num_) {
			case 0:
				strTitle = COtherGameTextXml.GetInstance.GetGameTextData (1566);
				break;
			case 1:
				strTitle = COtherGameTextXml.GetInstance.GetGameTextData (1390);
				break;
			case 2:
				strTitle = COtherGameTextXml.GetInstance.GetGameTextData (1603);
				break;
			case 3:
				strTitle = COtherGameTextXml.GetInstance.GetGameTextData (1568);
				break;
			}

			MemTitle.text = strTitle;
		}
		#endregion

		#region UI화면
		/// <summary>
		/// Activates the page at num_ and hides the other three; an index outside 0..3 hides all
		/// four.
		/// </summary>
		private void ScreenActive (int num_) {
			for (int i=0; i<4; i++) {
				if (i == num_) {
					MemObjGroup[i].SetActive(true);
				} else {
					MemObjGroup[i].SetActive(false);
				}
			}
		}

		// 데이터초기화
		private void DataInitGroup1() {
            for (int i = 0; i < 5; i++)
            {
                MemGroup1.Sub[i].Input.value = string.Empty;
                MemGroup1.Sub[i].Text.text = string.Empty;
            }
		}

        /// <summary>
        /// Clears only row 1, the one row of Group2 that has an input.
        /// </summary>
        private void DataInitGroup2() {
            MemGroup2.Sub[1].Input.value = string.Empty;
            MemGroup2.Sub[1].Text.text = string.Empty;
        }

        private void DataInitGroup3() {
            MemGroup3.Sub[0].Input.value = string.Empty;
            MemGroup3.Sub[0].Text.text = string.Empty;
            MemGroup3.Sub[1].Input.value = string.Empty;
            MemGroup3.Sub[1].Text.text = string.Empty;
            MemGroup3.Sub[1].Input2.value = string.Empty;
            MemGroup3.Sub[1].Text2.text = string.Empty;
            MemGroup3.Sub[1].Input3.value = string.Empty;
            MemGroup3.Sub[1].Text3.text = string.Empty;
        }

        /// <summary>
        /// Row 0 has four inputs and row 1 has two, matching what Init looked up.
        /// </summary>
        private void DataInitGroup4() {
            MemGroup4.Sub[0].Input.value = string.Empty;
            MemGroup4.Sub[0].Text.text = string.Empty;
            MemGroup4.Sub[0].Input2.value = string.Empty;
            MemGroup4.Sub[0].Text2.text = string.Empty;
            MemGroup4.Sub[0].Input3.value = string.Empty;
            MemGroup4.Sub[0].Text3.text = string.Empty;
            MemGroup4.Sub[0].Input4.value = string.Empty;
            MemGroup4.Sub[0].Text4.text = string.Empty;

            MemGroup4.Sub[1].Input.value = string.Empty;
            MemGroup4.Sub[1].Text.text = string.Empty;
            MemGroup4.Sub[1].Input2.value = string.Empty;
            MemGroup4.Sub[1].Text2.text = string.Empty;
        }
		#endregion

		#region UI텍스트변화 함수
		/// <summary>
		/// Removes commas and parses the rest as Int64, with an empty string read as 0. Example:
		/// "1,234" becomes "1234" and returns 1234. Any other non-digit text, such as letters or a
		/// minus sign followed by nothing, makes Convert.ToInt64 throw, and a number past the long
		/// range throws an overflow.
		/// </summary>
		private long ChangeGoldInteger(string text_) {	//메시지텍스트 (,) 1000단위기호 변환삭제.
			if (text_ == string.Empty) {
				text_ = "0";
			}

			string[] tempString = text_.Split (',');
			string preString = string.Empty;

			for (int i=0; i<tempString.Length; i++) {
				preString += tempString[i];
			}
			
			long temp = System.Convert.ToInt64(preString);
			
			return temp;
		}
		
		/// <summary>
		/// Inserts commas every three digits counting from the right. Values of 999 or less,
		/// negatives included, are returned as plain ToString.
		/// </summary>
		private string ChangeGoldText(long gold_) {	//골드 1000단위기호 변환추가.
			string tempStr = string.Empty;
			char[] tempText = null;
			List<char> tempCharList = new List<char> ();
			
			if (gold_ > 999) {
				tempText = gold_.ToString ().ToCharArray ();
				int cnt = 0;
				
				// Walks digits right to left, counting; each time the count reaches a multiple of
				// 4 a comma goes in first and the count skips ahead, so commas fall after every
				// third digit. For 1234567 the list is 7,6,5,',',4,3,2,',',1, which reversed gives
				// "1,234,567".
				for (int i=tempText.Length-1; i>=0; i--) {
					cnt++;
					if (cnt % 4 == 0) {
						tempCharList.Add (',');
						cnt++;
					}
					tempCharList.Add (tempText [i]);
				}
				
				for (int i=tempCharList.Count-1; i>=0; i--) {
					tempStr += tempCharList [i];
				}
			} else {
				tempStr = gold_.ToString ();
			}
			
			return tempStr;
		}

        /// <summary>
        /// True only if every character is '0' to '9'. An empty string returns true, and commas or
        /// a minus sign return false.
        /// </summary>
        private bool ChangeGoldCheck(string text_) {	//숫자만 입력되었는지 확인.
			char[] tempText = text_.ToCharArray ();
			
			for (int i=0; i<tempText.Length; i++) {
				if (tempText[i] < '0' || tempText[i] > '9') {
					return false;
				}
			}

            return true;
		}

		/// <summary>
		/// Same checks as ChangeText but addressed by Group1 row index.
		/// </summary>
		private void ChangeTextGroup1(int num_) {
			long Num = 0;
            if (MemGroup1.Sub[num_].Input.value != string.Empty)
            {
                if (ChangeGoldCheck(MemGroup1.Sub[num_].Input.value))
                {
                    Num = ChangeGoldInteger(MemGroup1.Sub[num_].Input.value);
					if (Num >= 10000000L) {
						CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1080));
                        MemGroup1.Sub[num_].Input.value = "0";
                        MemGroup1.Sub[num_].Text.text = "0";
						return;
					}
                }
                else
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1224));
                    MemGroup1.Sub[num_].Input.value = "0";
                    MemGroup1.Sub[num_].Text.text = "0";
					return;
                }

                MemGroup1.Sub[num_].Text.text = Num.ToString();
            }
		}

        /// <summary>
        /// Runs on every edit. Empty input leaves the label as it was. Digits only: parsed;
        /// 10,000,000 or more posts notice 1080 and resets both input and label to "0". Any other
        /// character posts notice 1224 and resets both to "0". Otherwise the label gets the parsed
        /// number, which drops leading zeros (e.g. "007" shows 7).
        /// </summary>
        private void ChangeText(UIInput input_, UILabel text_)
        {
            long Num = 0;
            if (input_.value != string.Empty)
            {
                if (ChangeGoldCheck(input_.value))
                {
                    Num = ChangeGoldInteger(input_.value);
                    if (Num >= 10000000L)
                    {
                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1080));
                        input_.value = "0";
                        text_.text = "0";
                        return;
                    }
                }
                else
                {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1224));
                    input_.value = "0";
                    text_.text = "0";
                    return;
                }

                text_.text = Num.ToString();
            }
        }
			#endregion

	#region UI텍스트변화 델리게이트
		/// <summary>
		/// Each delegate binds ChangeText to one fixed input/label pair, because the onChange
		/// callbacks Init adds take no arguments.
		/// </summary>
		private void DelegateGroup1_1 () {
            ChangeText(MemGroup1.Sub[0].Input, MemGroup1.Sub[0].Text);
		}

        private void DelegateGroup1_2()
        {
            ChangeText(MemGroup1.Sub[1].Input, MemGroup1.Sub[1].Text);
		}

        private void DelegateGroup1_3()
        {
            ChangeText(MemGroup1.Sub[2].Input, MemGroup1.Sub[2].Text);
		}

        private void DelegateGroup1_4()
        {
            ChangeText(MemGroup1.Sub[3].Input, MemGroup1.Sub[3].Text);
		}

        private void DelegateGroup1_5()
        {
            ChangeText(MemGroup1.Sub[4].Input, MemGroup1.Sub[4].Text);
        }

        private void DelegateGroup2_1()
        {
            ChangeText(MemGroup2.Sub[1].Input, MemGroup2.Sub[1].Text);
        }

        private void DelegateGroup3_1()
        {
            ChangeText(MemGroup3.Sub[0].Input, MemGroup3.Sub[0].Text);
        }

        private void DelegateGroup3_2()
        {
            ChangeText(MemGroup3.Sub[1].Input, MemGroup3.Sub[1].Text);
        }

        /// <summary>
        /// Row 1's level field; ClickGroup3 reads its label as the level.
        /// </summary>
        private void DelegateGroup3_3()
        {
            ChangeText(MemGroup3.Sub[1].Input2, MemGroup3.Sub[1].Text2);
        }

        private void DelegateGroup3_4()
        {
            ChangeText(MemGroup3.Sub[1].Input3, MemGroup3.Sub[1].Text3);
        }

        private void DelegateGroup4_1()
        {
            ChangeText(MemGroup4.Sub[0].Input, MemGroup4.Sub[0].Text);
        }

        private void DelegateGroup4_2()
        {
            ChangeText(MemGroup4.Sub[1].Input, MemGroup4.Sub[1].Text);
        }

        /// <summary>
        /// Row 0's Input2 is the first type field for ClickGroup4.
        /// </summary>
        private void DelegateGroup4_3()
        {
            ChangeText(MemGroup4.Sub[0].Input2, MemGroup4.Sub[0].Text2);
        }

        /// <summary>
        /// Row 1's Input2 label is read by ClickGroup4's row 0 branch as the stat value, so this
        /// pair serves both rows.
        /// </summary>
        private void DelegateGroup4_4()
        {
            ChangeText(MemGroup4.Sub[1].Input2, MemGroup4.Sub[1].Text2);
        }

        private void DelegateGroup4_5()
        {
            ChangeText(MemGroup4.Sub[0].Input3, MemGroup4.Sub[0].Text3);
        }

        private void DelegateGroup4_6()
        {
            ChangeText(MemGroup4.Sub[0].Input4, MemGroup4.Sub[0].Text4);
        }
		#endregion

		#region 버튼함수
		private void ClickClose (GameObject obj_, object para_) {
			Close ();
		}

		/// <summary>
		/// Saves which row was pressed in Group1Number before sending, so ServerDataGroup1 can
		/// match the reply to that row. The label holds a checked number under 10,000,000 or is
		/// empty; empty parses to 0 and is stopped with notice 1143. The row number is sent as a
		/// byte, 1 to 5.
		/// </summary>
		private void ClickGroup1(GameObject obj_, object para_)
		{
			int num = (int)para_;
            Group1Number = num + 1;
			ulong inputNum = (ulong)ChangeGoldInteger(MemGroup1.Sub[num].Text.text);
            if (inputNum == 0) {
				CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1143));
                return;
			}
			FrmClient.GetInstance.CheatkeyGroup1((byte)Group1Number, inputNum);
		}

		/// <summary>
		/// Row 0 sends type 1 with QuestKey and opens the quest popup with that key as its data.
		/// Row 1 sends type 2 with a ushort from the label and clears the row right away through
		/// ServerDataGroup2(2) instead of waiting for a reply.
		/// </summary>
		private void ClickGroup2(GameObject obj_, object para_) {
            int num = (int)para_;
            if (num == 0) {
                FrmClient.GetInstance.CheatkeyGroup2(1, (ushort)QuestKey);
                CNGUIMngr.GetInstance.MemGUIList["NpcTalkPopupWin"].MemData = QuestKey;
                CNGUIMngr.GetInstance.OpenGUI("NpcTalkPopupWin");
            } else {
                // The long is cut to ushort, so values over 65535 wrap; for example 70000 becomes
                // 4464, and 65536 becomes 0 and is caught by the zero check.
                ushort inputNum = (ushort)ChangeGoldInteger(MemGroup2.Sub[num].Text.text);
                if (inputNum == 0) {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1184));
                    return;
                }

                FrmClient.GetInstance.CheatkeyGroup2(2, inputNum);
                ServerDataGroup2(2);
            }
        }

		/// <summary>
		/// Row 0 sends a single value limited to 1..60. Row 1 sends a level (1..40), a nonzero
		/// count and a type (0..5). Each check posts its own notice and stops.
		/// </summary>
		private void ClickGroup3(GameObject obj_, object para_) {
            int num = (int)para_;
            if (num == 0)
            {
                // The byte cast keeps only the low 8 bits before the range check, so 256 becomes 0
                // and is rejected as empty while 300 becomes 44 and passes.
                byte inputText = (byte)ChangeGoldInteger(MemGroup3.Sub[num].Text.text);
                if (inputText == 0)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1112));
                    return;
                }
                else if (inputText > 60)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1064));
                    return;
                }

                FrmClient.GetInstance.CheatkeyGroup3(1, (byte)inputText, 0, 0);
            }
            else
            {
                byte inputLevel = (byte)ChangeGoldInteger(MemGroup3.Sub[num].Text2.text);
                ushort inputNum = (ushort)ChangeGoldInteger(MemGroup3.Sub[num].Text.text);
                byte inputType = (byte)ChangeGoldInteger(MemGroup3.Sub[num].Text3.text);
                if (inputLevel == 0)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1112));
                    return;
                }
                else if (inputLevel > 40)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(922));
                    return;
                }

                if (inputNum == 0)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1183));
                    return;
                }

                // A byte cannot be below zero, so only the upper limit of 5 takes effect.
                if (inputType < 0 || inputType > 5)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1010));
                    return;
                }

                FrmClient.GetInstance.CheatkeyGroup3(2, (byte)inputLevel, (ushort)inputNum, (byte)inputType);
            }
		}

        /// <summary>
        /// Row 0 gathers three type values from its own labels, a count from its first label and a
        /// stat from row 1's second label. Types must be filled left to right: with type1=3,
        /// type2=0, type3=5 the second check fails with notice 1102. Each type must be 0..8 and the
        /// stat 0..20. Row 1 sends only a nonzero count with type 2 and zeros for the rest.
        /// </summary>
        private void ClickGroup4(GameObject obj_, object para_) {
            int num = (int)para_;
            if (num == 0)
            {
                byte inputType1 = (byte)ChangeGoldInteger(MemGroup4.Sub[num].Text2.text);
                byte inputType2 = (byte)ChangeGoldInteger(MemGroup4.Sub[num].Text3.text);
                byte inputType3 = (byte)ChangeGoldInteger(MemGroup4.Sub[num].Text4.text);
                ushort inputNum = (ushort)ChangeGoldInteger(MemGroup4.Sub[num].Text.text);
                // Reads from row 1, not from row 0, so what is typed in row 1's second field also
                // goes into row 0's request.
                byte inputStat = (byte)ChangeGoldInteger(MemGroup4.Sub[1].Text2.text);
                if (inputNum == 0)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1131));
                    return;
                }

                if (inputType1 == 0 && (inputType2 + inputType3) > 0)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1102));
                    return;
                }

                if (inputType2 == 0 && inputType3 > 0)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1102));
                    return;
                }

                if (inputType1 < 0 || inputType1 > 8)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(945));
                    return;
                }

                if (inputType2 < 0 || inputType2 > 8)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(945));
                    return;
                }

                if (inputType3 < 0 || inputType3 > 8)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(945));
                    return;
                }

                if (inputStat < 0 || inputStat > 20)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(993));
                    return;
                }

                FrmClient.GetInstance.CheatkeyGroup4(1, (byte)inputType1, (byte)inputType2, (byte)inputType3, (ushort)inputNum, (byte)inputStat);
            }
            else
            {
                ushort inputNum = (ushort)ChangeGoldInteger(MemGroup4.Sub[num].Text.text);
                if (inputNum == 0)
                {
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1131));
                    return;
                }

                FrmClient.GetInstance.CheatkeyGroup4(2, 0, 0, 0, (ushort)inputNum, 0);
            }
		}

		/// <summary>
		/// Switches the visible page and title. Only the Group2 tab refreshes the quest lookup, so
		/// QuestKey and its label are current only after this tab is selected.
		/// </summary>
		private void ClickCategory(GameObject obj_, object para_) {
			MemStateCategory = (CategoryState)((int)para_);

            ScreenActive((int)MemStateCategory);
			SetTitlename((int)MemStateCategory);

            if (MemStateCategory == CategoryState.Group2)
            {
                SetQuestName();
            }
		}
		#endregion
//↓↓↓ Data Process Functions ↓↓↓//
        private void SetQuestName()
        {
            QuestKey = SetQuestData();
        }

        /// <summary>
        /// Takes the first quest, in MemMyQuest enumeration order, whose base data Type is 1 and
        /// whose state is Init or Success, writes its condition text into row 0's label and returns
        /// its code. With no match it returns 0 and leaves the label text unchanged.
        /// </summary>
        private int SetQuestData()
        {
            int tempNum = 0;
            foreach (KeyValuePair<int, QuestState> quest in CQuestDataManager.GetInstance.MemMyQuest)
            {
                if (CQuestDataManager.GetInstance.MemBaseData[quest.Key].Type == 1)
                {
                    if (quest.Value.state == QuestState.QStateType.Init || quest.Value.state == QuestState.QStateType.Success)
                    {
                        MemGroup2.Sub[0].Text.text = CQuestDataManager.GetInstance.GetConditionText(quest.Key);
                        int data = CQuestDataManager.GetInstance.MemBaseData[quest.Key].code;
                        tempNum = data;
                        break;
                    }
                }
            }
            return tempNum;
        }

		/// <summary>
		/// Applies a Group1 reply to the player value picked by the last row clicked
		/// (Group1Number). If Group1Number is outside 1..5, as before any click, nothing is set and
		/// the notice has only its suffix text. Values are cast down to int or ushort for the
		/// setters. The row fields are cleared either way.
		/// </summary>
		public void ServerDataGroup1(ulong value_) {
			string tempText = string.Empty;
			switch (Group1Number) {
			case 1:
				tempText = COtherGameTextXml.GetInstance.GetGameTextData (1747);
                CPlayerManager.GetInstance.MyPlayerData.SetCashMoney((int)value_);
				break;
			case 2:
				tempText = COtherGameTextXml.GetInstance.GetGameTextData (1759);
                CPlayerManager.GetInstance.MyPlayerData.SetMoney((int)value_);
				break;
			case 3:
				tempText = COtherGameTextXml.GetInstance.GetGameTextData (1597);
                CPlayerManager.GetInstance.MyPlayerData.SetHonor((int)value_);
				break;
			case 4:
				tempText = COtherGameTextXml.GetInstance.GetGameTextData (1632);
				CPlayerManager.GetInstance.MyPlayerData.SetSatiation((ushort)value_);
				break;
			case 5:
				tempText = COtherGameTextXml.GetInstance.GetGameTextData (1648);
				CPlayerManager.GetInstance.MyPlayerData.SetBattleKey((ushort)value_);
				break;
			}

			CChatManager.GetInstance.AddNotice(tempText + COtherGameTextXml.GetInstance.GetGameTextData(1219));
            DataInitGroup1();
		}

		/// <summary>
		/// Type 1 reruns the quest lookup to pick up changed quest states; type 2 clears the row 1
		/// input. Other values only refresh the inventory.
		/// </summary>
		public void ServerDataGroup2(int type_) {
            switch (type_)
            {
                case 1:
                    SetQuestName();
                    break;

                case 2:
                    DataInitGroup2();
                    break;
            }
            InventoryCheck();
		}

		/// <summary>
		/// For a non-soldier reply, sets the level, sets experience to the table value for that
		/// level, posts a notice, then raises level and experience update events, in that order,
		/// with the values just stored. The group is cleared and the inventory refreshed in both
		/// cases.
		/// </summary>
		public void ServerDataGroup3(bool soldier, byte level_) {
            if (!soldier)
            {
                CPlayerManager.GetInstance.MyPlayerData.SetLevel(level_);
                CExpData tempExp = COtherXMLParser.GetInstance.GetExpData(level_);
				CPlayerManager.GetInstance.MyPlayerData.SetExp((int)tempExp.MemCharacterExp);

                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1228));

                CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.LEVELUP_UPDATE, CPlayerManager.GetInstance.MyPlayerData.MemID, CPlayerManager.GetInstance.MyPlayerData.GetLevel());
                CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.EXP_UPDATE, CPlayerManager.GetInstance.MyPlayerData.MemID, CPlayerManager.GetInstance.MyPlayerData.GetExp());
            }
            DataInitGroup3();
            InventoryCheck();
		}

		/// <summary>
		/// Clears both Group4 rows and refreshes the inventory; the reply carries nothing else to
		/// apply.
		/// </summary>
		public void ServerDataGroup4() {
            DataInitGroup4();
            InventoryCheck();
		}

        /// <summary>
        /// Redraws the inventory only when the window is registered, has been built and is active
        /// in the hierarchy; it reapplies the last left and right sort so both lists are rebuilt
        /// from current data.
        /// </summary>
        private void InventoryCheck()
        {
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InventoryWin"))
            {
                if (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin != null)
                {
                    if (CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin.activeInHierarchy)
                    {
                        CGUIInventoryMngr.GetInstance.SetLeftScrollSort(CGUIInventoryMngr.GetInstance.GetLastLeftScrollSort());
                        CGUIInventoryMngr.GetInstance.SetRightScrollSort(CGUIInventoryMngr.GetInstance.GetLastRightScrollSort());
                    }
                }
            }
        }
    }
}
