/*
 * Drives the enemy side of a battle turn gauge: a sprite bar plus up to four icons, one per enemy
 * slot, each a CUIBattleTurnData built from a scene child. SetData is fed scene children one at a
 * time to bind the bar and the icons. Binding the bar fixes MemStartPosX, the right-hand end where
 * icons rest, and GetCompUITurnPositonX maps a progress value leftward along the bar from there.
 * The other methods forward open, hide, position, turn-end, death and cleanup calls to the icon at
 * a slot, and Update advances the fade of icons that are ending their turn.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObleBex
{
    class CUIBattleTurnEnemy
    {
        /// <summary>
        /// Screen X where icons rest. It stays 0 until the bar child is bound, so SetData must see
        /// ActionBar_enemy before OpenMembaerIcon or Update rely on it.
        /// </summary>
        float MemStartPosX = 0.0f;
        UISprite MemTurnBar = null;
        /// <summary>
        /// Icons indexed by slot number. OpenGauge, Close and Update assume every entry is a
        /// CUIBattleTurnData.
        /// </summary>
        ArrayList MemTurnMember = new ArrayList();


        public void OpenMembaerIcon( int slot_ )
        {
            // An out-of-range slot is ignored rather than thrown on.
            if( MemTurnMember.Count <= slot_ ) return;
            CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
            if( data == null ) return;

            data.OpenMy( MemStartPosX );
        }

        public void OpenBar()
        {
            MemTurnBar.gameObject.SetActive( true );
        }

        public void OpenGauge()
        {
            foreach( CUIBattleTurnData member in MemTurnMember )
            {
                // Dead icons and icons in their turn-ending fade stay hidden when the gauge opens.
                if( member.MemState == eUIBattleTurnState.Dead ) continue;
                if( member.MemState == eUIBattleTurnState.TurnEnding ) continue;
                member.Hide( false );
            }

            MemTurnBar.gameObject.SetActive( true );
        }

        public void Close()
        {
            foreach( CUIBattleTurnData member in MemTurnMember )
            {
                member.Hide( true );
            }

            MemTurnBar.gameObject.SetActive( false );
        }

        public bool SetData( Transform child_ )
        {
            switch( child_.name )
            {
                case "Action_Mon0":
                case "Action_Mon1":
                case "Action_Mon2":
                case "Action_Mon3":
                {
                    int slot = 0;
                    // CPaserEX.StringToInt is given the name and the prefix and writes the slot. A
                    // false result rejects the child.
                    if( CPaserEX.StringToInt( child_.name, "Action_Mon", ref slot ) == false )
                    {
                        return false;
                    }

                    // When children arrive in ascending order, each icon lands at its own index:
                    // Mon0 goes to index 0 of an empty list, Mon1 to index 1. A slot past the end
                    // is appended instead, so Mon2 arriving first lands at index 0.
                    if( slot <= MemTurnMember.Count )
                    {
                        MemTurnMember.Insert( slot, new CUIBattleTurnData( child_ ) );
                    }
                    else
                    {
                        MemTurnMember.Add( new CUIBattleTurnData( child_ ) );
                    }
                    break;
                }

                case "ActionBar_enemy":
                    MemTurnBar = child_.GetComponent<UISprite>();
                    // The right end of the bar, pulled in by 9.5 units and scaled by the
                    // resolution ratio. With X 0, width 200 and ratio 1 this gives 0 + (100 - 9.5)
                    // = 90.5.
                    MemStartPosX = MemTurnBar.transform.localPosition.x + ( ( MemTurnBar.width * 0.5f ) - 9.5f ) * cResolution.GetInstance.GetComputRadio();
                    break;

                default:
                    return false;
            }

            return true;
        }

        public void SetEnemyInfo( int slot_, int imageNum_ )
        {
            if( MemTurnMember.Count <= slot_ ) return;
            CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
            if( data == null ) return;

            data.SetImageNum( imageNum_ );
        }

        public void Strat( int slot_ )
        {
            if( MemTurnMember.Count <= slot_ ) return;
            CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
            if( data == null ) return;

            data.Start();
        }

        /// <summary>
        /// Moves left from MemStartPosX across the usable bar length (width minus 32.5), scaled by
        /// the ratio. With start 90.5, width 200 and ratio 1, progress 1 gives 90.5 - 167.5 = -77
        /// and progress 0 gives 90.5.
        /// </summary>
        float GetCompUITurnPositonX( float currPosX_ )
        {
            return MemStartPosX - ( ( MemTurnBar.width - 23.0f - 9.5f ) * currPosX_ ) * cResolution.GetInstance.GetComputRadio();
        }

        /// <summary>
        /// There is no bounds or type check, so slot_ must index an existing icon.
        /// </summary>
        public void SetUITurnPositonX( int slot_, float currPosX_ )
        {
            CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
            data.SetPositonX( GetCompUITurnPositonX( currPosX_ ) );
        }

        public void StartAniTurnEnding( int slot_ )
        {
            CUIBattleTurnData data = MemTurnMember[slot_] as CUIBattleTurnData;
            data.ClearTrunExpress();
        }

        public void Update()
        {
            for( int i = 0; i < MemTurnMember.Count; ++i )
            {
                CUIBattleTurnData data = MemTurnMember[i] as CUIBattleTurnData;
                // Only icons in the TurnEnding state are advanced.
                if( data.MemState != eUIBattleTurnState.TurnEnding ) continue;

                // Alpha is 1 minus the turn-ending time, so time 0.25 gives alpha 0.75. A negative
                // time first sends the icon back to MemStartPosX through ClearTrunEnding.
                float time = data.GetCurrentTimeTurnEnding();
                if( time < 0.0f )
                {
                    data.ClearTrunEnding( MemStartPosX );
                }

                data.SetAlpha( 1f - time );
            }
        }

        /// <summary>
        /// The ushort slot is not checked against Count, so an index past the end throws from the
        /// ArrayList indexer.
        /// </summary>
        public void DieTarget(ushort slot_ )
        {
            var data = MemTurnMember[slot_] as CUIBattleTurnData;
            if( data == null ) return;
            data.ClearEnemy();
            data.Hide( true );
        }

        public void Clear()
        {
            for( int i = 0; i < MemTurnMember.Count; ++i )
            {
                CUIBattleTurnData data = MemTurnMember[i] as CUIBattleTurnData;
                if( data == null ) continue;

                data.ClearEnemy();
            }
        }

        /// <summary>
        /// Releases each icon and drops the list. After this, every method except Release would
        /// throw on the null list.
        /// </summary>
        public void Release()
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
    }
}
