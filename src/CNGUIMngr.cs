using System.Collections.Generic;
using UnityEngine;
using ObleBex;

/// <summary>
/// Keeps every window by name. SetUIClass registers a window with the camera layer and anchor
/// it lives under; its prefab (named like the window) is loaded, made a child of
/// "UI Root/Camera_{layer}/Anchor-{side}", hidden, and handed to the window's Init. A window whose
/// BeforeLoading or prefab is not ready yet waits in the open-UI list that Update works through.
/// OpenGUI and CloseGUI show and hide a window by name, the close list holds what the back key
/// closes, and each Init*GUI call builds the windows of one screen.
/// </summary>
public class CNGUIMngr
{
	public enum LayerNumber
	{
		FIRST = 1,
		FIFTH = 5,
	}

	// Camera of the basic centre UI (Camera_1).
	public enum eUICenterType
	{
		UCT_Basic = 1,
	}

	// Camera drawn above every window (Camera_5).
	public enum eGUIWinType
	{
		UPPER_UI_MOVE = 5,
	}

	private class CWinSetting
	{
		public int MemLayer;
		public UIAnchor.Side MemSide;
		// Open the window as soon as its prefab is loaded.
		public bool MemOpen;
	}

	private const int UI_CAMERA_COUNT = 6;
	private const string UI_ROOT_NAME = "UI Root";
	// Folder of the UI asset bundles that the patch delivers.
	private const string UI_BUNDLE_PATH = "UI";
	// Folder of the UI prefabs built into the client.
	private const string UI_RESOURCE_PATH = "UIPrefab/";
	private const string SMALL_LOAD_WIN = "GUI_SmallLoadWin";
	private const string FRONT_BOX = "FrontBox";

	// The seven anchor panels of the battle window, in the order CUIBattle.InitSetData takes them.
	private static readonly string[] BATTLE_PANEL_NAME = new string[]
	{
		"BattleTopLeftWin", "BattleTopWin", "BattleTopRightWin",
		"BattleBottomLeftWin", "BattleBottomWin", "BattleBottomRightWin", "BattleCenterWin",
	};
	private static readonly UIAnchor.Side[] BATTLE_PANEL_SIDE = new UIAnchor.Side[]
	{
		UIAnchor.Side.TopLeft, UIAnchor.Side.Top, UIAnchor.Side.TopRight,
		UIAnchor.Side.BottomLeft, UIAnchor.Side.Bottom, UIAnchor.Side.BottomRight, UIAnchor.Side.Center,
	};
	private const int BATTLE_PANEL_LAYER = 1;

	private static CNGUIMngr Instance;

	public static CNGUIMngr GetInstance
	{
		get
		{
			if (null == Instance)
			{
				Instance = new CNGUIMngr();
			}
			return Instance;
		}
	}

	//--------------------------------------------------
	// member
	//--------------------------------------------------
	public Dictionary<string, INGUIWin> MemGUIList = new Dictionary<string, INGUIWin>();
	// What the back key closes, the last opened at the end.
	public List<INGUICloseType> MemCloseUIList = new List<INGUICloseType>();
	public Camera[] MemUICamera = new Camera[UI_CAMERA_COUNT];
	// Names of the shown windows in the order they were opened.
	public List<string> MemOpenOrder = new List<string>();

	// Set while the back key must not close windows.
	public bool NotCoercively = false;
	public bool MemOpenBattleGUI = false;
	public bool MemBattleMapFlag = false;
	public bool MemRewardBoxFlag = false;
	public bool MemScenarioFlag = false;
	public CGUIScenarioTalk MemScenario = null;
	public int MemCheckSmallLoadWinCount = 0;

	private GameObject MemUIRoot = null;
	private Dictionary<string, CWinSetting> MemWinSetting = new Dictionary<string, CWinSetting>();
	// Windows registered but not loaded yet.
	private List<string> MemOpenUIList = new List<string>();
	private Dictionary<string, Object> MemPrefabList = new Dictionary<string, Object>();
	// Windows made by the Init*GUI call of each screen.
	private List<string> MemLoginGUI = new List<string>();
	private List<string> MemCharMakeGUI = new List<string>();
	private List<string> MemLoadGUI = new List<string>();
	private List<string> MemMainGUI = new List<string>();
	private List<string> MemBattleGUI = new List<string>();
	// Windows registered while a battle frame is current; the loading screen after the battle
	// destroys them while they live (its UI root goes when the load ends).
	private List<string> MemBattleFrameGUI = new List<string>();
	private GameObject[] MemBattlePanel = new GameObject[BATTLE_PANEL_NAME.Length];
	private GameObject MemFrontBox = null;

	public CNGUIMngr()
	{
	}

	//--------------------------------------------------
	// root, cameras, prefabs
	//--------------------------------------------------

	/// <summary>
	/// Finds the UI root of the current scene and its cameras Camera_0 to Camera_5. A scene with
	/// no UI root gets one made from the "UI Root" prefab.
	/// </summary>
	public void Init()
	{
		MemUIRoot = GameObject.Find(UI_ROOT_NAME);
		if (null == MemUIRoot)
		{
			MemUIRoot = InstantiatePrefab(UI_ROOT_NAME, null);
		}

		for (int i = 0; i < UI_CAMERA_COUNT; ++i)
		{
			MemUICamera[i] = null;
			if (null == MemUIRoot)
			{
				continue;
			}
			Transform cam = MemUIRoot.transform.FindChild("Camera_" + i);
			if (null != cam)
			{
				MemUICamera[i] = cam.GetComponent<Camera>();
			}
		}
	}

	private void CheckRoot()
	{
		// The loading screen destroys the old root once the next scene is in.
		if (null == MemUIRoot)
		{
			Init();
		}
	}

	public Camera GetUICamera(int index_)
	{
		CheckRoot();
		if (0 > index_ || MemUICamera.Length <= index_)
		{
			return null;
		}
		return MemUICamera[index_];
	}

	public Camera GetUICamera(eUICenterType type_)
	{
		return GetUICamera((int)type_);
	}

	public Camera GetUICamera(eGUIWinType type_)
	{
		return GetUICamera((int)type_);
	}

	private Transform GetAnchor(int layer_, UIAnchor.Side side_)
	{
		Camera cam = GetUICamera(layer_);
		if (null == cam)
		{
			return null == MemUIRoot ? null : MemUIRoot.transform;
		}
		return cam.transform.FindChild("Anchor-" + side_.ToString());
	}

	/// <summary>
	/// The prefab named name_: from its UI asset bundle when the patch delivered one, else the
	/// prefab built into the client. Null while the bundle is still loading, so callers ask again
	/// on a later frame.
	/// </summary>
	public Object LoadPrefab(string name_)
	{
		Object prefab = null;
		if (MemPrefabList.TryGetValue(name_, out prefab) && null != prefab)
		{
			return prefab;
		}
		prefab = null;

		string bundle = name_.ToLower();
		CLoadAssetBundle.LOAD_RETURN_TYPE ret = CLoadAssetBundle.GetInstance.Load(bundle, UI_BUNDLE_PATH, false, false);
		if (CLoadAssetBundle.LOAD_RETURN_TYPE.Loading == ret)
		{
			return null;
		}

		if (CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR != ret)
		{
			float progress = CLoadAssetBundle.GetInstance.Progress(bundle);
			if (0.0f <= progress && 1.0f > progress)
			{
				return null;
			}
			if (1.0f <= progress)
			{
				CLoadAssetBundle.GetInstance.LoadAsset(bundle, name_, typeof(GameObject), out prefab);
			}
			else
			{
				// No such bundle: the request is dropped.
				CLoadAssetBundle.GetInstance.ResetWWW(bundle);
			}
		}

		if (null == prefab)
		{
			prefab = Resources.Load(UI_RESOURCE_PATH + name_);
		}

		if (null != prefab)
		{
			MemPrefabList[name_] = prefab;
		}
		return prefab;
	}

	private GameObject InstantiatePrefab(string name_, Transform parent_)
	{
		GameObject prefab = LoadPrefab(name_) as GameObject;
		if (null == prefab)
		{
			return null;
		}

		GameObject obj = Object.Instantiate(prefab) as GameObject;
		if (null == obj)
		{
			return null;
		}
		obj.name = name_;
		if (null != parent_)
		{
			obj.transform.parent = parent_;
			obj.transform.localPosition = prefab.transform.localPosition;
			obj.transform.localRotation = prefab.transform.localRotation;
			obj.transform.localScale = prefab.transform.localScale;
			obj.layer = parent_.gameObject.layer;
		}
		return obj;
	}

	//--------------------------------------------------
	// windows by name
	//--------------------------------------------------

	/// <summary>
	/// Registers win_ under name_; it loads when first opened (OpenGUI) or asked for by another
	/// window's Init (InitSubGUI), its BeforeLoading gating the load. A window already registered
	/// under the name is destroyed and replaced; if it was shown, the new one is shown once loaded.
	/// Returns true when the window is loaded and shown after the call.
	/// </summary>
	public bool SetUIClass(string name_, INGUIWin win_, int layer_ = 1, UIAnchor.Side side_ = UIAnchor.Side.Center)
	{
		return RegisterWin(name_, win_, layer_, side_, false);
	}

	private bool RegisterWin(string name_, INGUIWin win_, int layer_, UIAnchor.Side side_, bool open_)
	{
		if (null == win_)
		{
			return false;
		}
		if (CFrameManager.GetInstance.CurrentFrame is CFrameDungeon && false == MemBattleFrameGUI.Contains(name_))
		{
			MemBattleFrameGUI.Add(name_);
		}

		bool open = open_;
		INGUIWin old;
		if (MemGUIList.TryGetValue(name_, out old) && null != old)
		{
			if (old == win_)
			{
				if (open_)
				{
					OpenGUI(name_);
				}
				return win_.IsOpen();
			}
			open = open || old.IsOpen();
			RemoveWin(name_);
		}

		MemGUIList[name_] = win_;
		CWinSetting setting = new CWinSetting();
		setting.MemLayer = layer_;
		setting.MemSide = side_;
		setting.MemOpen = open;
		MemWinSetting[name_] = setting;

		if (open && false == MemOpenUIList.Contains(name_))
		{
			MemOpenUIList.Add(name_);
		}

		return win_.IsOpen();
	}

	// Destroys the window under name_ (unless the same object is still registered under another
	// name) and forgets the name.
	private void RemoveWin(string name_)
	{
		INGUIWin win;
		if (false == MemGUIList.TryGetValue(name_, out win))
		{
			return;
		}
		MemGUIList.Remove(name_);
		MemWinSetting.Remove(name_);
		MemOpenUIList.Remove(name_);
		MemOpenOrder.Remove(name_);
		RemoveCloseEntry(name_, true, true);

		if (null != win && false == MemGUIList.ContainsValue(win))
		{
			win.Destroy();
		}
	}

	/// <summary>
	/// Loads the prefab of a registered window, hides it and runs its Init, then shows it when
	/// an open waits. The window's BeforeLoading gates both the load and every open. False while
	/// the window or its prefab is not ready.
	/// </summary>
	private bool LoadWin(string name_)
	{
		INGUIWin win;
		if (false == MemGUIList.TryGetValue(name_, out win) || null == win)
		{
			MemOpenUIList.Remove(name_);
			return false;
		}

		CWinSetting setting = GetSetting(name_);

		if (null == win.MemWin)
		{
			if (false == win.BeforeLoading())
			{
				return false;
			}

			CheckRoot();
			GameObject obj = InstantiatePrefab(name_, GetAnchor(setting.MemLayer, setting.MemSide));
			if (null == obj)
			{
				return false;
			}
			obj.SetActive(false);

			MemOpenUIList.Remove(name_);
			win.MemWin = obj;
			win.MemOpen = 0;
			win.Init();

			if (setting.MemOpen)
			{
				setting.MemOpen = false;
				win.Open();
			}
			return true;
		}

		if (setting.MemOpen)
		{
			if (false == win.BeforeLoading())
			{
				return false;
			}
			setting.MemOpen = false;
			MemOpenUIList.Remove(name_);
			win.Open();
			return true;
		}

		MemOpenUIList.Remove(name_);
		return true;
	}

	private CWinSetting GetSetting(string name_)
	{
		CWinSetting setting;
		if (false == MemWinSetting.TryGetValue(name_, out setting))
		{
			setting = new CWinSetting();
			setting.MemLayer = 1;
			setting.MemSide = UIAnchor.Side.Center;
			MemWinSetting[name_] = setting;
		}
		return setting;
	}

	/// <summary>
	/// Loads a window registered by SetUIClass at once, from inside another window's Init.
	/// </summary>
	public void InitSubGUI(string name_)
	{
		if (false == MemGUIList.ContainsKey(name_))
		{
			return;
		}
		LoadWin(name_);
	}

	/// <summary>
	/// Shows the window registered under name_. A window that is not loaded yet (or whose object
	/// went with an old UI root), or whose BeforeLoading is not ready, waits in the open-UI list
	/// and is shown by Update when ready.
	/// </summary>
	public void OpenGUI(string name_)
	{
		INGUIWin win;
		if (false == MemGUIList.TryGetValue(name_, out win) || null == win)
		{
			Debug.Log("CNGUIMngr.OpenGUI: no window " + name_);
			return;
		}

		GetSetting(name_).MemOpen = true;
		if (false == MemOpenUIList.Contains(name_))
		{
			MemOpenUIList.Add(name_);
		}
		LoadWin(name_);
	}

	public void CloseGUI(string name_)
	{
		INGUIWin win;
		if (false == MemGUIList.TryGetValue(name_, out win) || null == win)
		{
			return;
		}

		// An open still waiting is dropped.
		CWinSetting setting;
		if (MemWinSetting.TryGetValue(name_, out setting))
		{
			setting.MemOpen = false;
		}

		if (null != win.MemWin)
		{
			MemOpenUIList.Remove(name_);
			win.Close();
		}
	}

	/// <summary>
	/// The window under name_ as T while it is shown, else null.
	/// </summary>
	public T GetClassAtOpen<T>(string name_) where T : INGUIWin
	{
		INGUIWin win;
		if (false == MemGUIList.TryGetValue(name_, out win) || null == win)
		{
			return null;
		}
		if (null == win.MemWin || false == win.MemWin.activeSelf)
		{
			return null;
		}
		return win as T;
	}

	public bool CheckActiveInHierarchy(string name_)
	{
		INGUIWin win;
		if (false == MemGUIList.TryGetValue(name_, out win) || null == win)
		{
			return false;
		}
		return null != win.MemWin && win.MemWin.activeInHierarchy;
	}

	/// <summary>
	/// Number of registered windows still waiting to be loaded.
	/// </summary>
	public int GetOpenUIListCnt()
	{
		return MemOpenUIList.Count;
	}

	/// <summary>
	/// Names of the shown windows, those opened through Open in their opening order first.
	/// </summary>
	public List<string> GetOpenWinNames()
	{
		List<string> names = new List<string>();
		foreach (string name in MemOpenOrder)
		{
			if (CheckActiveInHierarchy(name) && false == names.Contains(name))
			{
				names.Add(name);
			}
		}
		foreach (KeyValuePair<string, INGUIWin> kv in MemGUIList)
		{
			if (CheckActiveInHierarchy(kv.Key) && false == names.Contains(kv.Key))
			{
				names.Add(kv.Key);
			}
		}
		return names;
	}

	// Called by INGUIWin.Open, Close and Destroy.
	public void SetOpenOrder(INGUIWin win_, bool open_)
	{
		foreach (KeyValuePair<string, INGUIWin> kv in MemGUIList)
		{
			if (kv.Value != win_)
			{
				continue;
			}
			MemOpenOrder.Remove(kv.Key);
			if (open_)
			{
				MemOpenOrder.Add(kv.Key);
			}
		}
	}

	/// <summary>
	/// Loads the windows still waiting, then updates every shown window once.
	/// </summary>
	public void Update()
	{
		if (0 < MemOpenUIList.Count)
		{
			string[] waiting = MemOpenUIList.ToArray();
			for (int i = 0; i < waiting.Length; ++i)
			{
				LoadWin(waiting[i]);
			}
		}

		List<INGUIWin> shown = new List<INGUIWin>();
		foreach (INGUIWin win in MemGUIList.Values)
		{
			if (null != win && null != win.MemWin && win.MemWin.activeSelf && false == shown.Contains(win))
			{
				shown.Add(win);
			}
		}
		for (int i = 0; i < shown.Count; ++i)
		{
			shown[i].Update();
		}
	}

	/// <summary>
	/// Destroys every window (at logout); the next screen registers its own.
	/// </summary>
	public void Destroy()
	{
		List<INGUIWin> wins = new List<INGUIWin>();
		foreach (INGUIWin win in MemGUIList.Values)
		{
			if (null != win && false == wins.Contains(win))
			{
				wins.Add(win);
			}
		}

		MemGUIList.Clear();
		MemWinSetting.Clear();
		MemOpenUIList.Clear();
		MemOpenOrder.Clear();
		MemLoginGUI.Clear();
		MemCharMakeGUI.Clear();
		MemLoadGUI.Clear();
		MemMainGUI.Clear();
		MemBattleGUI.Clear();
		MemBattleFrameGUI.Clear();

		for (int i = 0; i < wins.Count; ++i)
		{
			wins[i].Destroy();
		}
		DestroyBattlePanel();
		FrontBoxDelete();

		MemOpenBattleGUI = false;
		MemBattleMapFlag = false;
		MemRewardBoxFlag = false;
		MemScenarioFlag = false;
		MemScenario = null;
		MemCheckSmallLoadWinCount = 0;
	}

	//--------------------------------------------------
	// screens
	//--------------------------------------------------

	private void DestroyScreen(List<string> screen_)
	{
		for (int i = 0; i < screen_.Count; ++i)
		{
			RemoveWin(screen_[i]);
		}
		screen_.Clear();
	}

	// Registers one window of a screen; open_ shows it once it is loaded.
	private void AddScreenWin(List<string> screen_, string name_, INGUIWin win_, int layer_, bool open_)
	{
		RegisterWin(name_, win_, layer_, UIAnchor.Side.Center, open_);
		LoadWin(name_);
		screen_.Add(name_);
	}

	/// <summary>
	/// Login screen: GUI_LoginBGWin and GUI_LoginWin shown, GUI_GameAgreementWin ready.
	/// </summary>
	public void InitLoginGUI()
	{
		Init();
		DestroyScreen(MemCharMakeGUI);
		DestroyScreen(MemLoginGUI);

		AddScreenWin(MemLoginGUI, "GUI_LoginBGWin", new CNGUILoginBG(), 0, true);
		AddScreenWin(MemLoginGUI, "GUI_GameAgreementWin", new CGUIGameAgreementWin(), 2, false);
		AddScreenWin(MemLoginGUI, "GUI_LoginWin", new CNGUILogin(), 1, true);
	}

	/// <summary>
	/// Character making: GUI_CharMakeWin shown, GUI_InputNamePopupWin ready.
	/// </summary>
	public void InitChrMakeGUI()
	{
		Init();
		DestroyScreen(MemLoginGUI);
		DestroyScreen(MemCharMakeGUI);

		AddScreenWin(MemCharMakeGUI, "GUI_CharMakeWin", new CNGUICharMake(), 1, true);
		AddScreenWin(MemCharMakeGUI, "GUI_InputNamePopupWin", new CNGUIInputName(), 2, false);
	}

	/// <summary>
	/// Loading screen: GUI_LoadWin shown; the windows of a battle left are destroyed first.
	/// </summary>
	public void InitGUILoading()
	{
		Init();
		DestroyScreen(MemLoginGUI);
		DestroyScreen(MemCharMakeGUI);
		DestroyScreen(MemLoadGUI);
		DestroyScreen(MemBattleFrameGUI);

		AddScreenWin(MemLoadGUI, "GUI_LoadWin", new CNGUIPrefab(), 5, true);
	}

	/// <summary>
	/// Town and field: the main status and corner windows, the one-line chat and the notice
	/// shown; the tutorial, item and sale popups ready.
	/// </summary>
	public void InitMainUI()
	{
		Init();
		DestroyScreen(MemLoadGUI);
		DestroyScreen(MemBattleGUI);
		DestroyScreen(MemMainGUI);
		DestroyBattlePanel();

		AddScreenWin(MemMainGUI, "MainStatusWin", new CGUIMainStatus(), 1, true);
		AddScreenWin(MemMainGUI, "MainTopLeftWin", new CGUIMainLeft(), 1, true);
		AddScreenWin(MemMainGUI, "MainTopRightWin", new CGUIMainTopRight(), 1, true);
		AddScreenWin(MemMainGUI, "MainBottomLeftWin", new CUI_Controller_Left(), 1, true);
		AddScreenWin(MemMainGUI, "MainBottomRightWin", new CUI_Controller_Right(), 1, true);
		AddScreenWin(MemMainGUI, "Chat_OneLineWin", new CUI_Chatting_OneLine(), 1, true);
		AddScreenWin(MemMainGUI, "NoticeWin", new CNGUI_Notice(), 4, true);
		AddScreenWin(MemMainGUI, "TutorialWin", new CGUITutorial(), 5, false);
		AddScreenWin(MemMainGUI, "Popup_ItemWin", new CUI_PopUp_Item(), 2, false);
		AddScreenWin(MemMainGUI, CPopupManager.SALE_POPUP_WIN, new CUI_Inven_SalePopup(), 2, false);
	}

	/// <summary>
	/// Hides the windows of the main screen before a map is loaded.
	/// </summary>
	public void CloseMainGUI()
	{
		CloseAllUICoercively();
		for (int i = 0; i < MemMainGUI.Count; ++i)
		{
			CloseGUI(MemMainGUI[i]);
		}
	}

	/// <summary>
	/// Records whether the zone being loaded is a battle map; the back key acts on it.
	/// </summary>
	public void BattleFlagSetting(int zoneType_)
	{
		switch ((eZoneType)zoneType_)
		{
			case eZoneType.NORMAL_DUNGEON:
			case eZoneType.SPECIAL_DUNGEON:
			case eZoneType.TUTORIAL_DUNGEON:
			case eZoneType.WORLD_BOSS:
			case eZoneType.RANK_BATTLE:
				MemBattleMapFlag = true;
				break;
			default:
				MemBattleMapFlag = false;
				break;
		}
	}

	//--------------------------------------------------
	// battle
	//--------------------------------------------------

	/// <summary>
	/// True once the prefabs of the seven battle panels are loaded.
	/// </summary>
	public bool BattleUiLoadTexture()
	{
		bool done = true;
		for (int i = 0; i < BATTLE_PANEL_NAME.Length; ++i)
		{
			if (null == LoadPrefab(BATTLE_PANEL_NAME[i]))
			{
				done = false;
			}
		}
		return done;
	}

	/// <summary>
	/// Makes the seven battle panels, hidden, under their anchors. True once all exist.
	/// </summary>
	public bool CreateBattlePrefab()
	{
		CheckRoot();
		bool done = true;
		for (int i = 0; i < BATTLE_PANEL_NAME.Length; ++i)
		{
			if (null != MemBattlePanel[i])
			{
				continue;
			}
			MemBattlePanel[i] = InstantiatePrefab(BATTLE_PANEL_NAME[i], GetAnchor(BATTLE_PANEL_LAYER, BATTLE_PANEL_SIDE[i]));
			if (null == MemBattlePanel[i])
			{
				done = false;
				continue;
			}
			MemBattlePanel[i].SetActive(false);
		}
		return done;
	}

	private void DestroyBattlePanel()
	{
		for (int i = 0; i < MemBattlePanel.Length; ++i)
		{
			if (null != MemBattlePanel[i])
			{
				Object.Destroy(MemBattlePanel[i]);
			}
			MemBattlePanel[i] = null;
		}
	}

	/// <summary>
	/// Hands the seven panels to the battle window (registered under each panel's name) and shows
	/// them, and registers the battle notice and the win/lose window.
	/// </summary>
	public void InitBattleUI(ref CUIBattle battleui_, ref CUI_ShowWinLose winlose_)
	{
		if (null == battleui_)
		{
			battleui_ = new CUIBattle();
		}
		if (null == winlose_)
		{
			winlose_ = new CUI_ShowWinLose();
		}

		// The same battle window keeps its panels; another one takes them down with it.
		bool keepPanel = true;
		for (int i = 0; i < MemBattleGUI.Count; ++i)
		{
			INGUIWin old;
			if (MemGUIList.TryGetValue(MemBattleGUI[i], out old) && old is CUIBattle && old != battleui_)
			{
				keepPanel = false;
			}
		}
		if (keepPanel)
		{
			for (int i = 0; i < BATTLE_PANEL_NAME.Length; ++i)
			{
				MemGUIList.Remove(BATTLE_PANEL_NAME[i]);
				MemWinSetting.Remove(BATTLE_PANEL_NAME[i]);
				MemOpenOrder.Remove(BATTLE_PANEL_NAME[i]);
				MemBattleGUI.Remove(BATTLE_PANEL_NAME[i]);
			}
		}
		DestroyScreen(MemBattleGUI);
		if (false == keepPanel)
		{
			DestroyBattlePanel();
		}

		CreateBattlePrefab();
		for (int i = 0; i < BATTLE_PANEL_NAME.Length; ++i)
		{
			battleui_.MemWin = MemBattlePanel[i];
			battleui_.InitSetData(i);

			MemGUIList[BATTLE_PANEL_NAME[i]] = battleui_;
			CWinSetting setting = new CWinSetting();
			setting.MemLayer = BATTLE_PANEL_LAYER;
			setting.MemSide = BATTLE_PANEL_SIDE[i];
			MemWinSetting[BATTLE_PANEL_NAME[i]] = setting;
			MemBattleGUI.Add(BATTLE_PANEL_NAME[i]);
		}
		// The panels show with the battle, each name opening the battle window once.
		for (int i = 0; i < BATTLE_PANEL_NAME.Length; ++i)
		{
			OpenGUI(BATTLE_PANEL_NAME[i]);
		}

		AddScreenWin(MemBattleGUI, "BattleNoticeWin", new CNGUI_Notice(), 4, true);

		INGUIWin winlose = (object)winlose_ as INGUIWin;
		if (null != winlose)
		{
			AddScreenWin(MemBattleGUI, "ShowWinLoseWin", winlose, 2, false);
		}
	}

	private CUIBattle GetBattleUI()
	{
		INGUIWin win;
		if (MemGUIList.TryGetValue("BattleCenterWin", out win))
		{
			return win as CUIBattle;
		}
		return null;
	}

	public void BossStartDirect(eBattleUiHide state_)
	{
		CUIBattle battle = GetBattleUI();
		if (null != battle)
		{
			battle.BossDirect(state_);
		}
	}

	public void EffectOnOff(bool tf_)
	{
		CUIBattle battle = GetBattleUI();
		if (null != battle)
		{
			battle.EffectOff(tf_);
		}
	}

	//--------------------------------------------------
	// small loading window, front box
	//--------------------------------------------------

	public void OpenSmallLoad()
	{
		if (MemGUIList.ContainsKey(SMALL_LOAD_WIN))
		{
			OpenGUI(SMALL_LOAD_WIN);
		}
	}

	// The store's answer is waited for behind the same small loading window.
	public void OpenCashSmallLoad()
	{
		OpenSmallLoad();
	}

	public void CloseSmallLoad()
	{
		CloseGUI(SMALL_LOAD_WIN);
	}

	public bool IsOpenSmallLoad()
	{
		return CheckActiveInHierarchy(SMALL_LOAD_WIN);
	}

	/// <summary>
	/// Puts a box above every window that takes the touches while a request is answered.
	/// </summary>
	public void FrontBoxCreate()
	{
		if (null != MemFrontBox)
		{
			return;
		}
		CheckRoot();
		MemFrontBox = InstantiatePrefab(FRONT_BOX, GetAnchor((int)eGUIWinType.UPPER_UI_MOVE, UIAnchor.Side.Center));
	}

	public void FrontBoxDelete()
	{
		if (null != MemFrontBox)
		{
			Object.Destroy(MemFrontBox);
		}
		MemFrontBox = null;
	}

	public void OpentutorialChat()
	{
		INGUIWin win;
		if (MemGUIList.TryGetValue("MainBottomRightWin", out win))
		{
			CUI_Controller_Right right = win as CUI_Controller_Right;
			if (null != right && null != right.MemWin)
			{
				right.OpentutorialChat();
			}
		}
	}

	//--------------------------------------------------
	// close list (back key)
	//--------------------------------------------------

	public void ADDCloseDelegate(string name_, INGUICloseType.SubWindowInit close_)
	{
		AddCloseEntry(new INGUICloseType(name_, close_, null));
	}

	public void ADDCloseDelegate(string name_, INGUICloseType.SubWindowInit close_, INGUICloseType.SubWindowInit subclose_)
	{
		AddCloseEntry(new INGUICloseType(name_, close_, subclose_));
	}

	private void AddCloseEntry(INGUICloseType entry_)
	{
		// A window opened again moves to the end.
		RemoveCloseEntry(entry_.MemName, true, true);
		MemCloseUIList.Add(entry_);
	}

	private void RemoveCloseEntry(string name_, bool solo_, bool dual_)
	{
		for (int i = MemCloseUIList.Count - 1; i >= 0; --i)
		{
			INGUICloseType entry = MemCloseUIList[i];
			if (entry.MemName != name_)
			{
				continue;
			}
			if ((entry.IsDual && dual_) || (false == entry.IsDual && solo_))
			{
				MemCloseUIList.RemoveAt(i);
			}
		}
	}

	public void RemoveSoloCloseDelegate(string name_)
	{
		RemoveCloseEntry(name_, true, false);
	}

	public void RemoveDualCloseDelegate(string name_)
	{
		RemoveCloseEntry(name_, false, true);
	}

	public void CloseDelegateClear()
	{
		MemCloseUIList.Clear();
	}

	public int GetCloseUICount()
	{
		return MemCloseUIList.Count;
	}

	/// <summary>
	/// Back key: closes the window opened last.
	/// </summary>
	public void CloseUICoercively()
	{
		if (0 == MemCloseUIList.Count)
		{
			return;
		}
		INGUICloseType entry = MemCloseUIList[MemCloseUIList.Count - 1];
		MemCloseUIList.RemoveAt(MemCloseUIList.Count - 1);
		entry.Run();
	}

	/// <summary>
	/// Closes every window of the close list, the last opened first.
	/// </summary>
	public void CloseAllUICoercively()
	{
		while (0 < MemCloseUIList.Count)
		{
			CloseUICoercively();
		}
	}

	/// <summary>
	/// Closes the windows of the close list that are still shown and forgets the rest. The popup
	/// stays: the lost-connection check calls this each frame and keeps its prompt there.
	/// </summary>
	public void ActiveTrueClose()
	{
		INGUICloseType[] entries = MemCloseUIList.FindAll(p => CPopupManager.POPUP_WIN != p.MemName).ToArray();
		MemCloseUIList.RemoveAll(p => CPopupManager.POPUP_WIN != p.MemName);
		for (int i = entries.Length - 1; i >= 0; --i)
		{
			INGUIWin win;
			if (MemGUIList.TryGetValue(entries[i].MemName, out win) && null != win && false == win.IsOpen())
			{
				continue;
			}
			entries[i].Run();
		}
	}
}
