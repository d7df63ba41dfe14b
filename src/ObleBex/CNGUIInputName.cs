/*
 * Runs the nickname popup used during character creation, and the text on InputName_text marks
 * which of three modes it is in. Init wires the buttons and calls ChangeState with check true,
 * which puts the popup in entry mode. RecommendState switches it to recommended-user mode. In
 * entry mode, OK runs NickName, which checks the typed name. A valid name flips check to false,
 * and ChangeState then shows a confirmation and points OK at CreateCheck, which asks the server
 * for a duplicate check. NameCancel reads the same label to decide whether to confirm skipping,
 * close the popup or return to entry mode.
 */
using UnityEngine;

namespace ObleBex
{
public class CNGUIInputName : INGUIWin
{
    /// <summary>
    /// NickName compares every character of the typed name against each character of this string,
    /// and any match rejects the name.
    /// </summary>
    const string tempdata = "ωϊθϋάύΫόΪδεζηΰαβσθικλμνξοπρςτφχψΩΨΧΦΥΤΣΡΠΟΞΝΜΛΚΙΘΗΖΕΔΓΒΑέήίΰαβγδεζηθικλμνξοπρςστυφχψωϊϋόύώΆΈΉΊΌΎΏΐΪϏϊϋάέήί1234567890-=~!@#$%^*()_+\\[]{};':,.<>/?"+ "\"&ƒ†‡ˆ‰Š‹ŒŽúÚ·˙ươÓơượƯÔÖÜŨŮÝÞßàáâãæçèéêëìíïñòóôõøùÿΕ";
    UIButton UI_InputName_Ok;
    UILabel NameInfo_text;
    UILabel InputName_text;
    UILabel UI_NamCheck_text;

	GameObject UI_InputName;
    
    /// <summary>
    /// Stops a second recommended-nickname request. NickName sets it to true, and nothing in this
    /// class sets it back to false.
    /// </summary>
    public bool MemRecoomendCheck = false;
    /// <summary>
    /// Stops a second duplicate-check request. CreateCheck sets it to true, and nothing in this
    /// class clears it.
    /// </summary>
    public bool MemDoubleClickCheck = false;

    /// <summary>
    /// Goes into the confirmation line that ChangeState builds. Close clears it.
    /// </summary>
    public string JobName = string.Empty;
    public string MemMyNick = string.Empty;
    /// <summary>
    /// False means confirm mode and true means entry mode. Only ChangeState acts on it.
    /// </summary>
    bool check = true;

	/// <summary>
	/// Holds the candidate name. NickName fills it and ChangeState empties it when returning to
	/// entry mode.
	/// </summary>
	public string NickNameText = string.Empty;
    
    public override bool BeforeLoading()
    {
        return true;
    }

    public override void Init()
    {
        base.Init();

        CGUIPopUp pu = new CGUIPopUp();
        // Registers a popup class under "PopupWin" before anything in this window opens a popup.
        CNGUIMngr.GetInstance.SetUIClass("PopupWin", pu);

        UI_InputName_Ok = MemWin.transform.FindChild("GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/UI_InputName_Ok").GetComponent<UIButton>();
        // OK starts out on NickName. ChangeState later assigns onClick, which replaces the handler
        // instead of adding a second one.
        UIEventListener.Get(UI_InputName_Ok.gameObject).onClick = NickName;
        UILabel UI_InputName_Ok_text = UI_InputName_Ok.transform.FindChild("UI_InputName_Ok_text").GetComponent<UILabel>();
        UI_InputName_Ok_text.text = COtherGameTextXml.GetInstance.GetGameTextData(134);
        
        UIButton UI_InputName_Cancle = MemWin.transform.FindChild("GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/UI_InputName_Cancle").GetComponent<UIButton>();
        UIEventListener.Get(UI_InputName_Cancle.gameObject).onClick = NameCancel;
        UILabel UI_InputName_Cancle_text = UI_InputName_Cancle.transform.FindChild("UI_InputName_Cancle_text").GetComponent<UILabel>();
        UI_InputName_Cancle_text.text = COtherGameTextXml.GetInstance.GetGameTextData(58);

        //이름입력란
        InputName_text = MemWin.transform.FindChild("GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/UI_InputName_text").GetComponent<UILabel>();
        InputName_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1400);

        //규칙
        NameInfo_text = MemWin.transform.FindChild("GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/UI_NameInfo_text").GetComponent<UILabel>();
        NameInfo_text.text = COtherGameTextXml.GetInstance.GetGameTextData(866);

        //추천사용자
        UI_NamCheck_text = MemWin.transform.FindChild("GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/UI_NamCheck_text").GetComponent<UILabel>();

        UI_InputName = MemWin.transform.FindChild("GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/UI_InputName").gameObject;

        // Open calls Init every time, so each opening starts in entry mode with the entry handler
        // on OK.
        check = true;
        ChangeState();
    }
    public string GetInputName()
    {
        // Returns the mode label, not the typed value.
        return InputName_text.text;
    }
    /// <summary>
    /// Marks recommended-user mode by setting the label to text 1641. NickName and NameCancel both
    /// detect this mode by comparing the label to that text. Neither check nor the OK handler
    /// changes here, so OK still calls NickName.
    /// </summary>
    public void RecommendState()
    {
        UI_InputName.GetComponent<UIInput>().value = string.Empty;
        InputName_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1641);
        NameInfo_text.text = COtherGameTextXml.GetInstance.GetGameTextData(704);
    }
    /// <--  추천사용자 
    void RecommendCancle(GameObject obj, object data_)
    {
        CPopupManager.GetInstance.PopupClose();
    }
    void RecommendOK(GameObject obj, object data_)
    {
        // Closes the confirmation, looks up the character-making window by key and creates the
        // character without a recommender.
        CPopupManager.GetInstance.PopupClose();
        CNGUICharMake charmake = CNGUIMngr.GetInstance.MemGUIList["GUI_CharMakeWin"] as CNGUICharMake;
        charmake.CharacterCreate();
    }
    /// -->  추천사용자 

    public void NameCancel(GameObject obj, object data_)
    {
        // In recommended-user mode, Cancel opens a confirmation whose buttons go to RecommendOK or
        // RecommendCancle.
        if (InputName_text.text.Equals(COtherGameTextXml.GetInstance.GetGameTextData(1641)))
        {
            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                                            COtherGameTextXml.GetInstance.GetGameTextData(1583),
                                            COtherGameTextXml.GetInstance.GetGameTextData(716),
                                            COtherGameTextXml.GetInstance.GetGameTextData(1630),
                                            COtherGameTextXml.GetInstance.GetGameTextData(1640),
                                            ePopUpWhere.NONE, null,
                                            RecommendOK,
                                            RecommendCancle);
            return;

        }
       
        string getName = COtherGameTextXml.GetInstance.GetGameTextData(1400);
        
        // In entry mode, Cancel clears the input and closes the popup.
        if(InputName_text.text.Equals(getName))
        {
            MemWin.transform.FindChild("GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/UI_InputName").GetComponent<UIInput>().value = string.Empty;
            this.Close();
            return;
        }

        // Reaching this point means confirm mode, so Cancel goes back to entry mode and empties
        // the input.
        check = true;
        ChangeState();
        MemWin.transform.FindChild("GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/UI_InputName").GetComponent<UIInput>().value = string.Empty;        
    }

	public void ChangeState()
    {//닉네임 입력 유효 검사 확인
        // Confirm mode builds its line by formatting text 930 with text 804, JobName, "] " and
        // NickNameText. It also hides the rules text and the input field.
        if (check == false)
        {
            UIEventListener.Get(UI_InputName_Ok.gameObject).onClick = CreateCheck;
            InputName_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1401);            
            NameInfo_text.transform.gameObject.SetActive(false);
            UI_NamCheck_text.transform.gameObject.SetActive(true);
            UI_InputName.transform.gameObject.SetActive(false);
            UI_NamCheck_text.text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(930), COtherGameTextXml.GetInstance.GetGameTextData(804) + JobName + "] " + NickNameText);
        }
        else
        {
            InputName_text.text = COtherGameTextXml.GetInstance.GetGameTextData(1400);
            UIEventListener.Get(UI_InputName_Ok.gameObject).onClick = NickName;
            NameInfo_text.transform.gameObject.SetActive(true);
            UI_NamCheck_text.transform.gameObject.SetActive(false);
            UI_InputName.transform.gameObject.SetActive(true);
            NickNameText = string.Empty;
        }
    }

    void CreateCheck(GameObject obj, object data_)
    {
        // With two quick clicks, only the first one sends OnDupNickChek.
        if (MemDoubleClickCheck == false)
        {
            AsyncSocketSampleApp.FrmClient.GetInstance.OnDupNickChek(NickNameText);
            MemDoubleClickCheck = true;
        }
    }

    public void NickName(GameObject obj, object data_)
    {
        if (InputName_text.text.Equals(COtherGameTextXml.GetInstance.GetGameTextData(1641)))
        {
            // An empty field shows a notice. Otherwise the value is stored on the character-making
            // window and sent to the server once.
            if (UI_InputName.GetComponent<UIInput>().value.Equals(string.Empty) == false)
            {
                if (MemRecoomendCheck == false)
                {
                    MemRecoomendCheck = true;
                    CNGUICharMake charmake = CNGUIMngr.GetInstance.MemGUIList["GUI_CharMakeWin"] as CNGUICharMake;
                    charmake.MemRecommendNick = UI_InputName.GetComponent<UIInput>().value;
                    AsyncSocketSampleApp.FrmClient.GetInstance.CheckRecommendNick(UI_InputName.GetComponent<UIInput>().value);
                }
            }
            else
            {                
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                                COtherGameTextXml.GetInstance.GetGameTextData(1583),
                                                COtherGameTextXml.GetInstance.GetGameTextData(1273),
                                                COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                                string.Empty,
                                                ePopUpWhere.NONE, null);
            }

            return;
        }

        // 0 means the name passed, 1 means a length error and 2 means a character error.
        int maxValue = 0;
        UIInput ipt = MemWin.transform.FindChild("GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/UI_InputName").GetComponent<UIInput>();
        NickNameText = ipt.value;
		// Lengths from 2 to 8 pass. For example, "a" and a nine-letter name both give 1. An empty
		// name is already caught by Length <= 1.
		if(NickNameText.Length <= 1 || NickNameText == string.Empty || NickNameText.Length > 8)
            maxValue = 1;
		
		// This loop runs after the length test, so a character error replaces a length error. For
		// example, a ten-letter name containing a space ends with 2. The space test sits inside
		// the inner loop, so it only applies when the name is non-empty.
		for(int i = 0; i < NickNameText.Length; i++)
		{//제대문자 검사.			
			for(int j = 0; j < tempdata.Length; j++)
			{				
				if(NickNameText[i].Equals(tempdata[j]) || NickNameText.Contains(" "))
                    maxValue = 2;
			}
		}
        
        switch (maxValue)
        {
            case (int)0:
                {
                    // A valid name is saved to MemMyNick and the popup moves to confirm mode.
                    MemMyNick = ipt.value;
                    check = false;
                    ChangeState();
                    break;
                }
            case (int)1:
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                                "Error",
                                                COtherGameTextXml.GetInstance.GetGameTextData(897),
                                                COtherGameTextXml.GetInstance.GetGameTextData(1630),
                                                null,
                                                ePopUpWhere.NONE, null);
                    // The field is cleared so the player can type again.
                    ipt.value = string.Empty;

                    break;
                }
            case (int)2:
                {
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                                "Error",
                                                COtherGameTextXml.GetInstance.GetGameTextData(1105),
                                                COtherGameTextXml.GetInstance.GetGameTextData(1630),
                                                null,
                                                ePopUpWhere.NONE, null);
                    ipt.value = string.Empty;
                    break;
                }
        }
    }
		
    public override void Destroy()
    {
        base.Destroy();
    }
	
    public override void Open()
    {
        // Init runs before the base Open on every opening.
        Init();
        base.Open();
    }
    public override void Close()
    {
        // Clears JobName so the next confirmation does not show the old value. NickNameText is
        // left as it is.
        JobName = string.Empty;
        base.Close();
    }

    /// <summary>
    /// Does nothing on each frame.
    /// </summary>
    public override void Update()
    {
    }
}
}
