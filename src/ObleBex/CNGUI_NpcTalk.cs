/*
 * Drives the NPC conversation window: when opened for an NPC ID it saves the town camera's
 * settings, tweens the camera to that NPC's stored viewpoint, and shows either a main-quest panel
 * (accept, chase or claim reward) or a random line of NPC talk. Update waits for the camera tween
 * to finish, then switches the scene and UI cameras to the NPC and talk layers. Close undoes all
 * of this from the saved settings. The reward button sends a quest-reward request, and the chase
 * button routes the player to a dungeon or an auto-move point. A quest-update event opens a
 * separate reward popup once a quest reaches Complete.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	public class CNGUI_NpcTalk : INGUIWin
	{
		/// <summary>
		/// Widgets for one reward slot; the character part, grouped under CharInfo, is shown only
		/// for mercenary rewards, and the item icon for the other reward types.
		/// </summary>
		public struct NpcTalkIcon
		{
			public GameObject Slot;
			public UITexture CharIcon;
			public UITexture ItemIcon;
			public UILabel SlotText;
			public GameObject CharInfo;	// 용병 정보가 모여있다
			public UIImagesIcon JobIcon;
			public UILabel JobText;
			public UISprite Rank;
		};

		private GameObject MemQuestGrp;
		private UILabel MemTitle;
		private UILabel MemQuestExplan;
		private UILabel MemMissionText;
		/// <summary>
		/// Two entries bound to Slot1 and Slot2 in Init; SetRewardItem fills them in reward order,
		/// so a quest can show at most two rewards.
		/// </summary>
		private NpcTalkIcon[] MemQuestIcon = new NpcTalkIcon[2];

		private GameObject MemTalkGrp;
		private UILabel MemTalkExplan;

		private UIButton MemCompensation;
		private UIButton MemOKBtn;
		private UIButton MemQuestChaseBtn;

		/// <summary>
		/// Set true by Update once the camera tween has ended and the talk layers are live; reset
		/// to false on each Open and read through GetMemObjectActive.
		/// </summary>
		bool MemObjectOn;
		/// <summary>
		/// NPC ID taken from MemData in Open; OpenTalk, OpenQuest and OpenRewardQuest match NPC
		/// info and quests against it.
		/// </summary>
		int MemNpcID;
		/// <summary>
		/// Culling mask waiting to be applied when the camera tween ends; 0 means nothing is
		/// pending, which is why Update tests it and Close clears it.
		/// </summary>
		int MemCullingMask;
		/// <summary>
		/// True when the reward list just shown contains a type 6 (mercenary) reward, so
		/// RewardDelegate checks mercenary capacity before sending the request.
		/// </summary>
		bool MemRewardItemFlag;

		public override bool BeforeLoading ()
		{
			return true;
		}

		/// <summary>
		/// Binds every widget in the window prefab once, by fixed child path, and hooks the
		/// buttons; a renamed child in the prefab makes FindChild return null and this throws.
		/// </summary>
		public override void Init()
		{
			// Registers the quest reward popup under the name NpcTalkPopupWin, which
			// EvtMessageRecive later looks up and opens.
			CNGUIMngr.GetInstance.SetUIClass ("NpcTalkPopupWin", new CUIQuestRwdPopup (), 1, UIAnchor.Side.Center);

			base.Init ();

			// Subscribes to game events so QUEST_UPDATE messages reach EvtMessageRecive.
			CEvtMsgManager.SetFucEventEffect (EvtMessageRecive);

			MemQuestGrp = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Quest").gameObject;
			// Button and header labels are filled from the game text table by numeric ID instead
			// of being set in the prefab.
			MemQuestGrp.transform.FindChild( "Label" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 2114 );

			MemTitle = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Title").GetComponent<UILabel>();

			MemQuestExplan = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Quest/Body_Text").GetComponent<UILabel>();
			MemCompensation = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Quest/Button_Group/Compensation_Btn").GetComponent<UIButton>();
			MemCompensation.transform.FindChild( "Label" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 1507 );
			// The reward button's listener parameter is set to the quest ID in OpenQuest, and
			// RewardDelegate reads it back as data_.
			UIEventListener.Get (MemCompensation.gameObject).onClick = RewardDelegate;
			MemOKBtn = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Quest/Button_Group/OK_Btn").GetComponent<UIButton>();
			MemOKBtn.transform.FindChild( "Label" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 1933 );
			UIEventListener.Get (MemOKBtn.gameObject).onClick = CloseDelegate;
			MemQuestChaseBtn = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Quest/Button_Group/QuestChase_Btn").GetComponent<UIButton>();
			MemQuestChaseBtn.transform.FindChild( "Label" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 1793 );
			UIEventListener.Get (MemQuestChaseBtn.gameObject).onClick = QuestChaseDelegate;
			MemMissionText = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Quest/Color_Text").GetComponent<UILabel>();

			// Both slots share one child layout and differ only in the Slot1/Slot2 path segment,
			// including the Slot1_Text/Slot2_Text label names.
			MemQuestIcon[0].Slot = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot1").gameObject;
			MemQuestIcon[0].CharIcon = MemWin.transform.FindChild( "NpcTalk/NpcTalk_Gruop/Quest/Slot1/Char_Icon_Tex" ).GetComponent<UITexture>();
			MemQuestIcon[0].ItemIcon = MemWin.transform.FindChild( "NpcTalk/NpcTalk_Gruop/Quest/Slot1/Item_Icon_Tex" ).GetComponent<UITexture>();
			MemQuestIcon[0].SlotText = MemWin.transform.FindChild( "NpcTalk/NpcTalk_Gruop/Quest/Slot1/Slot1_Text" ).GetComponent<UILabel>();
			MemQuestIcon[0].CharInfo = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot1/Char_Info").gameObject;
			MemQuestIcon[0].JobIcon = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot1/Char_Info/Job_Icon").GetComponent<UIImagesIcon>();
			MemQuestIcon[0].JobText = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot1/Char_Info/Job_Text").GetComponent<UILabel>();
			MemQuestIcon[0].Rank  = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot1/Char_Info/Rank").GetComponent<UISprite>();

			MemQuestIcon[1].Slot = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot2").gameObject;
			MemQuestIcon [1].CharIcon = MemWin.transform.FindChild( "NpcTalk/NpcTalk_Gruop/Quest/Slot2/Char_Icon_Tex" ).GetComponent<UITexture>();
			MemQuestIcon [1].ItemIcon = MemWin.transform.FindChild( "NpcTalk/NpcTalk_Gruop/Quest/Slot2/Item_Icon_Tex" ).GetComponent<UITexture>();
			MemQuestIcon [1].SlotText = MemWin.transform.FindChild( "NpcTalk/NpcTalk_Gruop/Quest/Slot2/Slot2_Text" ).GetComponent<UILabel>();
			MemQuestIcon[1].CharInfo = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot2/Char_Info").gameObject;
			MemQuestIcon[1].JobIcon = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot2/Char_Info/Job_Icon").GetComponent<UIImagesIcon>();
			MemQuestIcon[1].JobText = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot2/Char_Info/Job_Text").GetComponent<UILabel>();
			MemQuestIcon[1].Rank  = MemWin.transform.FindChild("NpcTalk/NpcTalk_Gruop/Quest/Slot2/Char_Info/Rank").GetComponent<UISprite>();

			MemTalkGrp = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Talk").gameObject;
			MemTalkExplan = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Talk/Body_Text").GetComponent<UILabel>();

			// The talk-only panel has its own OK button, which closes the window the same way as
			// the quest panel's OK button.
			UIButton btn = MemWin.transform.FindChild ("NpcTalk/NpcTalk_Gruop/Talk/Button_Group/OK_Btn").GetComponent<UIButton>();
			btn.transform.FindChild( "Label" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 1933 );
			UIEventListener.Get (btn.gameObject).onClick = CloseDelegate;

			// The window and, through the next call, all its children go on the GUI_Talk layer, so
			// only UI cameras whose mask includes that layer draw it.
			MemWin.layer = LayerMask.NameToLayer( "GUI_Talk" );

			FindChildALL_Layer( MemWin.transform );
		}

		/// <summary>
		/// Walks the hierarchy depth first and sets each child to GUI_Talk; every call finishes
		/// with return null, so the early return is not taken and every descendant gets visited.
		/// </summary>
		public Transform FindChildALL_Layer(Transform tran)
		{
			for ( int i = 0; i < tran.childCount; i++ )
			{
					Transform child = tran.GetChild (i);
					child.gameObject.layer = LayerMask.NameToLayer( "GUI_Talk" );
					Transform childChild = FindChildALL_Layer( child );
					if( null != childChild )
						return childChild;
			}
			return null;
		}

		public override void Destroy()
		{
			base.Destroy ();
		}

		/// <summary>
		/// Expects MemData to hold the NPC ID as a boxed int. The order matters: camera state is
		/// saved before anything on the camera changes, so that Close can restore it.
		/// </summary>
		public override void Open()
		{
			// Turns off the finger guides on the two main HUD windows while the talk is open;
			// Update keeps them off every frame and Close turns them back on.
			if( (CNGUIMngr.GetInstance.MemGUIList ["MainBottomRightWin"] as CUI_Controller_Right).GetFingerState () )
				(CNGUIMngr.GetInstance.MemGUIList ["MainBottomRightWin"] as CUI_Controller_Right).SetFingerActive (false);
			if( (CNGUIMngr.GetInstance.MemGUIList ["MainTopRightWin"] as CGUIMainTopRight).GetFingerState () )
				(CNGUIMngr.GetInstance.MemGUIList ["MainTopRightWin"] as CGUIMainTopRight).SetFingerActive (false);


			MemObjectOn = false;
			// The unboxing cast throws if MemData is null or is not an int.
			MemNpcID = (int)MemData;

			iTween tw = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent<iTween>();

			// Saves culling mask, field of view, clip planes, depth, position and rotation into
			// the town camera component, and Close copies them back.
			CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemCullMask = CGameCameraManager.GetInstance.MemCurrentCamera.cullingMask;
			CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemFov = CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView;
			CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemNear = CGameCameraManager.GetInstance.MemCurrentCamera.nearClipPlane;
			CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemFar = CGameCameraManager.GetInstance.MemCurrentCamera.farClipPlane;
			CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemDepth = CGameCameraManager.GetInstance.MemCurrentCamera.depth;
			CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemPos = CGameCameraManager.GetInstance.MemCurrentCamera.transform.position;
			CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemRot = CGameCameraManager.GetInstance.MemCurrentCamera.transform.rotation;

			// The town camera component stays disabled until Close re-enables it, so while the
			// talk is open it does not drive the camera against the tween.
			CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().enabled = false;

			// Removes any running tween right away, so the MoveTo and RotateTo below start from
			// the camera's current pose.
			if( null != tw )
			{
				Object.DestroyImmediate( tw, true );
			}

			// Every UI camera from index 1 on is cut down to layer 0 only (mask 0x01), which hides
			// the HUD during the camera move; index 0 is left alone here.
			for (int i = 1; i < CNGUIMngr.GetInstance.MemUICamera.Length; i++)
			{
				if (null != CNGUIMngr.GetInstance.MemUICamera [i]) {
					CNGUIMngr.GetInstance.MemUICamera [i].cullingMask = 0x01;
				}
			}

			// Each NPC map entry with the matching ID is applied, so if there are duplicates the
			// last one wins; with no match the camera stays where it is.
			foreach (NpcID data in CMapDataManager.GetInstance.MemObjDB["NpcID"]) {

				if (data.ID == MemNpcID) {
					// Position and rotation tween over 1 second; fov, clip planes and depth are
					// applied at once and do not tween.
					iTween.MoveTo (CGameCameraManager.GetInstance.MemCurrentCamera.gameObject, data.Pos, 1.0f);
					iTween.RotateTo (CGameCameraManager.GetInstance.MemCurrentCamera.gameObject, data.Rotation.eulerAngles, 1.0f);

					// The NPC's own culling mask is held back and applied by Update after the
					// tween ends; until then only the world layers below are drawn.
					MemCullingMask = data.CullingMask;
					CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView = data.Fov;
					CGameCameraManager.GetInstance.MemCurrentCamera.nearClipPlane = data.Near;
					CGameCameraManager.GetInstance.MemCurrentCamera.farClipPlane = data.Far;
					CGameCameraManager.GetInstance.MemCurrentCamera.depth = data.Depth;

					// Mask built from layer bits, e.g. if NPC were layer 9 it would contribute 1
					// << 9 = 512, and the other four layers are ORed in the same way.
					int nCullMask = 1 << LayerMask.NameToLayer( "NPC" );
					nCullMask |= 1 << LayerMask.NameToLayer( "Default" );
					nCullMask |= 1 << LayerMask.NameToLayer( "TerrainB" );
					nCullMask |= 1 << LayerMask.NameToLayer( "Terrain" );
					nCullMask |= 1 << LayerMask.NameToLayer( "SkyDome" );
					CGameCameraManager.GetInstance.MemCurrentCamera.cullingMask = nCullMask;
				}
			}

			// A quest panel takes priority; talk is shown only when no main quest matches this
			// NPC.
			if (!OpenQuest ()) {
				OpenTalk ();
			}

			base.Open ();

			// Registers Close with the GUI manager under this window's name so a global close can
			// reach it; Close removes the entry again.
			CNGUIMngr.GetInstance.ADDCloseDelegate (MemWin.name, Close);
			CNGUIMngr.GetInstance.CloseGUI ("InfoPopupWin");
		}

		/// <summary>
		/// Restores what Open changed, but only when the window object exists; the HUD fingers, the
		/// close sound and the level-up text run either way.
		/// </summary>
		public override void Close()
		{
			if( (CNGUIMngr.GetInstance.MemGUIList ["MainBottomRightWin"] as CUI_Controller_Right).GetFingerState () )
				(CNGUIMngr.GetInstance.MemGUIList ["MainBottomRightWin"] as CUI_Controller_Right).SetFingerActive (true);
			if( (CNGUIMngr.GetInstance.MemGUIList ["MainTopRightWin"] as CGUIMainTopRight).GetFingerState () )
				(CNGUIMngr.GetInstance.MemGUIList ["MainTopRightWin"] as CGUIMainTopRight).SetFingerActive (true);

			GameObject.Find("SoundManager").GetComponent<Soundmanager>().OneShotPlay("ETC_0009");

			if( null != MemWin )
			{
				iTween tw = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent<iTween>();

				if( null != tw )
				{
					Object.DestroyImmediate( tw, true );
				}

				CTownCameraSetting cameraCompo = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ();
				cameraCompo.enabled = true;

				// The standard UI mask GUI, GUI_LOAD and GUI_Scroll is applied to every UI camera,
				// including index 0, which Open leaves untouched.
				int nLayerAddNumber = 1 << LayerMask.NameToLayer( "GUI" );
				nLayerAddNumber |= 1 << LayerMask.NameToLayer( "GUI_LOAD" );
				nLayerAddNumber |= 1 << LayerMask.NameToLayer( "GUI_Scroll" );

				for (int i = 0; i < CNGUIMngr.GetInstance.MemUICamera.Length; i++) 
				{
					if (null != CNGUIMngr.GetInstance.MemUICamera [i]) {
						// Adding 1 sets the layer 0 bit, since none of the three named layers is
						// layer 0; for example layers 5, 8 and 9 give 32+256+512+1 = 801.
						CNGUIMngr.GetInstance.MemUICamera [i].cullingMask = nLayerAddNumber + 1;
					}
				}

				// Stops any tween still running so it cannot move the camera after the saved pose
				// is put back below.
				iTween.Stop(CGameCameraManager.GetInstance.MemCurrentCamera.gameObject);

				// Clearing the pending mask stops Update from applying the NPC mask after the
				// window has closed.
				MemCullingMask = 0;

				CGameCameraManager.GetInstance.MemCurrentCamera.cullingMask = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemCullMask;
				CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemFov;
				CGameCameraManager.GetInstance.MemCurrentCamera.nearClipPlane = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemNear;
				CGameCameraManager.GetInstance.MemCurrentCamera.farClipPlane = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemFar;
				CGameCameraManager.GetInstance.MemCurrentCamera.depth = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemDepth;
				CGameCameraManager.GetInstance.MemCurrentCamera.transform.position = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemPos;
				CGameCameraManager.GetInstance.MemCurrentCamera.transform.rotation = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CTownCameraSetting> ().MemRot;
			}

			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate (MemWin.name);
			base.Close ();

			// A level-up text that was waiting is shown now that the talk window is gone; its text
			// is set only when the window is registered, but OpenGUI is called regardless.
			if( CPlayerManager.GetInstance.MyPlayerData.MemLevelUpTalkReady == true )
			{
				if( CNGUIMngr.GetInstance.MemGUIList.ContainsKey( "LevelUpTextWin" ) )
				{
					CDebug.GetInstance.Yh("캐ㅔ릭 30레벨NPC_TALK_Close");
					( CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText ).SetTextData( CGUILevelUpText.eTextDataType.LEVEL_UP, COtherGameTextXml.GetInstance.GetGameTextData(633) );
				}	
				CNGUIMngr.GetInstance.OpenGUI( "LevelUpTextWin" );
			}
		}

		/// <summary>
		/// Gives the tutorial its button to point at: 1 is the reward button, 2 is quest chase, and
		/// any other value is the quest panel's OK button.
		/// </summary>
		public GameObject GetTutorialBtn(int type_)
		{
			if (type_ == 1) {
				return MemCompensation.gameObject;
			} else if (type_ == 2) {
				return MemQuestChaseBtn.gameObject;
			} else {
				return MemOKBtn.gameObject;
			}
		}

		/// <summary>
		/// Shows the talk panel and fills it from the first NPC info entry whose ID matches; with
		/// no match the title and body keep their earlier text.
		/// </summary>
		public void OpenTalk()
		{
			MemTalkGrp.SetActive (true);
			MemQuestGrp.SetActive (false);

			List<IMapObject> data = CMapDataManager.GetInstance.FindNpcInfo ();

			foreach(NpcInfoData info in data)
			{
				if (MemNpcID == info.NpcID) {

					System.Random ra = new System.Random();
					int pro = ra.Next(0, 100);
					pro = 50 > pro ? 1 : 0;
					MemTitle.text = info.Name;
					MemTalkExplan.text = info.Talk [pro];
					GameObject go = GameObject.Find("SoundManager");
					if( go != null )
						go.GetComponent<Soundmanager>().OneShotPlay(info.SoundName[pro]);

					break;
				}
			}
		}

		/// <summary>
		/// Fills the quest panel for the first main quest, in dictionary order, that either is in
		/// Success state with this NPC as its success NPC, or is in the state with value 0 with
		/// this NPC as its giver. Returns false with the quest panel still active, and Open then
		/// switches to talk.
		/// </summary>
		public bool OpenQuest()
		{

			MemTalkGrp.SetActive (false);
			MemQuestGrp.SetActive (true);

			List<IMapObject> data = CMapDataManager.GetInstance.FindNpcInfo ();

			foreach(NpcInfoData info in data)
			{
				if (MemNpcID == info.NpcID) {

					MemTitle.text = "[" + info.Name + "] ";
					break;
				}
			}

			// Each quest the player holds must have an entry in MemBaseData, or the indexer
			// throws.
			foreach (KeyValuePair<int, QuestState> stateData in CQuestDataManager.GetInstance.MemMyQuest) {

				if (CQuestDataManager.GetInstance.MemBaseData [stateData.Key].Type == 1) {	// 메인 퀘스트라면

					// Reward mode: only the reward button is shown, and the explanation is the
					// quest's success text.
					if (stateData.Value.state == QuestState.QStateType.Success
						&& MemNpcID == CQuestDataManager.GetInstance.MemBaseData [stateData.Key].SuccessNpc) {

						// 메인 퀘스트이면서, 성공했고 완료 npc가 일치하면

						MemCompensation.gameObject.SetActive (true);
						MemOKBtn.gameObject.SetActive (false);
						MemQuestChaseBtn.gameObject.SetActive (false);

						MemTitle.text += CQuestDataManager.GetInstance.MemBaseData[stateData.Key].Name;
						MemQuestExplan.text = CQuestDataManager.GetInstance.MemBaseData[stateData.Key].SucExplain;
						MemMissionText.text = CQuestDataManager.GetInstance.GetConditionText(stateData.Key);

						// The reward button carries the quest ID, which RewardDelegate casts back
						// to int.
						UIEventListener.Get( MemCompensation.gameObject ).parameter = stateData.Key;
						SetRewardItem (stateData.Key);

						// Rewrites the title as "[NPC name] quest name" and also sets the talk
						// text and voice line, even though the talk panel is hidden at this point.
						foreach(NpcInfoData info in data)
						{
							if (MemNpcID == info.NpcID) {

								System.Random ra = new System.Random();
								int pro = ra.Next(0, 100);
								pro = 50 > pro ? 1 : 0;
								MemTitle.text = "[" + info.Name + "] " + CQuestDataManager.GetInstance.MemBaseData[stateData.Key].Name;
								MemTalkExplan.text = info.Talk [pro];
								GameObject go = GameObject.Find("SoundManager");
								if( go != null )
									go.GetComponent<Soundmanager>().OneShotPlay(info.SoundName[pro]);
								break;
							}
						}

						return true;
					} 
					else if( 0 == (int)stateData.Value.state	// 메인 퀘스트인데, 수락 상태이면
					    && MemNpcID == CQuestDataManager.GetInstance.MemBaseData[stateData.Key].GiveNpc )	// 메인 퀘스트이면서, 지급 npc와 일치하면
					{
						// Accept mode: the OK and chase buttons are shown, the reward button is
						// hidden, and the chase button carries the quest ID.
						MemCompensation.gameObject.SetActive (false);
						MemOKBtn.gameObject.SetActive (true);
						MemQuestChaseBtn.gameObject.SetActive (true);

						MemTitle.text += CQuestDataManager.GetInstance.MemBaseData[stateData.Key].Name;
						MemQuestExplan.text = CQuestDataManager.GetInstance.MemBaseData[stateData.Key].Explain;
						MemMissionText.text = CQuestDataManager.GetInstance.GetConditionText(stateData.Key);

						SetRewardItem (stateData.Key);

						UIEventListener.Get( MemQuestChaseBtn.gameObject ).parameter = stateData.Key;

						foreach(NpcInfoData info in data)
						{
							if (MemNpcID == info.NpcID) {

								System.Random ra = new System.Random();
								int pro = ra.Next(0, 100);
								pro = 50 > pro ? 1 : 0;
								MemTitle.text = "[" + info.Name + "] " + CQuestDataManager.GetInstance.MemBaseData[stateData.Key].Name;
								MemTalkExplan.text = info.Talk [pro];
								GameObject go = GameObject.Find("SoundManager");
								if( go != null )
									go.GetComponent<Soundmanager>().OneShotPlay(info.SoundName[pro]);
								break;
							}
						}

						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Fills the quest panel for the first main quest that is not Complete. The explanation
		/// comes from the quest whose ID is in MemData, while the title, mission text and rewards
		/// come from the quest found in the loop.
		/// </summary>
		public bool OpenRewardQuest()
		{
			// MemData is read here as a quest ID, unlike Open, which reads it as an NPC ID.
			int nQuestID = (int)MemData;

			MemTalkGrp.SetActive (false);
			MemQuestGrp.SetActive (true);

			List<IMapObject> data = CMapDataManager.GetInstance.FindNpcInfo ();

			foreach(NpcInfoData info in data)
			{
				if (MemNpcID == info.NpcID) {

					MemTitle.text = "[" + info.Name + "] ";
					break;
				}
			}

			// Any main quest that is not Complete matches, whatever its NPC, and the first one in
			// dictionary order wins.
			foreach (KeyValuePair<int, QuestState> stateData in CQuestDataManager.GetInstance.MemMyQuest) {
				if (CQuestDataManager.GetInstance.MemBaseData [stateData.Key].Type == 1        // 메인 퀘스트이고,
				    && stateData.Value.state != QuestState.QStateType.Complete) {               // 해당 퀘스트가 수락상태이면

					MemCompensation.gameObject.SetActive (false);
					MemOKBtn.gameObject.SetActive (true);
					MemQuestChaseBtn.gameObject.SetActive (true);

					MemTitle.text += CQuestDataManager.GetInstance.MemBaseData[stateData.Key].Name;
					MemQuestExplan.text = CQuestDataManager.GetInstance.MemBaseData[nQuestID].NextExplain;
					MemMissionText.text = CQuestDataManager.GetInstance.GetConditionText(stateData.Key);
					
					SetRewardItem (stateData.Key);
					
					UIEventListener.Get( MemQuestChaseBtn.gameObject ).parameter = stateData.Key;
					
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Fills the reward slots from every reward row whose code equals the quest ID, in the
		/// order the rows are stored, then hides the unused slots; a third matching row would index
		/// past the two-slot array.
		/// </summary>
		public void SetRewardItem( int questId_ )
		{
			MemRewardItemFlag = false;

			int nSlotcnt = 0;

			// A full scan of the reward table for each call; nothing is filtered ahead of time.
			foreach (QuestRewardData rewardData in CQuestDataManager.GetInstance.MemRewardData) {
				if (questId_ == rewardData.code) {
					MemQuestIcon [nSlotcnt].Slot.SetActive (true);
					// The character texture is reset for each matched slot, so a slot that earlier
					// showed a mercenary does not keep its portrait.
					MemQuestIcon [nSlotcnt].CharIcon.sellectTextureNum = 0;

					// Types 1, 2 and 8 show a fixed icon with a text-table prefix followed by
					// RewardID, type 3 looks up an item and type 6 a mercenary; a type not listed
					// leaves the slot with whatever it showed before.
					switch (rewardData.RewardType) {
					case 1:
						MemQuestIcon [nSlotcnt].CharInfo.SetActive (false);
						MemQuestIcon[nSlotcnt].ItemIcon.gameObject.SetActive(true);
						MemQuestIcon [nSlotcnt].ItemIcon.sellectTextureNum = 311;
						MemQuestIcon [nSlotcnt].SlotText.text = COtherGameTextXml.GetInstance.GetGameTextData(1617) + rewardData.RewardID;
						break;
					case 2:
						MemQuestIcon [nSlotcnt].CharInfo.SetActive (false);
						MemQuestIcon[nSlotcnt].ItemIcon.gameObject.SetActive(true);
						MemQuestIcon [nSlotcnt].ItemIcon.sellectTextureNum = 310;
						MemQuestIcon [nSlotcnt].SlotText.text = COtherGameTextXml.GetInstance.GetGameTextData(2169) + rewardData.RewardID;
						break;
					case 3:
						CBaseItem item = COtherXMLParser.GetInstance.GetItemData (rewardData.RewardID);
						
						// When the item is unknown the slot is still counted and left active with
						// its previous contents.
						if (item == null) {
							break;
						}
						MemQuestIcon[nSlotcnt].ItemIcon.gameObject.SetActive(true);
						MemQuestIcon [nSlotcnt].ItemIcon.sellectTextureNum = item.MemUINumber;
						// The item name is followed by the amount, formatted through a text-table
						// pattern that gets RewardNunber as its only argument.
						MemQuestIcon [nSlotcnt].SlotText.text = item.MemItemName + string.Format( COtherGameTextXml.GetInstance.GetGameTextData(240), rewardData.RewardNunber );
						MemQuestIcon [nSlotcnt].Rank.fillAmount = 0.0f;
						MemQuestIcon [nSlotcnt].JobText.text = string.Empty;
						MemQuestIcon [nSlotcnt].JobIcon.gameObject.SetActive(false);
						MemQuestIcon [nSlotcnt].CharIcon.sellectTextureNum = 0;

						
						break;
					case 6:
						{
							// The flag is set even if the mercenary lookup below fails, so the
							// capacity check still applies.
							MemRewardItemFlag = true;
							CMercenaryBase data = COtherXMLParser.GetInstance.GetMercenaryData( rewardData.RewardID );

							if( null != data )
							{
								MemQuestIcon[nSlotcnt].ItemIcon.gameObject.SetActive(false);
								MemQuestIcon[nSlotcnt].CharInfo.SetActive(true);

								string strText = string.Empty;

								switch( data.MemJobCode )
								{
								case 2:
									strText = COtherGameTextXml.GetInstance.GetGameTextData(1803);
									break;
								case 3:
									strText = COtherGameTextXml.GetInstance.GetGameTextData(1804);
									break;
								case 4:
									strText = COtherGameTextXml.GetInstance.GetGameTextData(1805);
									break;
								default:
									strText = COtherGameTextXml.GetInstance.GetGameTextData(1802);
									break;
								}

								MemQuestIcon[nSlotcnt].JobText.text = strText;
								// The job icon index is the job code minus 1, e.g. job code 3
								// picks icon 2; job codes other than 2, 3 and 4 use the default
								// job text.
								MemQuestIcon[nSlotcnt].JobIcon.sellectIconNum = (int)data.MemJobCode - 1;

								MemQuestIcon[nSlotcnt].CharIcon.sellectTextureNum = (int)data.MemTextureNumber;
								// Rank is drawn as a fraction of a six-step bar: rank 3 gives 3 ×
								// 0.16666667 ≈ 0.5, and rank 6 fills it.
								MemQuestIcon[nSlotcnt].Rank.fillAmount = (int)data.MemRank * 0.16666667f;
								MemQuestIcon[nSlotcnt].SlotText.text = data.MemName;
							}
						}
						break;
					case 8:
						MemQuestIcon[nSlotcnt].CharInfo.SetActive(false);
						MemQuestIcon[nSlotcnt].ItemIcon.gameObject.SetActive(true);
						MemQuestIcon [nSlotcnt].ItemIcon.sellectTextureNum = 338;
						MemQuestIcon [nSlotcnt].SlotText.text = COtherGameTextXml.GetInstance.GetGameTextData(2170) + rewardData.RewardID;
						break;
					}
					// Counts every matching row, including the ones whose lookup failed, so the
					// hiding loop below starts after them.
					nSlotcnt++;
				}
			}

			// Slots past the last matched reward are hidden; with no rewards at all, both slots
			// are hidden.
			for (int i = nSlotcnt; i < MemQuestIcon.Length; i++) {
				MemQuestIcon [i].Slot.SetActive (false);
			}
		}

		/// <summary>
		/// Bound to both OK buttons; the close is skipped only when all three tutorial checks hold,
		/// and otherwise the window closes as usual.
		/// </summary>
		private void CloseDelegate(GameObject obj, object data_)
		{
			// 튜토리얼중 네오 대사에서 11번 for 문 실행중 퀘스트창 보이는 버그.
			if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.SECOND_QUEST_REWARD
			    && CFrameManager.GetInstance.GetTutorialMgr () != null
			    && CFrameManager.GetInstance.GetTutorialMgr ().GetPoint () == 28) {
				return;
			} else {
				Close ();
			}
		}

		/// <summary>
		/// OK callback of the full-inventory popup: closes the popup and this window, then opens
		/// the inventory and its item popups.
		/// </summary>
		private void MoveInventory( GameObject obj, object data_ )
		{
			CPopupManager.GetInstance.PopupClose();
			Close ();
			CNGUIMngr.GetInstance.OpenGUI ("InventoryWin");
			CNGUIMngr.GetInstance.OpenGUI ("Item_PopUps");
		}

		/// <summary>
		/// Claims the quest reward with the quest ID that OpenQuest attached to the button as
		/// data_.
		/// </summary>
		private void RewardDelegate(GameObject obj, object data_)
		{
			// A mercenary reward is blocked while the mercenary count is at or above the card
			// inventory size, e.g. 50 held against a capacity of 50, and the player is offered a
			// jump to the inventory.
			if( MemRewardItemFlag && SoldierBaseData.GetInstance.MemMercenaryData.Count >= Global.GetInstance.CardInventory )
			{
				CPopupManager.GetInstance.PopUpOpen( ePopupType.ONLYOK,
				                                    COtherGameTextXml.GetInstance.GetGameTextData(1583),
				                                    COtherGameTextXml.GetInstance.GetGameTextData(859),
				                                    COtherGameTextXml.GetInstance.GetGameTextData(1654),
				                                    string.Empty,
				                                    ePopUpWhere.NONE,
				                                    null,
				                                    MoveInventory,
				                                    null );

				return;
			}

			// The small loading overlay serves as a busy flag, so repeated taps send no new
			// request while one is still pending.
			if (false == CNGUIMngr.GetInstance.IsOpenSmallLoad()) {
				int nQuestID = (int)data_;
				
				CNGUIMngr.GetInstance.OpenSmallLoad();
				CDebug.GetInstance.Yh ("퀘스트보상버튼_REQ_questID:" + nQuestID);
				// The quest ID is sent as ushort, so an ID above 65535 would wrap, e.g. 70000
				// would go out as 4464.
				AsyncSocketSampleApp.FrmClient.GetInstance.OnRewardQuest( (ushort)nQuestID, 0 );
				GameObject.Find("SoundManager").GetComponent<Soundmanager>().OneShotPlay("ETC_0009");
			}
		}

		/// <summary>
		/// Closes the window first, then routes the player to the quest target by the quest's
		/// condition type; a quest with no condition entry just closes.
		/// </summary>
		private void QuestChaseDelegate(GameObject obj, object data_)
		{
			GameObject.Find("SoundManager").GetComponent<Soundmanager>().OneShotPlay("ETC_0009");
			Close ();
			int nQuestID = (int)data_;

			// Types 2, 3 and 7 lead to dungeon selection, which happens only in zone type 1; every
			// other type sets an auto-move destination.
			if( CQuestDataManager.GetInstance.MemConditionData.ContainsKey( nQuestID ) )
			{
				switch( CQuestDataManager.GetInstance.MemConditionData[nQuestID].Type )
				{
				case 2:
				case 3:
				case 7:
				{
					if( CMapDataManager.GetInstance.MemZone.Type == 1 )
					{
						// The dungeon ID range picks the difficulty: above 20000 needs a best
						// difficulty of at least 2 and sets 2, above 10000 needs a best above 0
						// and sets 1, and anything else sets 0. Without the required best
						// difficulty, a popup is shown and routing stops.
						CMapDataManager.GetInstance.MemSelectDunID = CQuestDataManager.GetInstance.MemBaseData[nQuestID].DungeonID;

						if( 20000 < CMapDataManager.GetInstance.MemSelectDunID )
						{
							if( 2 <= CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest )
							{
								CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 2;
							}
							else
							{
								CPopupManager.GetInstance.PopUpOpen( ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData( 1733 ), COtherGameTextXml.GetInstance.GetGameTextData(2141), COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null  );
								Close ();
								return;
							}
						}
						else if( 10000 < CMapDataManager.GetInstance.MemSelectDunID )
						{
							if( 0 < CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest )
							{
								CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 1;
							}
							else
							{
								CPopupManager.GetInstance.PopUpOpen( ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData( 1733 ), COtherGameTextXml.GetInstance.GetGameTextData(2142), COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null  );
								Close ();
								return;
							}
						}
						else
						{
							CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 0;
						}

						CMapDataManager.GetInstance.MemSelectDunID = CQuestDataManager.GetInstance.MemBaseData[nQuestID].DungeonID;

						// Finds the dungeon page that holds the selected dungeon by checking each
						// page's 3×6 position grid; the break leaves only the innermost loop, so a
						// later page with a match would overwrite the result.
						for( int i = 0; i < CDungeonIconData.GetInstance.MemDunCntList.Count; i++ )
						{
							for( int j = 0; j < 3; j++ )
							{
								for( int k = 0; k < 6; k++ )
								{
									// Grid entries are base IDs shifted by 10000 per difficulty,
									// e.g. base 1005 at difficulty 1 gives 11005, which matches a
									// selected dungeon ID of 11005.
									int nValue = CDungeonIconData.GetInstance.MemDunCntList[i].DunPosList[j][k] + CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty * 10000;


									if( CMapDataManager.GetInstance.MemSelectDunID == nValue )
									{
										CMapDataManager.GetInstance.MemNowDunPage = i;
										break;
									}
								}
							}
						}

						// Opens the field screens, which show the page stored in MemNowDunPage.
						CNGUIMngr.GetInstance.OpenGUI( "FieldFrontWin" );
						CNGUIMngr.GetInstance.OpenGUI( "FieldBackWin" );
					}
				}
				break;
				default:
					// A quest already in Success moves the player toward its base AutoMoveID,
					// which is its turn-in point; otherwise the player goes to the condition's
					// AutoMoveID.
					if( CQuestDataManager.GetInstance.MemMyQuest.ContainsKey( nQuestID ) && CQuestDataManager.GetInstance.MemMyQuest[nQuestID].state == QuestState.QStateType.Success )
					{
						CAutoMoveManager.GetInstance.SetDestPointID( CQuestDataManager.GetInstance.MemBaseData[nQuestID].AutoMoveID );
					}
					else
					{
						CAutoMoveManager.GetInstance.SetDestPointID( CQuestDataManager.GetInstance.MemConditionData[nQuestID].AutoMoveID );
					}
					break;
				}
			}
		}

		/// <summary>
		/// Runs every frame while the window is open: keeps the HUD fingers off and finishes the
		/// camera switch that Open started.
		/// </summary>
		public override void Update()
		{
			if( (CNGUIMngr.GetInstance.MemGUIList ["MainBottomRightWin"] as CUI_Controller_Right).GetFingerState () )
				(CNGUIMngr.GetInstance.MemGUIList ["MainBottomRightWin"] as CUI_Controller_Right).SetFingerActive (false);
			if( (CNGUIMngr.GetInstance.MemGUIList ["MainTopRightWin"] as CGUIMainTopRight).GetFingerState () )
				(CNGUIMngr.GetInstance.MemGUIList ["MainTopRightWin"] as CGUIMainTopRight).SetFingerActive (false);


			// A non-zero pending mask means Open set up a camera move that has not finished yet.
			if (0 != MemCullingMask) {
				iTween tw = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent<iTween>();

				// The tween component is gone once the move has completed (or was destroyed), and
				// that is the signal to apply the final masks; this happens only once, because the
				// pending mask is then cleared.
				if( null == tw )
				{
					CGameCameraManager.GetInstance.MemCurrentCamera.cullingMask = MemCullingMask;
					MemCullingMask = 0;

					int nCullMask = 1 << LayerMask.NameToLayer( "GUI_Talk" );
					for( int i = 1; i < CNGUIMngr.GetInstance.MemUICamera.Length; i++ )
					{
						if( null != CNGUIMngr.GetInstance.MemUICamera[i] )
						{
							// UI cameras from index 1 on now draw GUI_Talk plus layer 0, so the
							// talk window becomes visible only after the camera has arrived.
							CNGUIMngr.GetInstance.MemUICamera[i].cullingMask = nCullMask + 1;
						}
					}

					// Marks the talk view as fully shown.
					MemObjectOn = true;
				}
			}
		}

		/// <summary>
		/// Reports whether the camera has arrived and the talk view is live.
		/// </summary>
		public bool GetMemObjectActive()
		{
			return MemObjectOn;
		}

		/// <summary>
		/// Event handler registered in Init; only QUEST_UPDATE is handled, and every other event is
		/// ignored.
		/// </summary>
		public void EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID eventID_, object parameter0_, object parameter1_)
		{
			switch (eventID_)
			{		
				case CEvtMsgManager.eEVENT_MEAAGE_ID.QUEST_UPDATE:
					{
						// The quest ID comes from the second parameter; when it is null the value
						// stays -1 and goes through the same lookup below.
						int nQuestID = -1;
						if( null != parameter1_ )
						{
							nQuestID = (int)parameter1_;
						}
						// The popup opens only for a quest the player holds whose state is
						// Complete.
						if( CQuestDataManager.GetInstance.MemMyQuest.ContainsKey( nQuestID ) && QuestState.QStateType.Complete == CQuestDataManager.GetInstance.MemMyQuest[nQuestID].state )
						{
							if( true == CNGUIMngr.GetInstance.MemGUIList.ContainsKey( "NpcTalkPopupWin" ) )
							{
								// The quest ID is passed to the popup through its MemData before
								// it opens.
								CNGUIMngr.GetInstance.MemGUIList ["NpcTalkPopupWin"].MemData = nQuestID;
								CNGUIMngr.GetInstance.OpenGUI( "NpcTalkPopupWin" );
							}
						}
					}
					break;
			}
		}
	}
}
