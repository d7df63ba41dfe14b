/*
 * Drives the login window: it finds its widgets and popups, loads two saved server files, and lets
 * the player pick a server channel before connecting. Init must run first because it caches every
 * widget and loads the saved lists. Open then either jumps straight to the remembered server or
 * shows the channel list. A channel click or that jump fills MemIp, MemPort and MemWorldNumber,
 * and then starts the Google Play Games login. LoginOKDelegate opens the socket to that address,
 * and Login sends the account login request and hands the same address to CGUILoginManager.
 * MemOkBtnCheck is shared across these methods and acts as a guard that lets a connect attempt
 * start.
 */
using UnityEngine;
using System.IO;
using AsyncSocketSampleApp;
using System.Collections.Generic;

namespace ObleBex
{
	public class CNGUILogin : INGUIWin
	{
		//! Required Variable
		public enum eGUI_LOGIN_STATE
		{
			LOGIN_NONE,
			LOGIN_READY,
			LOGINING
		}

		//! Local Variable
		private UIInput						MemIDTxt;
		private UIInput						MemPassTxt;
		private GameObject					MemLoginGroup;

		public UIButton						MemOKBtn;
		private UIToggle					MemIDChk;
		public UIButton						MemAndLogin;
		bool								MemIsRemember;

		TweenPosition						MemObleBexTextTweenPos;
		TweenPosition						MemObleBexTextBgPos;
		TweenAlpha							MemObleBexTextTweenBgAlpha;

		GameObject							MemLoginEffet;
		GameObject							MemPopUp;
		UILabel								MemPopUpDetail;
		UIButton							MemPopUpBtn;

		GameObject							MemOkCancelPopup;
		GameObject							MemOkayBtn;
		GameObject							MemCancelBtn;
		UILabel								MemDetail;

        GameObject                          MemLoginWin;
		public ushort						MemPort;
		public int 							MemWorldNumber;
		/// <summary>
		/// When true, a press of either login button may open a connection. Login always clears it,
		/// and so does LoginOKDelegate on Android once it connects. PopUpClose sets it back to
		/// true.
		/// </summary>
		public bool 						MemOkBtnCheck = true;

		/// <summary>
		/// The server address chosen for the session, set by ChanelChoiceBtn or PassLoginCheck and
		/// read by LoginOKDelegate and Login.
		/// </summary>
		public string						MemIp = string.Empty;
		/// <summary>
		/// The IP, port and world number read from MyServerCheck.txt by LoadPassLoginIp. They stay
		/// empty or zero unless the file matches an entry in CUI_ConnectManager.MemConnet.
		/// </summary>
		private string		 				MemPassLoginIp = string.Empty;
		private ushort						MemPassLoginPort;
		private int							MemPassWorldNumber;

		/// <summary>
		/// MemServerList holds the server names read from ConnectServerList.txt, one per line.
		/// MemPassLoginIpList holds the raw lines of MyServerCheck.txt.
		/// </summary>
		List<string>						MemServerList = new List<string>();
		List<string>						MemPassLoginIpList = new List<string>();

		GameObject							MemChanelChoiceWin;
		UIScrollView2						MemChanelChoiceScroll;
		UIGrid 								MemChanelChoiceGrid;

		public override bool BeforeLoading()
		{
			return true;
		}

		public override void Init()
		{
			// The login manager's file must be loaded before GetLoginID is read a few lines below
			// to prefill the ID box.
			CGUILoginManager.Getinstance.LoadFile();
			
			base.Init();
			MemLoginWin = MemWin.transform.FindChild ("GUI_Login").gameObject;
            
			GameObject anchor = GameObject.Find("UI Root/Camera_1/Anchor-Center/Popups");

			MemPopUp		= anchor.transform.FindChild("PopUp").gameObject;
			MemPopUpDetail	= MemPopUp.transform.FindChild("detail").GetComponent<UILabel>();
			MemPopUpBtn		= MemPopUp.transform.FindChild("btn_ok").GetComponent<UIButton>();
			// The single-button popup quits the app until OpenOnePopUp rebinds its button.
			UIEventListener.Get(MemPopUpBtn.gameObject).onClick = EndGame;

			MemOkCancelPopup= anchor.transform.FindChild("Popup2").gameObject;
			MemOkayBtn		= MemOkCancelPopup.transform.FindChild("OK_Btn").gameObject;
			MemCancelBtn	= MemOkCancelPopup.transform.FindChild("Cancle_Btn").gameObject;
			MemDetail		= MemOkCancelPopup.transform.FindChild("popup_Text").GetComponent<UILabel>();
			
			MemLoginGroup	= MemWin.transform.FindChild("GUI_Login/Login").gameObject;
			MemIDTxt		= MemWin.transform.FindChild("GUI_Login/Login/Login_ID").GetComponent<UIInput>();
			MemIDTxt.value= CGUILoginManager.Getinstance.GetLoginID ();
			UILabel IDLabel = MemWin.transform.FindChild ("GUI_Login/Login/Login_ID/Login_ID_Text").GetComponent<UILabel> ();
				
			MemPassTxt		= MemWin.transform.FindChild("GUI_Login/Login/Login_PW").GetComponent<UIInput>();
			MemOKBtn		= MemWin.transform.FindChild("GUI_Login/Login/OK").GetComponent<UIButton>();
			UIEventListener.Get(MemOKBtn.gameObject).onClick = LoginOKDelegate;
			
			MemOKBtn.enabled = true;
			
			MemIDChk	= MemWin.transform.FindChild("GUI_Login/Login/IDCheck").GetComponent<UIToggle>();
			MemIDChk.startsActive = true;	
			UIEventListener.Get(MemIDChk.gameObject).onClick = ChangeCheck;
						
			MemIsRemember	= MemIDChk.value;
			MemAndLogin		= MemWin.transform.FindChild("GUI_Login/PassBtn").GetComponent<UIButton>();
			// The Android pass button and the OK button of the ID/password form share the same
			// handler.
			UIEventListener.Get(MemAndLogin.gameObject).onClick = LoginOKDelegate;
			MemObleBexTextTweenBgAlpha = MemWin.transform.FindChild ("GUI_Login/PassBtn/Android_Bg/WhtteKingDomTxt").GetComponent<TweenAlpha> ();
			MemObleBexTextBgPos = MemWin.transform.FindChild ("GUI_Login/PassBtn/Android_Bg/WhtteKingDomTxt").GetComponent<TweenPosition> ();
			MemObleBexTextTweenBgAlpha.gameObject.SetActive(true);

			MemWin.transform.FindChild("GUI_Login/PassBtn/PassText").GetComponent<UILabel>().text= COtherGameTextXml.GetInstance.GetGameTextData(1943);
			// The unused control is moved 1000 units up rather than disabled. On Android only the
			// pass button stays in view; on other platforms only the ID/password form does.
			if(Application.platform == RuntimePlatform.Android)
			{
				MemAndLogin.transform.localPosition = new Vector3(0f, 0f, 0f);
				MemLoginGroup.transform.localPosition = new Vector3(0f, 1000f, 0f);
			}
			else
			{
				MemAndLogin.transform.localPosition = new Vector3(0f, 1000f, 0f);				
			}
			
			if(CReconnectManager.GetInstance.MemisLogout)
			{
				CReconnectManager.GetInstance.MemisLogout = false;
			}

			MemChanelChoiceWin = MemWin.transform.FindChild("ChanelChoice").gameObject;
			MemChanelChoiceScroll = MemChanelChoiceWin.transform.FindChild("Scroll").GetComponent<UIScrollView2>();
			MemChanelChoiceGrid = MemChanelChoiceScroll.transform.FindChild("Grid").GetComponent<UIGrid>();
			
			MemChanelChoiceWin.transform.FindChild("name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2136);
			MemChanelChoiceWin.transform.FindChild("test").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2137);
			// Both loads run last. LoadPassLoginIp checks the saved server against
			// CUI_ConnectManager.MemConnet, so that list must already be filled when Init runs.
			LoadConnectServer();
			LoadPassLoginIp();
		}
		
		public void EndGame (GameObject obj_, object data_)
		{
			Application.Quit();
		}

		public void OkCancelEnterBtn(GameObject obj_, object data_)
		{
		}

		/// <summary>
		/// This overload rebinds the popup button to DeleteLogout, which replaces the EndGame
		/// binding from Init. After it runs, the button only hides the popup.
		/// </summary>
		public void OpenOnePopUp(string detail_)
		{
			MemPopUpDetail.text = detail_;
			UIEventListener.Get(MemPopUpBtn.gameObject).onClick = DeleteLogout;
			MemPopUp.transform.FindChild("name").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1662);
			MemPopUp.SetActive(true);
		}

		public void OpenOnePopUp(string detail_, string name_, UIEventListener.VoidDelegate delegate_)
		{
			MemPopUpDetail.text = detail_;
			UIEventListener.Get(MemPopUpBtn.gameObject).onClick = delegate_;
			MemPopUp.transform.FindChild("name").GetComponent<UILabel>().text = name_;
			MemPopUp.SetActive(true);
		}

		private void DeleteLogout(GameObject obj_, object data_)
		{
			MemPopUp.SetActive(false);
		}

		/// <summary>
		/// A null delegate makes OK behave like Cancel, and both go through PopUpClose.
		/// </summary>
		public void OpenPopUp(string detail_, UIEventListener.VoidDelegate delegate_)
		{
			MemDetail.text = detail_;
			if(delegate_ != null)
			{
				UIEventListener.Get(MemOkayBtn.gameObject).onClick = delegate_;
			}
			else
			{
				UIEventListener.Get(MemOkayBtn.gameObject).onClick = PopUpClose;
			}
			UIEventListener.Get(MemCancelBtn.gameObject).onClick = PopUpClose;
			MemOkCancelPopup.SetActive(true);
		}

		private void PopUpClose(GameObject obj_, object data_)
		{
			// Closing rebuilds the login frame from a new CFrameLogin and re-arms the login
			// button.
			CFrameManager.GetInstance.ChangeFrame(new CFrameLogin());
			MemOkBtnCheck = true;
			MemOkCancelPopup.SetActive(false);
		}
		
		/// <summary>
		/// This handler opens the socket connection; it does not send the account request. When
		/// MemIsCheckServer is false, it shows an OK-only popup whose button quits the app, then
		/// closes the small loading indicator and stops.
		/// </summary>
		public void LoginOKDelegate(GameObject obj, object data_)
		{
			//! Logic
			if(CReconnectManager.GetInstance.MemIsCheckServer == false)
			{
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
				                                    COtherGameTextXml.GetInstance.GetGameTextData(1586),
				                                    COtherGameTextXml.GetInstance.GetGameTextData(744),
				                                    COtherGameTextXml.GetInstance.GetGameTextData(1533),
				                                    string.Empty, ePopUpWhere.NONE, 
				                                    null, 
				                                    EndGame, 
				                                    null);

                CPopupManager.GetInstance.MemIsCanOpen = true;
				CNGUIMngr.GetInstance.CloseSmallLoad();
				
				return;
			}


			string temdata = string.Empty;
			
			
			string MarketAddressListValue = CUI_ConnectManager.Getinstance.GetMarketAddressListValue();

			// A popup window left open from earlier is closed before connecting.
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("PopupWin") == true
			   && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin != null)
			{
				if(CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin.activeInHierarchy)
				{
					CNGUIMngr.GetInstance.CloseGUI("PopupWin");
				}
			}
			
			byte temByte = 0;
			if(MemIsRemember)
			{
				temByte = 0x01;
			}
			
			// On Android a connect happens only while MemIsLoginCheck is set. With no network, the
			// popup's button calls this handler again as a retry. Only the Android path clears
			// MemOkBtnCheck after connecting.
			if(MemOkBtnCheck)
			{
				CDebug.GetInstance.JW ("��ġ ����");

				if(Application.platform == RuntimePlatform.Android)
				{
					if(CReconnectManager.GetInstance.MemIsLoginCheck)
					{
						if(Application.internetReachability == NetworkReachability.NotReachable)
						{
							CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
							                                    COtherGameTextXml.GetInstance.GetGameTextData(1583),
							                                    COtherGameTextXml.GetInstance.GetGameTextData(709),
							                                    COtherGameTextXml.GetInstance.GetGameTextData(1651),
							                                    string.Empty, ePopUpWhere.NONE, 
							                                    null, 
							                                    LoginOKDelegate, 
							                                    null);
							
							return;
						}

						MemOkBtnCheck = false;

						AsyncSocketSampleApp.FrmClient.GetInstance.OnConnectGame(MemIp, MemPort);
						// The messenger state moves to CONNECT_BALANCE_WAIT right after the
						// connect call.
						CMessengerManager.GetInstance.MemState = CFrameLogin.eFrmLoginState.CONNECT_BALANCE_WAIT;

					}
				}
				else
				{
						AsyncSocketSampleApp.FrmClient.GetInstance.OnConnectGame(MemIp, MemPort);
						CMessengerManager.GetInstance.MemState = CFrameLogin.eFrmLoginState.CONNECT_BALANCE_WAIT;
				}
			}
		}


       

		/// <summary>
		/// Sends the account login request for the current platform, then passes MemIp, MemPort and
		/// MemWorldNumber to the login manager as strings. On Android, a signed-in Social user
		/// sends that user's id with the last argument 1; otherwise it sends the saved login ID, or
		/// an empty string, with 0.
		/// </summary>
		public void Login()
		{

			byte temByte = 0;
			if(MemIsRemember)
			{
				temByte = 0x01;
			}



			string temdata = MemIDTxt.value;

			if(Application.platform == RuntimePlatform.Android)
			{
	
				if (UnityEngine.Social.localUser.authenticated)
				{
					FrmClient.GetInstance.SEND_X2G_AC_LOGIN_REQ(UnityEngine.Social.localUser.id, string.Empty, CConnection_Confirm.GetInstance.GetClientCode(), 1);
				}

				else
				{
					if(string.IsNullOrEmpty(CGUILoginManager.Getinstance.GetLoginID()))
					{
						FrmClient.GetInstance.SEND_X2G_AC_LOGIN_REQ(string.Empty, string.Empty, CConnection_Confirm.GetInstance.GetClientCode(), 0);

					}
					else
					{
						FrmClient.GetInstance.SEND_X2G_AC_LOGIN_REQ(CGUILoginManager.Getinstance.GetLoginID(), string.Empty, CConnection_Confirm.GetInstance.GetClientCode() , 0);

					}
				}


			}

			else
			{
				// On non-Android platforms, the typed ID and password are first stored in
				// CReconnectManager, and its MemConnectID is what is sent. The second argument of
				// the request is empty on every path here.
				CReconnectManager.GetInstance.SetLoginInfo(MemIDTxt.value, MemPassTxt.value);
				FrmClient.GetInstance.SEND_X2G_AC_LOGIN_REQ(CReconnectManager.GetInstance.MemConnectID, string.Empty, CConnection_Confirm.GetInstance.GetClientCode() , 1);


			}
			
			MemOkBtnCheck = false;
			
			CGUILoginManager.Getinstance.ConnectMyServer(MemIp, MemPort.ToString(), MemWorldNumber.ToString());
		}
		
		/// <summary>
		/// Copies the toggle's current state into MemIsRemember.
		/// </summary>
		private void ChangeCheck(UnityEngine.GameObject obj, object data_)
		{
			if(MemIDChk.value)
			{
				MemIsRemember = true;
			}
			else
			{
				MemIsRemember = false;
			}
		}

		public override void Destroy()
		{
			base.Destroy();
		}
		
		/// <summary>
		/// PassLoginCheck runs before CloseScroll. CloseScroll puts the login window back in view,
		/// so a successful CloseObj inside PassLoginCheck hides only the channel list for good.
		/// </summary>
		public override void Open()
		{
			base.Open();

			MemObleBexTextBgPos.PlayForward ();

			PassLoginCheck (CUI_ConnectManager.Getinstance.MemConnet);

			CloseScroll ();

			// If no remembered server matched: Korean-language players who have not stored
			// IsAgreement as 1 see the agreement window; everyone else sees the channel list. If a
			// server matched, the GPGS login starts at once and the flag is cleared so the next
			// Open checks again.
			if (CUI_ConnectManager.Getinstance.MemPassLoginCheck == false) {
				if (PlayerPrefs.GetInt ("IsAgreement") != 1 && Application.systemLanguage == SystemLanguage.Korean) {
					CNGUIMngr.GetInstance.OpenGUI ("GUI_GameAgreementWin");
				} else {
					OpenScroll ();
					ChanelChoiceScrollSetting ();
				}
			} else {
				Singleton<GPGSMng>.INSTANCE.LoginGPGS ();
				CUI_ConnectManager.Getinstance.MemPassLoginCheck = false;
			}
		}
		
		public override void Close()
		{
			base.Close();
		}
		
		public override void Update()
		{
		}

		public void OpenScroll ()
		{
			MemChanelChoiceWin.SetActive (true);
			MemLoginWin.SetActive (false);
		}

		public void CloseScroll ()
		{
			MemChanelChoiceWin.SetActive (false);
			MemLoginWin.SetActive (true);
		}
		public void CloseObj ()
		{
			MemChanelChoiceWin.SetActive (false);
			MemLoginWin.SetActive (false);
		}
		/// <summary>
		/// The scroll gets one item per entry in MemConnet. The callback binds the item at index to
		/// the connection at that index, the saved server names and ChanelChoiceBtn.
		/// </summary>
		public void ChanelChoiceScrollSetting ()
		{
			int temCount = CUI_ConnectManager.Getinstance.MemConnet.Count;

			MemChanelChoiceScroll.Init(temCount, 
			                           (UIListItem item, int index) =>
			                           {
				CChanelChoice_Bar MemChanelChoiceInfo = item.Target.GetComponent<CChanelChoice_Bar>();

				MemChanelChoiceInfo.SetData(index, CUI_ConnectManager.Getinstance.MemConnet[index], MemServerList, ChanelChoiceBtn);
				
			});
		}

		/// <summary>
		/// The clicked CChanelChoice_Bar arrives as obj_. Its connection becomes the session
		/// address, and both CReconnectManager and CUI_ConnectManager receive it.
		/// </summary>
		void ChanelChoiceBtn(GameObject ptr_, object obj_)
		{
			CChanelChoice_Bar MemChanelChoiceInfo = obj_ as CChanelChoice_Bar;
			MemIp = MemChanelChoiceInfo.MemConnection.ip_;
			MemPort = MemChanelChoiceInfo.MemConnection.port_;
			MemWorldNumber = MemChanelChoiceInfo.MemConnection.worldnumber;
			CReconnectManager.GetInstance.SetIPinfo(MemIp, MemPort);
			CMessengerManager.GetInstance.MemContactServerName = MemChanelChoiceInfo.MemServerName;
			CMessengerManager.GetInstance.MemState = CFrameLogin.eFrmLoginState.CONNECT_BALANCE;
			CUI_ConnectManager.Getinstance.MemWorldNumber = MemChanelChoiceInfo.MemConnection.worldnumber;
			// Saving and clearing MemPassLoginOne happen only when both the IP and the port differ
			// from the remembered ones. For example, a remembered server with the same IP but
			// another port skips this block.
			if (MemChanelChoiceInfo.MemConnection.ip_ != MemPassLoginIp && MemChanelChoiceInfo.MemConnection.port_ != MemPassLoginPort)
			{


				if (MemServerList != null && MemServerList.Contains (MemChanelChoiceInfo.MemServerName) == false) {
					SaveConnectServer (MemChanelChoiceInfo.MemServerName);
				}
				CUI_ConnectManager.Getinstance.MemPassLoginOne = false;
			}
			CloseScroll ();
			Singleton<GPGSMng>.INSTANCE.LoginGPGS ();
		}

		private void SaveConnectServer (string text_)
		{
			CGUILoginManager.Getinstance.ConnectServerList (text_);
		}

		/// <summary>
		/// Server names are read from ConnectServerList.txt under a per-platform folder. The folder
		/// is created if missing. A missing file leaves the list empty.
		/// </summary>
		public void LoadConnectServer ()
		{
			MemServerList.Clear ();
			string temPath = "LogDirectory";

			if (Application.platform == RuntimePlatform.Android)
				temPath = Application.persistentDataPath;
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
				temPath = Application.persistentDataPath;
			else if (Application.platform == RuntimePlatform.WindowsPlayer)
				temPath = "WindowsPlayer";
			else if (Application.platform == RuntimePlatform.WindowsEditor)
				temPath = "WindowsEditor";
			
			if (Directory.Exists (temPath) == false)
				Directory.CreateDirectory (temPath);
			
			string temFilePath = temPath + "/ConnectServerList.txt";
			
			if (File.Exists (temFilePath) == false) {
			} else {


				StreamReader temStreamReaderData = new StreamReader (temFilePath);
				
				string temDataString = temStreamReaderData.ReadToEnd ();
				// The text is split on newlines and each piece is trimmed, so a trailing newline
				// adds one empty string to the list.
				string[] temDataSplit = temDataString.Split ('\n');

				for (int i = 0; i < temDataSplit.Length; i++) {
					string temData = temDataSplit [i].Trim ();
					MemServerList.Add (temData);
				}
				
				temStreamReaderData.Close ();
			}

		}

		/// <summary>
		/// Looks for the first entry whose IP and port both equal the remembered ones. When no
		/// server is remembered, the IP is empty and the port is 0, so a match needs an entry with
		/// an empty IP and port 0. A match selects that server, hides both windows and sets both
		/// pass-login flags.
		/// </summary>
		public void PassLoginCheck (List<CUI_ConnectManager.IpPortMport> data_)
		{
			for (int i = 0; i < data_.Count; i++) {
				if (data_ [i].MemIP == MemPassLoginIp) {
					if (data_ [i].MemPort == MemPassLoginPort) {
						MemIp = MemPassLoginIp;
						MemPort = MemPassLoginPort;
						CReconnectManager.GetInstance.SetIPinfo (MemIp, MemPort);
						CUI_ConnectManager.Getinstance.MemWorldNumber = MemPassWorldNumber;
						CloseObj ();
						CUI_ConnectManager.Getinstance.MemPassLoginOne = true;
						CUI_ConnectManager.Getinstance.MemPassLoginCheck = true;
						CMessengerManager.GetInstance.MemState = CFrameLogin.eFrmLoginState.CONNECT_BALANCE;
						CMessengerManager.GetInstance.MemContactServerName = data_[i].MemName;

						break;
					}
				}
			}
		}

		public void LoadPassLoginIp ()
		{
			MemPassLoginIpList.Clear ();
			string temPath = "LogDirectory";
			
			if (Application.platform == RuntimePlatform.Android)
				temPath = Application.persistentDataPath;
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
				temPath = Application.persistentDataPath;
			else if (Application.platform == RuntimePlatform.WindowsPlayer)
				temPath = "WindowsPlayer";
			else if (Application.platform == RuntimePlatform.WindowsEditor)
				temPath = "WindowsEditor";
			
			if (Directory.Exists (temPath) == false)
				Directory.CreateDirectory (temPath);
			
			string temFilePath = temPath + "/MyServerCheck.txt";
			
			if (File.Exists (temFilePath) == false) {
				MemPassLoginIp = string.Empty;
				MemPassLoginPort = 0;
				MemPassWorldNumber = 0;
			} else {
				
				
				StreamReader temStreamReaderData = new StreamReader (temFilePath);
				
				string temDataString = temStreamReaderData.ReadToEnd ();
				string[] temDataSplit = temDataString.Split ('\n');
				for (int i = 0; i < temDataSplit.Length; i++) {
					string temData = temDataSplit [i].Trim ();
					MemPassLoginIpList.Add (temData);
				}
				
				temStreamReaderData.Close ();
				bool temcheckip = false;
				bool temcheckport = false;
				List<CUI_ConnectManager.IpPortMport> temList = CUI_ConnectManager.Getinstance.MemConnet;
				for (int i = 0; i < temList.Count; i++) {
					if (temList [i].MemIP == MemPassLoginIpList [0]) {
						CUI_ConnectManager.IpPortMport temip = temList [i];
						if (temip.MemPort.ToString () == MemPassLoginIpList [1]) {
							temcheckip = true;
							break;
						}
					}
				}
				// The world number is checked against any entry, not only the one matched above,
				// so world 3 may come from a different server.
				for (int i = 0; i < temList.Count; i++) {
					CUI_ConnectManager.IpPortMport temip = temList [i];
					if (temip.MemWorldNumber.ToString () == MemPassLoginIpList [2]) {
						temcheckport = true;
						break;
					}
				}
				// The values are parsed only after both checks pass, because the port and world
				// numbers are compared as strings before that point.
				if (temcheckip && temcheckport) {
					MemPassLoginIp = MemPassLoginIpList [0];
					MemPassLoginPort = ushort.Parse (MemPassLoginIpList [1]);
					MemPassWorldNumber =  int.Parse (MemPassLoginIpList [2]);
				} else {
					MemPassLoginIp = string.Empty;
					MemPassLoginPort = 0;
					MemPassWorldNumber = 0;
					MemPassLoginIpList.Clear();
				}
			}
		}
		
	}
}
