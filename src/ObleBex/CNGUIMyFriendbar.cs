/*
 * Fills in one row of the friend list and handles its buttons. Init finds the row's widgets by
 * path and wires the click handlers. SetData stores a CMyFriendData and calls Open, which writes
 * job texture, level, name, online state, point cooldown and new badge from that data. The
 * handlers use the stored data to open chat in whisper mode, request friend info, or show
 * confirmation popups that send points or delete the friend, so SetData must run before any button
 * is clicked.
 */
using UnityEngine;

namespace ObleBex
{
	public class CNGUIMyFriendBar : CFriendBar
	{
		private UIButton MemDeleteFriendBtn = null;
		private UIButton MemFriendInfoBtn = null;
		private UIButton MemChatBtn = null;
		private UIButton MemFriendSendPointBtn = null;
		private UISprite MemNew = null;
		//온라인 오프라인 표시창.
		private UISprite MemLock = null;

		private UIButton MemPointBtn = null;
		private UILabel MemPointTimeText = null;
		public CMyFriendData MemFriendData = null;
		public override void Init ( GameObject SelectObject )
		{
			// The first bar layout is shown and the other two are hidden.
			base.Init ( SelectObject );
			MemBarType[0].SetActive ( true );
			MemBarType[1].SetActive ( false );
			MemBarType[2].SetActive ( false );

			//친구삭제.
			MemDeleteFriendBtn = MemWin.transform.FindChild ( "bar0/Btn_X" ).GetComponent ( "UIButton" ) as UIButton;
			MemDeleteFriendBtn.transform.FindChild( "text" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1822);
			//정보.
			MemFriendInfoBtn = MemWin.transform.FindChild ( "bar0/InfoBtn" ).GetComponent ( "UIButton" ) as UIButton;
			//채팅 버튼.
			MemChatBtn = MemWin.transform.FindChild ( "bar0/Btn_Chat" ).GetComponent ( "UIButton" ) as UIButton;
			//채팅 보낼때 온라인상태인가 아닌지 체크하기 위한 버튼.
			MemLock = MemChatBtn.transform.FindChild( "Lock" ).GetComponent<UISprite>();
			MemChatBtn.transform.FindChild( "text" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1821);
			//포인트전달.
			MemFriendSendPointBtn = MemWin.transform.FindChild ( "bar0/Point" ).GetComponent ( "UIButton" ) as UIButton;
			//New 표시.
			MemNew = MemWin.transform.FindChild ( "New" ).GetComponent ( "UISprite" ) as UISprite;
			//포인트 남은 시간 버튼
			MemPointBtn = MemWin.transform.FindChild("bar0/Point/PointTimeBtn") .GetComponent<UIButton>();
			MemPointTimeText = MemWin.transform.FindChild("bar0/Point/PointTimeBtn/PointTimeText").GetComponent<UILabel>();



			UIEventListener.Get ( MemFriendInfoBtn.gameObject).onClick = InfoBtnDelegate;
			UIEventListener.Get ( MemFriendSendPointBtn.gameObject ).onClick = SendPointBtnDelegate;
			UIEventListener.Get ( MemChatBtn.gameObject).onClick = ChatDelegate;
			UIEventListener.Get ( MemDeleteFriendBtn.gameObject).onClick = DeleteFriendBtnDelegate;
		}
		public override void SetData ( object data )
		{
			MemFriendData = data as CMyFriendData;
			Open ();
		}
		
		void ChatDelegate(GameObject obj,object data_)
		{
			(CNGUIMngr.GetInstance.MemGUIList["FreindListWin"] as CNGUIFriendBox).Close();
			if( CNGUIMngr.GetInstance.MemGUIList.ContainsKey("ChattingWin") == false )
				return;

			CNGUIChatPanel_New chatWin = CNGUIMngr.GetInstance.MemGUIList["ChattingWin"] as CNGUIChatPanel_New;
			

			if( null == chatWin )
				return;

			
			
			// If the chat window has no GameObject yet and was never initialized, the whisper
			// target and mode are set before OpenGUI so the window starts in whisper mode.
			if( ( CNGUIMngr.GetInstance.MemGUIList["ChattingWin"].MemWin == null ) && ( CNGUIMngr.GetInstance.MemGUIList["ChattingWin"].MemInit == false ) )
			{
				// 유저이름.
				chatWin.temptextid = MemFriendData.MemFriendNick;
				chatWin.MemChatSendState = eCurrentChat.Wisper;
				CNGUIMngr.GetInstance.OpenGUI("ChattingWin");
			}
			else
			{
				if(CNGUIMngr.GetInstance.MemGUIList["ChattingWin"].MemWin.activeInHierarchy == false)
					CNGUIMngr.GetInstance.OpenGUI("ChattingWin");

				chatWin.temptextid = MemFriendData.MemFriendNick;
				// For an existing window, it is reopened only if inactive, then the target is set
				// and WisperTabDelegate is called directly to switch to the whisper tab.
				chatWin.SetWisperSubName(MemFriendData.MemFriendNick, true);
				chatWin.MemChatSendState = eCurrentChat.Wisper;
				chatWin.WisperTabDelegate(null, null);
			}
		}

		void InfoBtnDelegate ( GameObject obj_, object data_ )
		{
			
			CNGUIMngr.GetInstance.FrontBoxCreate();
			// A front box is created before the friend-data request for this nickname is sent.
			CMyFriendDataBase.GetInstance.FrindDataRequest ( MemFriendData.MemFriendNick, 1 );
		}
		
		void SendPointBtnDelegate ( GameObject obj_, object data_ )
		{
			// The confirm button runs SendPointDelegate and the cancel button runs
			// PopupCancleDelegate; both close the popup.
			CPopupManager.GetInstance.PopUpOpen ( ePopupType.SMALL
			                                      , COtherGameTextXml.GetInstance.GetGameTextData(1464)
			                                      , string.Format( COtherGameTextXml.GetInstance.GetGameTextData(972) , MemFriendData.MemFriendNick ) //"소울젬을 전달하시겠습니까?"
			                                      , COtherGameTextXml.GetInstance.GetGameTextData(1672)
			                                      , COtherGameTextXml.GetInstance.GetGameTextData(1549)
			                                      , ePopUpWhere.NONE
		                                      	  , null
			                                      , SendPointDelegate
			                                      , PopupCancleDelegate );
		}
		
		void SendPointDelegate ( GameObject obj_, object data_ )
		{
			// The server request sends only the friend's pk.
			AsyncSocketSampleApp.FrmClient.GetInstance.SendPoint ( MemFriendData.MemFriendpk );
			CPopupManager.GetInstance.PopupClose ( );
		}
		
		void PopupCancleDelegate ( GameObject obj_, object data_ )
		{
			CPopupManager.GetInstance.PopupClose ( );
		}
		
		void DeleteFriendBtnDelegate ( GameObject obj_, object data_ )
		{
			// No callbacks are passed here; the popup receives ePopUpWhere.DELETEFRIEND and the
			// friend's pk as its data.
			CPopupManager.GetInstance.PopUpOpen ( ePopupType.SMALL
			                                                     , COtherGameTextXml.GetInstance.GetGameTextData(1546) //친구 삭제
			                                                     , MemFriendData.MemFriendNick + COtherGameTextXml.GetInstance.GetGameTextData(1206) //"님을 친구에서 삭제하시겠습니까?"
			                                                     , COtherGameTextXml.GetInstance.GetGameTextData(1713) //ok
			                                                     , COtherGameTextXml.GetInstance.GetGameTextData(1717) //cancle
			                                                     , ePopUpWhere.DELETEFRIEND
		                                                         , MemFriendData.MemFriendpk );
		}

		//포인트 남은 시간 받아오기.
		public System.TimeSpan PointTimer()
		{
			// Computes remaining cooldown as MemFriendSoulJemTime minus now, shifted by
			// MemCompTick. A positive result means time is still left; zero or less means none.
			long a =MemFriendData.MemFriendSoulJemTime- System.DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
			return System.TimeSpan.FromTicks(a);

		}

		//라스트타임
		public string TimeText()
		{
			// Elapsed time since the last login is now minus MemFriendLastTime plus MemCompTick;
			// zero or negative returns a fixed text instead.
			long a = System.DateTime.Now.Ticks - MemFriendData.MemFriendLastTime+CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
			System.TimeSpan time = System.TimeSpan.FromTicks(a);
			if ( time.TotalSeconds <= 0 ){
				return COtherGameTextXml.GetInstance.GetGameTextData(1442);
			}
			
			string returnValue = string.Empty;
			// Days come from truncated TotalDays. For 1 day 3 h 20 min the text shows days and
			// hours (1, 3). For 5 h 42 min it shows hours and minutes (5, 42).
			ulong day = ( ulong ) time.TotalDays;
			int hour = time.Hours;
			int minute = time.Minutes;

			if ( day != 0 )
				returnValue = day + COtherGameTextXml.GetInstance.GetGameTextData(1727) + hour +COtherGameTextXml.GetInstance.GetGameTextData(1735);
			else
				returnValue = hour+COtherGameTextXml.GetInstance.GetGameTextData(1665) + minute+COtherGameTextXml.GetInstance.GetGameTextData(1778);
			return returnValue;
		}
		public override void Open ()
		{

			#region Set Data Class.

			#region Job.

			// Job values map to texture indices: 3 to 2, 2 to 4, 4 to 3, and any other job uses
			// its own value.
			if ( MemFriendData.MemFriendJob == 3 )
				MemFriendTex.sellectTextureNum = 2;
			else if ( MemFriendData.MemFriendJob == 2 )
				MemFriendTex.sellectTextureNum = 4;
			else if ( MemFriendData.MemFriendJob == 4 )
				MemFriendTex.sellectTextureNum = 3;
			else
				MemFriendTex.sellectTextureNum = MemFriendData.MemFriendJob;

			#endregion
			#region Level, Name.

			MemFriendLevel.text = "LV." + MemFriendData.MemFriendLevel.ToString ( );
			MemFriendName.text = MemFriendData.MemFriendNick ;

			#endregion
			#region LastLogin.

			//현재 로그인, 라스트 로그인
			if ( MemFriendData.MemConnect == 0 ){
				// MemConnect 0 marks the friend offline: the lock on the chat button is shown
				// along with the elapsed time since the last login. When online, the lock is
				// hidden and both texts are cleared.
				MemLock.gameObject.SetActive(true);
				MemTiemText.text = TimeText() + COtherGameTextXml.GetInstance.GetGameTextData(1775); //전에 로그인
				MemLastLoginText.text = COtherGameTextXml.GetInstance.GetGameTextData(1470); //마지막 로그인
				MemLastLoginText.color = new Color(0.65f, 0.57f, 0.50f, 1.00f);
			}
			else
			{
				MemLock.gameObject.SetActive(false);
				MemTiemText.text = string.Empty;
				MemLastLoginText.text = string.Empty;
			}
			#endregion
			#region SoulStone
			System.TimeSpan time = PointTimer();


			// The point-time button shows only while cooldown remains.
			if ( 0 < time.TotalHours )
			{
				// This branch covers under one hour. For 45 minutes it shows minutes, and under
				// one minute it switches to seconds. For exactly 24 h, Hours is 0 but TotalHours
				// is 24, so the hours branch runs instead.
				if ( time.Hours == 0 && time.TotalHours < 24 )
				{
					MemPointTimeText.text = time.Minutes.ToString( ) + COtherGameTextXml.GetInstance.GetGameTextData(1449); //분				
					if ( ( ( int ) PointTimer().TotalMinutes ) == 0 )
						MemPointTimeText.text = time.Seconds.ToString( ) + COtherGameTextXml.GetInstance.GetGameTextData(1446); //초
					
					MemPointBtn.gameObject.SetActive ( true );

				}
				else
				{
					// Whole hours are formatted into the text, so 90 minutes shows 1.
					MemPointTimeText.text = string.Format( COtherGameTextXml.GetInstance.GetGameTextData(1378) , ( ( int ) PointTimer().TotalHours ).ToString ( ) ) ; //" 전에 전달하였습니다.";
				}
				MemPointBtn.gameObject.SetActive ( true );
			}			
			else
			{
				MemPointBtn.gameObject.SetActive ( false );
			}
			#endregion
			#region New
			
			// MemIsNew 0 hides the new badge, and any other value shows it.
			if ( MemFriendData.MemIsNew == 0 )
				MemNew.gameObject.SetActive ( false );
			else
				MemNew.gameObject.SetActive ( true );
			#endregion

			#endregion

		}
	}
}
