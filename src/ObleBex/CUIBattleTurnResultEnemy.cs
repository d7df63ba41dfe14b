/*
 * Manages up to four enemy portraits on the turn result panel, each a CUIBattleTurnResultEnemyData
 * built from a MonSlot child. SetData appends portraits in the order the children arrive, so
 * InitData must run after all of them. It sorts by scene object name, putting MonSlot0 at index 0
 * through MonSlot3 at index 3, before any index-based call. The other methods show or hide every
 * portrait, tick their flash and damage effects each frame, and route turn, damage, death and info
 * calls to the portrait at a given index.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObleBex
{
    class CUIBattleTurnResultEnemy
    {
        ArrayList MemTurnResultMemberList = new ArrayList();


        public void InitData()
        {
            // A parameterless instance is created only to act as the comparer, which orders
            // entries by their root object names.
            MemTurnResultMemberList.Sort( new CUIBattleTurnResultEnemyData() );
        }

        public bool SetData( Transform child_ )
        {
            switch( child_.name )
            {
                case "MonSlot0":
                case "MonSlot1":
                case "MonSlot2":
                case "MonSlot3":
                    // Appended in arrival order; InitData fixes the order afterwards.
                    MemTurnResultMemberList.Add( new CUIBattleTurnResultEnemyData( child_ ) );
                    break;

                default:
                    return false;
            }

            return true;
        }

        public void Open()
        {
            foreach( CUIBattleTurnResultEnemyData member in MemTurnResultMemberList )
            {
                member.Hide( false );
            }
        }

        public void Close()
        {
            foreach( CUIBattleTurnResultEnemyData member in MemTurnResultMemberList )
            {
                member.Hide( true );
            }
        }

        /// <summary>
        /// Must run every frame for the flash and damage-tint timers of each portrait to advance.
        /// </summary>
        public void Update()
        {
            foreach( CUIBattleTurnResultEnemyData member in MemTurnResultMemberList )
            {
                member.Update();
            }
        }

        public void TurnOn( int num_ )
        {
            // The index is not range-checked, so a value past Count throws. The same holds for
            // TurnOff, DamageTarget and DieTarget.
            var data = MemTurnResultMemberList[num_] as CUIBattleTurnResultEnemyData;
            if( data == null ) return;
            data.TurnOn();
        }

        public void TurnOff( int num_ )
        {
            var data = MemTurnResultMemberList[num_] as CUIBattleTurnResultEnemyData;
            if( data == null ) return;
            data.TurnOff();
        }

        public void DamageTarget( int num_ )
        {
            var data = MemTurnResultMemberList[num_] as CUIBattleTurnResultEnemyData;
            if( data == null ) return;
            data.DamageTarget();
        }

        public void DieTarget( int num_ )
        {
            var data = MemTurnResultMemberList[num_] as CUIBattleTurnResultEnemyData;
            if( data == null ) return;
            data.DieTarget();
        }

        public void Clear()
        {
            // Skips the loop after Release, when the list is null.
            if( MemTurnResultMemberList != null )
            {
                for( int i = 0; i < MemTurnResultMemberList.Count; ++i )
                {
                    var data = MemTurnResultMemberList[i] as CUIBattleTurnResultEnemyData;
                    if( data == null ) continue;

                    data.Clear();
                }
            }
        }

        public void Release()
        {
            if( MemTurnResultMemberList != null )
            {
                for( int i = 0; i < MemTurnResultMemberList.Count; ++i )
                {
                    var data = MemTurnResultMemberList[i] as CUIBattleTurnResultEnemyData;
                    if( data == null ) continue;

                    data.Release();
                    MemTurnResultMemberList[i] = null;
                }

                MemTurnResultMemberList.Clear();
                MemTurnResultMemberList = null;
            }
        }

        public void SetEnemyInfo( int slot_, int imageNum_, byte level_ , byte enchant_  )
        {
            // Unlike the other indexed calls, this setter ignores an out-of-range slot instead of
            // throwing.
            if( MemTurnResultMemberList.Count <= slot_ ) return;
            var data = MemTurnResultMemberList[slot_] as CUIBattleTurnResultEnemyData;
            if( data == null ) return;

            data.SetData( imageNum_, level_ , enchant_ );
        }
    }
}
