/*
 * Drives the player side of the battle turn gauge and mirrors the enemy version: SetData binds a
 * sprite bar and up to four soldier icons from named scene children, each a CUIBattleTurnData kept
 * at its slot index. Here MemStartPosX is the left end of the bar, and GetCompUITurnPositonX moves
 * icons rightward as progress grows. Besides opening, hiding, positioning and the per-frame
 * turn-end fade, it forwards auto mode, death, revival and mercenary swaps to the icon at a slot.
 * GetTurnState reports an icon's state back to the caller.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObleBex
{
	public class CUIBattleTurnMy
	{
		/// <summary>
		/// Stays 0 until ActionBar_user is bound. Close, DieTarget, Clear and the turn-end reset
		/// all pass this value to the icons.
		/// </summary>
		private float				MemStartPosX = 0.0f;
		private UISprite			MemTurnBar = null;
		private ArrayList			MemTurnMember = new ArrayList();

		public							CUIBattleTurnMy()
		{

		}

		public void						OpenMembaerIcon( int slot_ )
		{
			if( MemTurnMember.Count <= slot_ ) return;
			CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
			if( data == null ) return;
			
			data.OpenMy( MemStartPosX );
		}

		public void						OpenBar()
		{
			MemTurnBar.gameObject.SetActive( true );
		}

		public void						OpenGauge()
		{
			foreach( CUIBattleTurnData member in MemTurnMember )
			{
				if( member.MemState == eUIBattleTurnState.Dead ) continue;
				if( member.MemState == eUIBattleTurnState.TurnEnding ) continue;
				member.Hide( false );
			}
			
			MemTurnBar.gameObject.SetActive( true );
		}

		/// <summary>
		/// Close hands each icon the start X through CloseMy, while CloseGague only hides the
		/// icons. Both hide the bar.
		/// </summary>
		public void						Close()
		{
			foreach( CUIBattleTurnData member in MemTurnMember )
			{
				member.CloseMy( MemStartPosX );
			}
			
			MemTurnBar.gameObject.SetActive( false );
		}

		public void						CloseGague()
		{
			foreach( CUIBattleTurnData member in MemTurnMember )
			{
				member.Hide( true );
			}
			
			MemTurnBar.gameObject.SetActive( false );
		}
		
		public bool						SetData( Transform child_ )
		{
			switch( child_.name )
			{
			case "Action_Soldier0":
			case "Action_Soldier1":
			case "Action_Soldier2":
			case "Action_Soldier3":
			{
				int slot = 0;
				// A false result from the parser rejects the child.
				if( CPaserEX.StringToInt( child_.name, "Action_Soldier", ref slot ) == false )
				{
					return false;
				}
					
				// Same placement rule as the enemy side: ascending arrival puts each soldier at
				// its own index, and a slot past the end is appended.
				if( slot <= MemTurnMember.Count )
				{
					MemTurnMember.Insert( slot, new CUIBattleTurnData( child_ ) );
				}
				else
				{
					MemTurnMember.Add( new CUIBattleTurnData( child_ ) );
				}
			}
			break;

			case "ActionBar_user":
				MemTurnBar = child_.GetComponent<UISprite>();
				// The left end of the bar, 9.5 units in and scaled by the ratio. X 0, width 200
				// and ratio 1 give 0 - 90.5 = -90.5.
				MemStartPosX = MemTurnBar.transform.localPosition.x - (((MemTurnBar.width*0.5f)-9.5f)*cResolution.GetInstance.GetComputRadio() );
				break;
				
			default:
				return false;
			}

			return true;
		}

		public void						SetMyTeamInfo( int slot_, int imageNum_ )
		{
			if( MemTurnMember.Count <= slot_ ) return;
			CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
			if( data == null ) return;
			
			data.SetImageNum( imageNum_ );
		}

		public void						Strat( int slot_ )
		{
			if( MemTurnMember.Count <= slot_ ) return;
			CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
			if( data == null ) return;
			
			data.Start();
		}

		/// <summary>
		/// Restarts every icon in index order. The first entry that is not a CUIBattleTurnData ends
		/// the loop, so entries after it are left as they are.
		/// </summary>
		public void						ChangeToAuto()
		{
			for( int i = 0; i < MemTurnMember.Count; ++i )
			{
				CUIBattleTurnData data = MemTurnMember[i] as CUIBattleTurnData;
				if( data == null ) return;
				
				data.Start();
			}
		}

		/// <summary>
		/// Rightward counterpart of the enemy mapping. With start -90.5, width 200 and ratio 1,
		/// progress 1 gives -90.5 + 167.5 = 77.
		/// </summary>
		float							GetCompUITurnPositonX( float currPosX_ )
		{
			return ( MemStartPosX + ( ( ( MemTurnBar.width - 23.0f - 9.5f ) * currPosX_ ) ) * cResolution.GetInstance.GetComputRadio() );
		}

		/// <summary>
		/// Not bounds-checked, so slot_ must index an existing icon.
		/// </summary>
		public void						SetUITurnPositonX( int slot_, float currPosX_ )
		{
			CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
			data.SetPositonX( GetCompUITurnPositonX( currPosX_ ) );
		}

		public void						StartAniTurnEnding( int slot_ )
		{
			CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
			data.ClearTrunExpress();
		}

		public void						Update()
		{
			for( int i = 0; i < MemTurnMember.Count; ++i )
			{
				CUIBattleTurnData data = MemTurnMember[i] as CUIBattleTurnData;
				if( data.MemState != eUIBattleTurnState.TurnEnding ) continue;

				// Same fade rule as the enemy side: alpha = 1 - time, and a negative time first
				// sends the icon back to MemStartPosX.
				float time = data.GetCurrentTimeTurnEnding();
				if( time < 0.0f )
				{
					data.ClearTrunEnding( MemStartPosX );
				}

				data.SetAlpha( 1.0f - time );
			}
		}

		/// <summary>
		/// A dead player icon is handed the start X through DieMy instead of being hidden.
		/// </summary>
		public void						DieTarget(ushort slot_ )
		{
			CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
			if( data == null ) return;
			data.DieMy( MemStartPosX );
		}

		public void						Clear()
		{
			for( int i =0; i < MemTurnMember.Count; ++i )
			{
				CUIBattleTurnData data = MemTurnMember[i] as CUIBattleTurnData;
				if( data == null ) continue;

				// ClearMy receives the start X, so the bar should be bound before clearing.
				data.ClearMy( MemStartPosX );
			}
		}

		/// <summary>
		/// After this, every method except Release would throw on the null list.
		/// </summary>
		public void						Release()
		{
			if( MemTurnMember != null )
			{
				for( int i = 0; i < MemTurnMember.Count; ++i )
				{
					CUIBattleTurnData data = MemTurnMember[i] as CUIBattleTurnData;
					if( data == null ) continue;
					
					data.Release();
					MemTurnMember[i] = null;
				}
				
				MemTurnMember.Clear();
				MemTurnMember = null;
			}
		}

		/// <summary>
		/// Returns None when the slot holds no CUIBattleTurnData. An index past Count still throws.
		/// </summary>
		public eUIBattleTurnState		GetTurnState( ushort slot_ )
		{
			CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
			if( data == null ) return eUIBattleTurnState.None;

			return data.MemState;
		}

		/// <summary>
		/// A swapped mercenary's icon gets the same reset as an expired turn end, back to
		/// MemStartPosX.
		/// </summary>
		public void						MercenaryChange( ushort slot_ )
		{
			CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
			if( data == null ) return;
			data.ClearTrunEnding( MemStartPosX );
		}

		/// <summary>
		/// The revived icon is placed at the mapped bar position for currposx_, and the flag is
		/// passed through unchanged.
		/// </summary>
		public void						RevivalTarget( ushort slot_, float currposx_, bool isfullactiontime_ )
		{
			CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
			if( data == null ) return;
			data.RevivalMy( GetCompUITurnPositonX( currposx_ ), isfullactiontime_ );
		}
	}
}
