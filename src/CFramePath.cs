/*
 * Runs the loading screen that checks versions, loads the game data and then switches to the login
 * frame. The work is a series of bool step functions queued in the inherited MemFucActionList.
 * PathIntro queues the version, file-list, battle-map and text loads, ending in PathIntroEnd.
 * PathIntroEnd checks the version and network type and calls PathStart, which queues the data
 * loads ending in NextFrameLogin. Each load step maps the fraction it gets back into its own band
 * of MemProg, and a negative fraction calls NetPopup, whose retry button reruns PathIntro or
 * PathStart. Update draws the progress title and bar from MemProgState and MemProg, and steps the
 * story text.
 */
using UnityEngine;
using System;

public class CFramePath : CFrameBase {
	/// <summary>
	/// Selects which title text and progress values Update draws.
	/// </summary>
	enum eProgText {
		DownSearch,
		Download,
		EngineSetting,
		End,
		UnZip,
		PathIntro,
	};

    /// <summary>
    /// Holds PathIntro while the intro queue runs, then DownSearch and EngineSetting once the steps
    /// queued by PathStart run.
    /// </summary>
    eProgText MemProgState = eProgText.DownSearch;
    ObleBex.CNGUIPath MemPathGUI = new ObleBex.CNGUIPath();
    CLoadZipAssetBundle MemZipAsset = new CLoadZipAssetBundle();
	/// <summary>
	/// Fraction of the main progress bar. Each load step writes its own band so the bar rises from
	/// step to step; for example, LoadGameSoundXML covers 0.12 to 0.22.
	/// </summary>
	float MemProg = 0.0f;
    /// <summary>
    /// Second progress value, passed to the GUI only in the UnZip state.
    /// </summary>
    float MemProg2 = 0.0f;
	int[] MemTime = new int[2];
    /// <summary>
    /// Gates the state-based display and the story handling in Update. PathStart sets it true and
    /// NetPopup clears it.
    /// </summary>
    bool MemNetCheck = false;
    /// <summary>
    /// Stops NetPopup from opening another popup while one is pending; PathIntro and PathStart
    /// clear it.
    /// </summary>
    bool MemIsPopup = false;
    /// <summary>
    /// Set once PathIntroEnd runs, so that NetPopup's retry reruns PathStart instead of the intro.
    /// </summary>
    bool MemIntroCheck = false;
    /// <summary>
    /// Makes the bundle update popup in IsCheckBundleVersion a one-time event; PathIntro resets it.
    /// </summary>
    bool MemIsCheckBundleVersion = false;
    /// <summary>
    /// Set when MemoryCheck finds too little free storage, after which MemoryLack returns false.
    /// </summary>
    private bool MemoryCeck = false;
    bool MemParsingFlag = false;
    Vector3 MemOldDownPos;
    bool test = false;

    Main MemMain = null;

	public CFramePath() {
		MemName = "Frame_Path";
	}

    public override bool PrevLoading() {
        return true;
    }


    /// <summary>
    /// Registers the popup window first so that later steps can open popups, then binds the scene's
    /// loading window and starts the intro queue.
    /// </summary>
    public override void Initialize() {
        CConnection_Confirm.GetInstance.MemoryCheck();
        CNGUIMngr.GetInstance.Init();
        ObleBex.CGUIPopUp MemCGUIPopup = new ObleBex.CGUIPopUp(); 
        CNGUIMngr.GetInstance.SetUIClass("PopupWin", (ObleBex.INGUIWin)MemCGUIPopup);
		MemPathGUI.MemWin = GameObject.Find("LoadPathWin");
		MemPathGUI.Init();
		ObleBex.CFadeInOutManager.GetInstance.FadeIn();
		MemFucActionList.AddNewFunList(FadeStart);
		ObleBex.CFadeInOutManager.GetInstance.Delete();
		CLog.LogB("Initialize");
        // PathIntro clears the action list, so the intro steps it queues replace anything queued
        // above.
        PathIntro(null, null);
    }

    /// <summary>
    /// Resets the retry state and requeues the intro steps. It is also the retry callback of
    /// NetPopup's popup, which is why it closes a popup that is still open.
    /// </summary>
    void PathIntro(GameObject obj_, System.Object data_)
    {
        CDebug.GetInstance.JW("PathIntro 스타트");
        MemProgState = eProgText.PathIntro;
        MemIsPopup = false;
        MemFucActionList.Clear();
        MemZipAsset.ReSetWWW();
        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("PopupWin") && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin != null && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin.activeInHierarchy)
        {
            CNGUIMngr.GetInstance.CloseGUI("PopupWin");
        }
        MemFucActionList.AddNewFunList(LoadVer);
        MemFucActionList.AddNewFunList(LoadFileList);
        MemFucActionList.AddNewFunList(LoadBattleMap);
        MemFucActionList.AddNewFunList(LoadOtherGameTextXml);
        MemFucActionList.AddNewFunList(PathIntroEnd);
        // Lets IsCheckBundleVersion show its update popup again after the intro restarts.
        MemIsCheckBundleVersion = false;
    }

    /// <summary>
    /// Returns true only when no bundle version change is detected. The first time a change is seen
    /// it opens the update popup and returns false, and it returns false on every later call as
    /// well.
    /// </summary>
    bool IsCheckBundleVersion()
    {
        if (MemIsCheckBundleVersion)
            return false;
        
        if (ObleBex.CUI_ConnectManager.Getinstance.IsCheckChangeBundleVersion() && MemIsCheckBundleVersion == false)
        {
            ObleBex.CPopupManager.GetInstance.PopUpOpen(ObleBex.ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(717), COtherGameTextXml.GetInstance.GetGameTextData(1533)
				                                          , COtherGameTextXml.GetInstance.GetGameTextData(1549), ObleBex.ePopUpWhere.NONE, 0, ConnectToAPKUpdate, QuitPopup);

            MemIsCheckBundleVersion = true;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Confirm handler of the update popup: closes the popup and opens the market address, or does
    /// nothing when that address is empty.
    /// </summary>
    void ConnectToAPKUpdate(GameObject obj_, System.Object data_)
    {
        CNGUIMngr.GetInstance.CloseGUI("PopupWin");

        if (ObleBex.CUI_ConnectManager.Getinstance.GetMarketAddressListValue() == string.Empty)
            return;

        Application.OpenURL(ObleBex.CUI_ConnectManager.Getinstance.GetMarketAddressListValue());
    }

    /// <summary>
    /// Polls CPath.MemoryLoad. A negative value raises the network popup; a value below 1 fills the
    /// first 20% of the bar, so 0.5 gives 0.1.
    /// </summary>
    bool LoadPathMemory()
    {
        float nValue = CPath.GetInstance.MemoryLoad();
        if (nValue < 0f)
        {
            CDebug.GetInstance.JW("LoadPathMemory Err");
            NetPopup();
            return false;
        }

        if (1.0f > nValue)
        {
            MemProg = nValue * 0.2f;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only starts the memory query; MemoryCheck reads the result later through MemResult and
    /// Memvalue.
    /// </summary>
    bool LoadMyMemory()
    {
        CMemoryCheck.GetInstance.CallMemoryCheck();

        return true;
    }

    /// <summary>
    /// Compares the size still to download with free storage. When storage is short it opens a
    /// popup whose only button quits and sets MemoryCeck. It returns true either way, which leaves
    /// the decision to stop to MemoryLack.
    /// </summary>
    bool MemoryCheck()
    {
        if (CMemoryCheck.GetInstance.MemResult)
        {
            long nMyAssetsSize = CPath.GetInstance.MemLoadAssetSize;        // 최신 어세트 사이즈
            long nLoadAssetsSize = CPath.GetInstance.MemMyAssetSize;        // 현재 로컬에 저장된 어세트 사이즈
            // The reserve is 20 MiB, or 20,971,520 bytes, so a Memvalue of 100000000 leaves
            // 79,028,480. long.Parse throws if Memvalue is not an integer string.
            CPath.GetInstance.MemAndroidMemorySize = long.Parse(CMemoryCheck.GetInstance.Memvalue) - (1024 * 1024) * 20;        // 안드로이드에 남은 용량

            long nDownAssetSize = nMyAssetsSize - nLoadAssetsSize;  // 최신 어세트와 현재 어세트의 사이즈 차이

            // A negative difference, where the local assets are larger than the latest, never
            // opens the popup.
            if (CPath.GetInstance.MemAndroidMemorySize < nDownAssetSize)
            {
                ObleBex.CPopupManager.GetInstance.PopUpOpen(ObleBex.ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(671), COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty, ObleBex.ePopUpWhere.NONE, null, QuitPopup);
                MemoryCeck = true;
            }
        }
        return true;

    }

    bool MemoryLack()
    {
        if (MemoryCeck)
            return false;
        return true;
    }

    /// <summary>
    /// Queued first by PathStart so that the download-search title shows while the later steps run.
    /// </summary>
    bool SwitchState() {
		MemProgState = eProgText.DownSearch;
		return true;
	}

    /// <summary>
    /// Starts the main data load. It clears pending steps and cached asset paths, closes any open
    /// popup, queues the load steps and re-enables Update's display through MemNetCheck. It is also
    /// the retry callback for network popups once the intro is done.
    /// </summary>
    void PathStart(GameObject obj_ , System.Object data_)
    {
        CDebug.GetInstance.JW("PathStart 스타트");
        MemIsPopup = false;
        MemFucActionList.Clear();
        MemZipAsset.ReSetWWW();
        CLoadAssetBundle.GetInstance.CleanPath();

        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("PopupWin") && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin != null && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin.activeInHierarchy)
        {
            CNGUIMngr.GetInstance.CloseGUI("PopupWin");
        }

        // Queue order shapes the bar. LoadAsset_Zip fills it, ClearMemory restarts it at 0.03, and
        // each later step continues where the one before ended, up to 1.0 at Load_ModelBone.
        MemFucActionList.AddNewFunList(SwitchState);
        MemFucActionList.AddNewFunList(LoadAsset_Zip);
        MemFucActionList.AddNewFunList(ClearMemory);
        MemFucActionList.AddNewFunList(LoadBaseSound);
        MemFucActionList.AddNewFunList(LoadOtherListXML);
        MemFucActionList.AddNewFunList(LoadGameSoundXML);
        MemFucActionList.AddNewFunList(LoadMapListXML);
        MemFucActionList.AddNewFunList(LoadMapInfo);
        MemFucActionList.AddNewFunList(LoadDungeonIconData);
        MemFucActionList.AddNewFunList(Load_Collection);
        MemFucActionList.AddNewFunList(Load_ItemCollection);
        MemFucActionList.AddNewFunList(Load_ModelBone);
        MemFucActionList.AddNewFunList(NextFrameLogin);
        CLog.LogB("CFramePath Initialize OK");
        MemNetCheck = true;
    }

    /// <summary>
    /// Last intro step. It marks the intro done and starts the main load at once when CheckVersion
    /// returns true or the device is on Wi-Fi or cable. Otherwise it asks first: with a retry-only
    /// popup when offline, or with a continue-or-quit popup on other connections such as carrier
    /// data.
    /// </summary>
    bool PathIntroEnd()
    {
        MemIntroCheck = true;
        if (!CVersion.GetInstance.CheckVersion())
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                PathStart(null, null);
            }
            else if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ObleBex.CPopupManager.GetInstance.PopUpOpen(ObleBex.ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(709), COtherGameTextXml.GetInstance.GetGameTextData(1651), string.Empty, ObleBex.ePopUpWhere.NONE, null, PathStart);
            }
            else
            {
                ObleBex.CPopupManager.GetInstance.PopUpOpen(ObleBex.ePopupType.BIG, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(663), COtherGameTextXml.GetInstance.GetGameTextData(1630), COtherGameTextXml.GetInstance.GetGameTextData(1640), ObleBex.ePopUpWhere.NONE, null, PathStart, QuitPopup);
            }
        }
        else
        {
            PathStart(null, null);
        }

        return true;

    }

    /// <summary>
    /// Polls the game text load. A negative value raises the network popup, and the step completes
    /// only at 1.0.
    /// </summary>
    bool LoadOtherGameTextXml()
    {
        float nValue = COtherGameTextXml.GetInstance.Load();
        if (nValue < 0f)
        {
            MemProg = nValue * 0.05f + ( 1 - 0.05f );
            NetPopup();
            return false;
        }

        if (1.0f > nValue)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same polling pattern as LoadPathMemory, applied to CPath.Load with the same first-20% band.
    /// </summary>
    bool LoadPathList()
    {
        float nValue = CPath.GetInstance.Load();
        if (nValue < 0f)
        {
            CDebug.GetInstance.JW("LoadPathList Err");
            NetPopup();
            return false;
        }

        if (1.0f > nValue)
        {
            MemProg = nValue * 0.2f;
            return false;
        }

        CDebug.GetInstance.JW("LoadPathList OK");
        return true;
    }

    /// <summary>
    /// Maps version-load progress to 0.4–0.6 of the bar; 0.5 gives 0.5.
    /// </summary>
    bool LoadVer()
    {
        float nValue = CVersion.GetInstance.Load();
        if (nValue < 0f)
        {
            CDebug.GetInstance.JW("LoadVer Err");
            NetPopup();
            return false;
        }

        if (1.0f > nValue)
        {
            MemProg = nValue * 0.2f + 0.4f;
            return false;
        }
        CDebug.GetInstance.JW("LoadVer OK");
        return true;
    }

    /// <summary>
    /// Maps file-list progress to 0.8–0.9; 0.5 gives 0.85.
    /// </summary>
    bool LoadFileList()
    {
        float nValue = CFileVerManager.GetInstance.ALLLoadFileList();
        if (nValue < 0f)
        {
            NetPopup();
            return false;
        }

        if (1.0f > nValue)
        {
            MemProg = nValue * 0.1f + 0.8f;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Maps battle-map progress to 0.9–0.95; 0.5 gives 0.925.
    /// </summary>
    bool LoadBattleMap()
    {
        float nValue = ObleBex.CMapDataManager.GetInstance.LoadBattleMapData();
        if (nValue < 0f)
        {
            NetPopup();
            return false;
        }

        if (1.0f > nValue)
        {
            MemProg = nValue * 0.05f + 0.9f;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Stops Update's state display and opens a single retry popup. The retry callback is PathIntro
    /// until PathIntroEnd has run and PathStart after that, and both of these clear MemIsPopup.
    /// </summary>
    void NetPopup()
    {
        // Cleared on every call, even when a popup is already open.
        MemNetCheck = false;
        if (MemIsPopup == false)
        {
			if(!MemIntroCheck)
			{
				CDebug.GetInstance.JW("네트워크에러 NetPopup : PathIntro");
                ObleBex.CPopupManager.GetInstance.PopUpOpen(ObleBex.ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(709), COtherGameTextXml.GetInstance.GetGameTextData(1651), string.Empty, ObleBex.ePopUpWhere.NONE, null, PathIntro);
			}
			else
			{
                CDebug.GetInstance.JW("네트워크에러 NetPopup : PathStart");
                ObleBex.CPopupManager.GetInstance.PopUpOpen(ObleBex.ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(709), COtherGameTextXml.GetInstance.GetGameTextData(1651), string.Empty, ObleBex.ePopUpWhere.NONE, null, PathStart);
			}
            MemIsPopup = true;
        }
    }

    /// <summary>
    /// Queued step that advances the fade manager and returns its result.
    /// </summary>
    bool FadeStart()
    {
        return ObleBex.CFadeInOutManager.GetInstance.Update();
    }

    public override void Update() {
		base.Update();
        // Checked every frame before anything else. The MemIsPopup guard in NetPopup stops this
        // from opening a popup on each frame.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NetPopup();
            return;
        }
		// The intro state is drawn before the MemNetCheck gate because MemNetCheck stays false
		// until PathStart sets it.
		if(MemProgState == eProgText.PathIntro)
        {
			string strText = COtherGameTextXml.GetInstance.GetGameTextData(1038);
			MemPathGUI.SetTitleName(string.Empty, strText);
			MemPathGUI.SetProgress( MemProg, 0.0f );
            
        }
        // Everything below, including the story text, runs only while MemNetCheck is true.
        if (!MemNetCheck)
        {
            return;
        }
        switch(MemProgState)
        {
            
        case eProgText.DownSearch:
            string strText = COtherGameTextXml.GetInstance.GetGameTextData(1004);
            MemPathGUI.SetTitleName( string.Empty, strText );
			MemPathGUI.SetProgress( MemProg, 0.0f );
            break;

        case eProgText.EngineSetting:
            string strText2 = COtherGameTextXml.GetInstance.GetGameTextData(929);
            MemPathGUI.SetTitleName(string.Empty, strText2);
            MemPathGUI.SetProgress(MemProg, 0.0f);
            break;

        case eProgText.UnZip:
            string strText3 = COtherGameTextXml.GetInstance.GetGameTextData(1130);
            // The title shows the zip name up to its first dot, so "data.zip" shows "data".
            string[] strWorld = CVersion.GetInstance.MemZipFileName.Split('.');
            MemPathGUI.SetTitleName(strWorld[0], strText3);
            MemPathGUI.SetProgress( MemProg, MemProg2 );
            break;
		}

        // While a touch is active, story counts other than 0, 4 and 7 show the next text at once.
        // At 0, 4 and 7 the texture changes after the touch has lasted 1.2 seconds, and a fade
        // runs first if one was requested.
        if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouch)
        {
            ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchTime += Time.deltaTime;
            if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount != 4 && ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount != 7 && ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount != 0)
            {
                ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouch = false;
                MemPathGUI.OutputText(ObleBex.CNGUIPathStoryMngr.GetInstance.MemStoryTexts, ObleBex.CNGUIPathStoryMngr.GetInstance.MemTitleTexts);
                ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount += 1;
            }
            else
            {
                if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemFadeInOutStart)
                {
                    MemPathGUI.FadeInOut();
                    ObleBex.CNGUIPathStoryMngr.GetInstance.MemFadeInOutStart = false;
                }
				if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchTime >= 1.2f)
                {
                    ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouch = false;
                    if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount == 0)
                        MemPathGUI.TextureChange_2();
                    else if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount == 4)
                        MemPathGUI.TextureChange();
                    else if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount == 7)
                        MemPathGUI.TextureChange_3();
                    MemPathGUI.OutputText(ObleBex.CNGUIPathStoryMngr.GetInstance.MemStoryTexts, ObleBex.CNGUIPathStoryMngr.GetInstance.MemTitleTexts);
                    ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount += 1;
                }
            }
            // Wraps the story index back to 0 after the last text, so the sequence repeats from
            // its first texture change.
            if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount >= ObleBex.CNGUIPathStoryMngr.GetInstance.MemStoryTexts.Count)
            {
                ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount = 0;
            }
        }

        // The show timer advances every frame; once it reaches 2.2 seconds, MemShow is set and the
        // timer restarts from zero.
        ObleBex.CNGUIPathStoryMngr.GetInstance.MemShowTime += Time.deltaTime;
        if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemShowTime >= 2.2f && !ObleBex.CNGUIPathStoryMngr.GetInstance.MemShow)
        {
            if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount != 4 || ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount != 7 || ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount != 0)
            {
                if (!ObleBex.CNGUIPathStoryMngr.GetInstance.MemShow)
                {
                    ObleBex.CNGUIPathStoryMngr.GetInstance.MemShow = true;
                    ObleBex.CNGUIPathStoryMngr.GetInstance.MemShowTime = 0;
                }
            }
            else if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemShowTime >= 4.4f && !ObleBex.CNGUIPathStoryMngr.GetInstance.MemShow)
            {
                ObleBex.CNGUIPathStoryMngr.GetInstance.MemShow = true;
                ObleBex.CNGUIPathStoryMngr.GetInstance.MemShowTime = 0;
            }
        }
        else if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemShowTime >= 2.2f && ObleBex.CNGUIPathStoryMngr.GetInstance.MemShow)
        {
            if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount != 4 || ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount != 7 || ObleBex.CNGUIPathStoryMngr.GetInstance.MemTouchCount != 0)
            {
                ObleBex.CNGUIPathStoryMngr.GetInstance.MemShow = true;
                ObleBex.CNGUIPathStoryMngr.GetInstance.MemShowTime = 0;
            }
            else if (ObleBex.CNGUIPathStoryMngr.GetInstance.MemShowTime >= 4.4f && !ObleBex.CNGUIPathStoryMngr.GetInstance.MemShow)
            {
                ObleBex.CNGUIPathStoryMngr.GetInstance.MemShow = true;
                ObleBex.CNGUIPathStoryMngr.GetInstance.MemShowTime = 0;
            }
        }
    }

    /// <summary>
    /// Marks the engine-setting phase with a full bar and converts the version data, completing in
    /// a single call.
    /// </summary>
    bool LoadAsset_Zip()
    {
      
            MemProgState = eProgText.EngineSetting;
            MemProg = 1.00f;
            CVersion.GetInstance.ConvertVersion();
        
        return true;
    }

    /// <summary>
    /// Frees unused assets and forces a garbage collection before the data loads, then sets the bar
    /// to 0.03, where the post-download bands start.
    /// </summary>
    bool ClearMemory()
    {
		Resources.UnloadUnusedAssets();
		GC.Collect();
		MemProg = 0.03f;
		CLog.LogB("ClearMemory OK");
		return true;
    }

    /// <summary>
    /// Needs a scene object named SoundManager that carries an ObleBex.Soundmanager component; if
    /// there is none, Find returns null and this line throws.
    /// </summary>
    bool LoadBaseSound()
    {
        GameObject.Find("SoundManager").GetComponent<ObleBex.Soundmanager>().LoadBaseSound();
        MemProg = 0.06f;
        CLog.LogB("LoadBaseSound OK");
        return true;
    }

    /// <summary>
    /// Maps progress to 0.09–0.12. The bar is written before the completion check, so the final
    /// value is shown too.
    /// </summary>
    bool LoadOtherListXML()
    {
        float nValue = ObleBex.COtherXMLParser.GetInstance.Load();
        if (nValue < 0f)
        {
            NetPopup();
            return false;
        }
        MemProg = 0.03f * nValue + 0.09f;
        if (1.0f > nValue)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Last load step, covering 0.98–1.0. SettingByte runs only once the user model load reports
    /// 1.0.
    /// </summary>
    bool Load_ModelBone()
    {
        float nValue = ObleBex.CCharacterAssetLoadManager.GetInstace.LoadUser();
        if (nValue < 0f)
        {
            NetPopup();
            return false;
        }
		MemProg = 0.02f * nValue + 0.98f;
        if (1.0f > nValue)
        {
            return false;
        }

		ObleBex.CLoadCharacterManager.GetInstace.SettingByte();
        
        CLog.LogB(COtherGameTextXml.GetInstance.GetGameTextData(1055));
        return true;
    }

    /// <summary>
    /// Band 0.12–0.22; 0.5 gives 0.17.
    /// </summary>
    bool LoadGameSoundXML()
    {
        float nValue = ObleBex.CGameSoundXMLParser.GetInstance.Load();
        if (nValue < 0f)
        {
            NetPopup();
            return false;
        }
        MemProg = 0.1f * nValue + 0.12f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("LoadGameSoundXML OK");
        return true;
    }

    /// <summary>
    /// Band 0.22–0.25; 0.5 gives 0.235.
    /// </summary>
    bool LoadMapListXML()
    {
        float nValue = ObleBex.CMapDataManager.GetInstance.LoadMapList();
        if (nValue < 0f)
        {
            NetPopup();
            return false;
        }
        MemProg = 0.03f * nValue + 0.22f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("LoadMapListXML OK");
        return true;
    }

    /// <summary>
    /// Widest band, 0.25–0.92; 0.5 gives 0.585.
    /// </summary>
    bool LoadMapInfo()
    {
        float nValue = ObleBex.CMapDataManager.GetInstance.LoadMiniMapInfo();
        if (nValue < 0f)
        {
            NetPopup();
            
        }
        MemProg = 0.67f * nValue + 0.25f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("LoadMapInfo OK");
        return true;
    }

    /// <summary>
    /// Maps error-code list progress to 0.28–0.31 and completes at 1.0.
    /// </summary>
    bool LoadErrCodeListXML()
    {
        float nValue = CErrCodeXMLParser.GetInstance.Load();
        MemProg = 0.03f * nValue + 0.28f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("LoadErrCodeListXML OK");
        return true;
    }
    /// <summary>
    /// Band 0.92–0.94, continuing from the end of LoadMapInfo.
    /// </summary>
    bool LoadDungeonIconData()
    {
        float nValue = ObleBex.CDungeonIconData.GetInstance.Load();
        if (nValue < 0f)
        {
            NetPopup();
            return false;
        }
        MemProg = 0.02f * nValue + 0.92f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("LoadDungeonIconData OK");
        return true;
    }

   
    /// <summary>
    /// Band 0.94–0.96.
    /// </summary>
    bool Load_Collection()
    {
        float nValue = ObleBex.CMercenaryCollectionDataManager.GetInstance.Load();
        if (nValue < 0f)
        {
            NetPopup();
            return false;
        }
        MemProg = 0.02f * nValue + 0.94f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("Load_Collection OK");
        return true;
    }

    /// <summary>
    /// Band 0.96–0.98, ending where Load_ModelBone begins.
    /// </summary>
    bool Load_ItemCollection()
    {
        float nValue = ObleBex.CEquipCollectionDataManager.GetInstance.Load();
        if (nValue < 0f)
        {
            NetPopup();
            return false;
        }
        MemProg = 0.02f * nValue + 0.96f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("Load_ItemCollection OK");
        return true;
    }

    /// <summary>
    /// Reads the generator's ReadyToUse directly as a fraction, with no failure branch; band
    /// 0.51–0.61.
    /// </summary>
    bool Load_Character()
    {
        float nValue = ObleBex.CLoaderCharacter.GetInstance.MemGenerator.ReadyToUse;
        MemProg = 0.1f * nValue + 0.51f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("Load_Character OK");
        return true;
    }

    /// <summary>
    /// Band 0.61–0.70, with the same direct ReadyToUse read.
    /// </summary>
    bool Load_Weapon()
    {
        float nValue = ObleBex.CLoaderWeapon.GetInstance.MemGenerator.ReadyToUse;
        MemProg = 0.09f * nValue + 0.61f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("Load_Weapon OK");
        return true;
    }

    /// <summary>
    /// Band 0.7–0.8.
    /// </summary>
    bool Load_Npc()
    {
        float nValue = ObleBex.CLoaderNpc.GetInstance.MemGenerator.ReadyToUse;
        MemProg = 0.1f * nValue + 0.7f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("Load_Npc OK");
        return true;
    }

    /// <summary>
    /// Band 0.8–1.0.
    /// </summary>
    bool Load_AnotherCharacter()
    {
        float nValue = ObleBex.CLoaderAnotherCharacter.GetInstance.MemGenerator.ReadyToUse;
        MemProg = 0.2f * nValue + 0.8f;
        if (1.0f > nValue)
        {
            return false;
        }
        CLog.LogB("Load_AnotherCharacter OK");
        return true;
    }

	/// <summary>
	/// Last step of the queue built by PathStart. It starts the fade-out and appends FadeStart and
	/// FrameLoginGO after itself, so the frame change follows the fade.
	/// </summary>
	bool NextFrameLogin()
	{
		ObleBex.CFadeInOutManager.GetInstance.SetFadeOut();
		MemFucActionList.AddNewFunList(FadeStart);
		MemFucActionList.AddNewFunList(FrameLoginGO);
        AsyncSocketSampleApp.FrmClient.GetInstance.PacketAdd();

        
        CLog.LogB("NextFrameLogin OK");

		return true;
	}
	
	/// <summary>
	/// Replaces this frame with a new login frame.
	/// </summary>
	bool FrameLoginGO()
	{
		CFrameManager.GetInstance.ChangeFrame(new CFrameLogin());
		return true;
	}
	
	public override bool Release() {
		base.Release();
		return true;
	}
}
