/*
 * Runs a 28-day attendance reward window. Init finds the number, count, icon and success marker of
 * each slot and shows them all as unclaimed. Each Open reloads reward data only when the player's
 * attendance type differs from MemType, then reads the attendance count, dims past days and, if
 * the player has attended today, marks and animates today's slot. Update rewrites the reset
 * countdown label. Init has to run before Open, because every Open helper indexes MemSlotData.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
	public class CGUIAttendance : INGUIWin
	{
		//-------------------------------------------------------------------------------------------------------------
		const uint MemMaxDay = 28;
		/// <summary>
		/// Player's attendance count, copied by SetCount on each Open and used to pick which slots
		/// are dimmed.
		/// </summary>
		uint MemCount;
		uint MemRest;
		/// <summary>
		/// Attendance type whose rewards are cached in MemOtherData, so reopening for the same type
		/// skips the reload.
		/// </summary>
		ATTENDANCE_CHECK_TYPE MemType;
		/// <summary>
		/// Rewards for the current type keyed by MemWork, which SetOtherData reads as the 1-based
		/// day of each slot.
		/// </summary>
		Dictionary<int , CAttendance> MemOtherData;

		SlotData[] MemSlotData;
		UILabel MemInitRemainTime;

		/// <summary>
		/// Bright colours mark unclaimed days and the darker pairs below mark claimed days.
		/// </summary>
		Color MemYellow1 = new Color( 255/255f, 212/255f, 98/255f, 255/255f );
		Color MemYellow2 = new Color( 114/255f,  96/255f, 48/255f, 255/255f );
		Color MemWhite1 = new Color( 255/255f, 255/255f, 255/255f, 255/255f );
		Color MemWhite2 = new Color( 140/255f, 140/255f, 140/255f, 255/255f );
		struct SlotData
		{
			public UILabel Number;
			public UILabel Count;
			public UITexture Icon;
			public GameObject Success;
		}
		//-------------------------------------------------------------------------------------------------------------
		public CGUIAttendance ()
		{
		}
		//-------------------------------------------------------------------------------------------------------------
		public override bool BeforeLoading ()
		{
			return true;
		}
		public override void Init ()
		{
			base.Init ();

			// One entry per day, matched to hierarchy children Slot1 through Slot28.
			MemSlotData = new SlotData[MemMaxDay];

			UIEventListener.Get( MemWin.transform.FindChild("Attendance/Btn").gameObject ).onClick = DelegateBtn;
			Transform SlotParent = MemWin.transform.FindChild ("Attendance/SlotGroup");
			for(int i=0; i<MemSlotData.Length; ++i )
			{
				MemSlotData[i].Number	= SlotParent.FindChild("Slot"+(i+1)+"/Number").GetComponent<UILabel>();
				MemSlotData[i].Count	= SlotParent.FindChild("Slot"+(i+1)+"/Count").GetComponent<UILabel>();
				MemSlotData[i].Icon		= SlotParent.FindChild("Slot"+(i+1)+"/Img").GetComponent<UITexture>();
				MemSlotData[i].Success	= SlotParent.FindChild("Slot"+(i+1)+"/Success").gameObject;
				MemSlotData[i].Success.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 2053 );
				
				MemSlotData[i].Number.color  = MemYellow1;
				MemSlotData[i].Icon.color	 = MemWhite1;
				MemSlotData[i].Count.color 	= MemWhite1;
				MemSlotData[i].Success.SetActive( false );
			}
			MemWin.transform.FindChild ("Attendance/Account/BottomText").GetComponent <UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 462 );
			MemWin.transform.FindChild ("Attendance/Btn/text").GetComponent <UILabel>().text 			= COtherGameTextXml.GetInstance.GetGameTextData( 1713 );
			MemInitRemainTime = MemWin.transform.FindChild("Attendance/InitRemainTime").GetComponent<UILabel>();
			// Shows the current local time until the first Update replaces it with the countdown.
			MemInitRemainTime.text = string.Format( "[FE7538FF]{0} {1} [FFFFFFFF]{2} ", COtherGameTextXml.GetInstance.GetGameTextData( 1917 ), COtherGameTextXml.GetInstance.GetGameTextData( 1516 ), System.DateTime.Now.ToString() );
		}


		void SetOtherData()
		{
			if( MemType ==  CPlayerManager.GetInstance.MyPlayerData.MemAttendanceType )
				return;

			if (null == MemOtherData)
				MemOtherData = new Dictionary<int, CAttendance> ();
			// Clearing before refilling keeps rewards from a previous type out of the cache.
			MemOtherData.Clear ();
			List<CAttendance> Datalist = COtherXMLParser.GetInstance.GetAttendanceData();
			for( int i=0; i< Datalist.Count; ++i )
			{
				if( Datalist[i].MemType != CPlayerManager.GetInstance.MyPlayerData.MemAttendanceType )
					continue;
				// Dictionary.Add throws if two entries of the same type share a MemWork.
				MemOtherData.Add(Datalist[i].MemWork, Datalist[i] );
			}
			MemType = CPlayerManager.GetInstance.MyPlayerData.MemAttendanceType;
			
			// With fewer than 28 entries an error popup opens and the slot texts keep their old
			// values. MemType is already updated, so a later Open for the same type will not
			// reload.
			if( MemOtherData.Count < MemMaxDay )
			{
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherGameTextXml.GetInstance.GetGameTextData( 1550 ), COtherGameTextXml.GetInstance.GetGameTextData( 1630 ));
				return;
			}
			for( int i=0; i<MemSlotData.Length; ++i )
			{

				if( true == MemOtherData.ContainsKey( i+1 ) )
				{
					// The count shown is the second '#' field. For example "A#10" displays "10",
					// and text with no '#' has no second field to read.
					string[] str = MemOtherData[i+1].MemTextData.Split( '#' );
					MemSlotData[i].Count.text = str[1];
					MemSlotData[i].Icon.sellectTextureNum = MemOtherData[i+1].MemIconNumber;
				}

			}
		}

		//-------------------------------------------------------------------------------------------------------------
		public override void Close ()
		{
			// Unregisters the close callback that Open adds, so the manager does not keep a stale
			// delegate.
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate( MemWin.name );

			base.Close ();
		}
		public override void Open ()
		{
			base.Open ();

			SetOtherData();
			SetCount();
			SetAccountText();
			SetPastIndemnify();
			if(CPlayerManager.GetInstance.MyPlayerData.MemIsAttendance)
				SetNowIndemnify();

			// Registered after the slots are drawn so the manager can close this window by its
			// name.
			CNGUIMngr.GetInstance.ADDCloseDelegate( MemWin.name  , Close );
		}

		void SetCount()
		{
			MemCount = CPlayerManager.GetInstance.MyPlayerData.MemAttendance;
			MemRest = MemMaxDay - MemCount;
		}

		void SetAccountText()
		{

			switch( CPlayerManager.GetInstance.MyPlayerData.MemAttendanceType )
			{
			case ATTENDANCE_CHECK_TYPE.EVENT:
				MemWin.transform.FindChild ("Attendance/BackGroup/Titlie/Text").GetComponent <UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 460 );
				break;
			case ATTENDANCE_CHECK_TYPE.COMEBACK:
				MemWin.transform.FindChild ("Attendance/BackGroup/Titlie/Text").GetComponent <UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 459 );
				break;
			case ATTENDANCE_CHECK_TYPE.NEWBIE:
				MemWin.transform.FindChild ("Attendance/BackGroup/Titlie/Text").GetComponent <UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 458 );
				break;
			default:
				MemWin.transform.FindChild ("Attendance/BackGroup/Titlie/Text").GetComponent <UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( 1550 );
				break;
			}
			
			MemWin.transform.FindChild ("Attendance/Account/TopText").GetComponent <UILabel>().text = string.Format( COtherGameTextXml.GetInstance.GetGameTextData( 461 ),MemCount);
		}

		void SetPastIndemnify()
		{
			// With zero attendance the slots keep their current colours, which are the unclaimed
			// colours from Init on the first Open.
			if( 0 == MemCount )
				return;
			// Today's attendance is already counted in MemCount. With MemCount 5 and the flag set,
			// Past is 4, so slots 0–3 are dimmed here and slot 4 is left for SetNowIndemnify to
			// animate.
			uint Past = (CPlayerManager.GetInstance.MyPlayerData.MemIsAttendance) ? MemCount-1 : MemCount;
			for( int i=0; i<MemSlotData.Length; ++i ) 
			{
				if( i >= MemMaxDay )
					break;
				if( i < Past ) 
				{
					MemSlotData[i].Number.color  = MemYellow2;
					MemSlotData[i].Icon.color	 = MemWhite2;
					MemSlotData[i].Count.color 	= MemWhite2;
					MemSlotData[i].Success.SetActive( true );
				}
				else		
				{	
					MemSlotData[i].Number.color  = MemYellow1;
					MemSlotData[i].Icon.color	 = MemWhite1;
					MemSlotData[i].Count.color 	 = MemWhite1;
					MemSlotData[i].Success.SetActive( false );
				}
			}
		}

		void SetNowIndemnify()
		{
			// Together these guards keep MemCount-1 inside slot indices 0–27.
			if( MemCount > MemMaxDay)
				return;
			if( MemCount < 1 )
				return;
			MemSlotData[MemCount-1].Number.color  = MemYellow2;
			MemSlotData[MemCount-1].Icon.color	  = MemWhite2;
			MemSlotData[MemCount-1].Count.color   = MemWhite2;
			MemSlotData[MemCount-1].Success.SetActive( true );
			// Plays the stamp animation and a sound only for today's slot, so past days appear
			// dimmed without animation.
			MemSlotData[MemCount-1].Success.GetComponent<Animation>().Play();			
	        CSoundPlayerManager.GetInstance.OneShotPlay( "ETC_0018" );
		}

		public void Relese()
		{
			// Drops the slot references, so Init must run again before another Open.
			MemOtherData = null;
			MemSlotData = null;
		}

		/// <summary>
		/// The single button only closes the window. Claiming is not done here.
		/// </summary>
		void DelegateBtn( GameObject obj_, object para_ )
		{
			Close ();
		}

		public override void Update ()
		{
			if( null != MemInitRemainTime )
			{
				// Adds the server time offset to local time before measuring the time left until
				// MemDayInitTime.
				System.DateTime Now = System.DateTime.Now.AddSeconds( CPlayerManager.GetInstance.MemServerTimeTotalSec );
				System.TimeSpan TS = CPlayerManager.GetInstance.MemDayInitTime - Now;
				int TotalHour = (int)TS.TotalHours;
				// Values are not zero-padded and hours are truncated total hours. For example, 25
				// h 5 m 3 s left shows "25:5:3".
				string strTime = TotalHour.ToString() + ":" + TS.Minutes.ToString() + ":" + TS.Seconds.ToString();
				MemInitRemainTime.text = string.Format( "[FE7538FF]{0} {1} : [FFFFFFFF]{2} ", COtherGameTextXml.GetInstance.GetGameTextData( 1917 ), COtherGameTextXml.GetInstance.GetGameTextData( 1516 ), strTime );
			}
		}
	}
}
