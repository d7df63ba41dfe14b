/*
 * Maps key presses outside Android to immediate game actions: opening NGUI windows with preset
 * text or types, showing a popup, switching the text language, sending mailbox and title requests,
 * stepping through damage effects on the player, and closing the client connection. KeyDownUpdate
 * must run once per frame, because GetKeyDown is true only on the frame a key goes down; several
 * keys pressed in one frame are handled in the written order. The only state is the counter used
 * by the effect keys, held on the single lazily created instance.
 */
using AsyncSocketSampleApp;
using ObleBex;
using UnityEngine;





public class abcd
{
    public int a;
    public float b;
    public string name;
}
public class CKeyDownManager
{
    private static CKeyDownManager MyInstance = null;

	/// <summary>
	/// Creates the one instance on first access.
	/// </summary>
	public static CKeyDownManager GetInsyance
	{
		get 
        {
            if (MyInstance == null)
            {
                MyInstance = new CKeyDownManager();                
            }

            return MyInstance;
        }
	}

    public void KeyDownUpdate()
    {
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            return;
        }

        // The entry is cast with as, so it must exist and be a CGUILevelUpText before SetTextData
        // is called; text is set before the window opens.
        if (Input.GetKeyDown("4"))
        {
            ((CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText)).SetTextData(
                 CGUILevelUpText.eTextDataType.LEVEL_UP,
                COtherGameTextXml.GetInstance.GetGameTextData(633));
            CNGUIMngr.GetInstance.OpenGUI("LevelUpTextWin");
        }
        // Example: a count of 3 puts 15, the count times five, between the text entries.
        if (Input.GetKeyDown("5"))
        {
            
             ((CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText)).SetTextData(
                CGUILevelUpText.eTextDataType.SOLDIER_30_LEVEP_UP,
                                    COtherGameTextXml.GetInstance.GetGameTextData(932) +
                                    CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Name +
                                    COtherGameTextXml.GetInstance.GetGameTextData(657) +
                                    (CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Count * 5) +
                                    COtherGameTextXml.GetInstance.GetGameTextData(705));
            CNGUIMngr.GetInstance.OpenGUI("LevelUpTextWin");
        }

        if (Input.GetKeyDown("3"))
        {
            ((CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText)).SetTextData(
                 CGUILevelUpText.eTextDataType.DUNGEOUN_CLEAR_NORMAL,
                COtherGameTextXml.GetInstance.GetGameTextData(633));
            CNGUIMngr.GetInstance.OpenGUI("LevelUpTextWin");
        }

		if (Input.GetKeyDown("p"))
		{
			CPopupManager.GetInstance.PopUpOpen(ePopupType.Texture, COtherGameTextXml.GetInstance.GetGameTextData(1519),
				"[D7FFCC]\"" + COtherGameTextXml.GetInstance.GetGameTextData(1056), 
				COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty , ePopUpWhere.BUYCOMPLETE, 256, null, null);
		}

        // For these keys the window is opened first and its type set afterwards.
        if (Input.GetKeyDown("6"))
        {
            CNGUIMngr.GetInstance.OpenGUI("CashEventWin");
            (CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin).SetType(MemPay.BonusItem);
        }
        if (Input.GetKeyDown("7"))
        {
            CNGUIMngr.GetInstance.OpenGUI("CashEventWin");
            (CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin).SetType(MemPay.FiveHundred);
        }
        if (Input.GetKeyDown("8"))
        {
            CNGUIMngr.GetInstance.OpenGUI("CashEventWin");
            (CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin).SetType(MemPay.OneTHOUSAND);
        }

        if (Input.GetKeyDown("1"))
        {
            CNGUIMngr.GetInstance.OpenGUI("FriendInventoryWin");
        }

        if (Input.GetKeyDown("2"))
        {
            COtherGameTextXml.GetInstance.SetCurrentLanguage("TW");

        }

        if (Input.GetKeyDown("w"))
        {
            CNGUIMngr.GetInstance.OpenGUI("FindWorldBossWin");
        }

        if (Input.GetKeyDown("r"))
        {
            FrmClient.GetInstance.SEND_X2G_CT_MAILBOX_REQ();
        }

        if (Input.GetKeyDown("o"))
        {
            // One request per press, for the first title in NORMAL state; the loop stops after
            // sending it.
            for(int i = 0; i < CPlayerManager.GetInstance.MemTitleInfoList.Count; ++i)
            {
                stTitleConditionInfo titleInfo = CPlayerManager.GetInstance.MemTitleInfoList[i];
                if (titleInfo.MemState != stTitleConditionInfo.eSTATE.NORMAL)
                {
                    continue;
                }

                FrmClient.GetInstance.SEND_X2G_TL_TITLE_COMPENSATE_REQ(titleInfo.MemPk);
                break;
            }
        }

        if (Input.GetKeyDown("b"))
        {
            // ncnt is kept within 0 to 38 and cast to eDamageState, so b and v step one damage
            // state per press and play it on the player's object with the text 100.
            ncnt++;
            if (38 < ncnt)
                ncnt = 38;
            CZoneObject zonePc = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID);
            if (zonePc != null)
            {
                
                CBattleUIEffectManager.GetInstance.Play((eDamageState)ncnt, zonePc.MemGameObject.transform, "100");
            }
        }

        if(Input.GetKeyDown("v"))
        {
            ncnt--;
            if (ncnt <= 0)
            {
                ncnt = 0;
            }

            CZoneObject zonePc = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID);
            if (zonePc != null)
            {
                CBattleUIEffectManager.GetInstance.Play((eDamageState)ncnt, zonePc.MemGameObject.transform, "100");
            }
        }

        if (Input.GetKeyDown("z"))
        {
            FrmClient.GetInstance.Close();
        }

    }

    /// <summary>
    /// Survives between frames as the effect index shared by the b and v keys.
    /// </summary>
    int ncnt = 0;
}
