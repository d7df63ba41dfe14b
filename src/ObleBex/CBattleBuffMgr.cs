/*
 * Keeps one effect object per buff code for a battle unit and routes start, end, clear, per-frame
 * update and release calls to it. Start creates the entry the first time a code is requested,
 * choosing the effect type, prefab and placement from the code, and then starts it. Later requests
 * for the same code only start the existing entry again. End, SetAllKeppEffectEnable and
 * GetBuffState act only on an existing entry and return a neutral result for codes with no entry.
 * Clear and Update fan out to every entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace ObleBex
{
	/// <summary>
	/// 버프 관련 매니저 클래스.
	/// </summary>
	internal class CBattleBuffMgr
	{
		#region member variable

		/// <summary>
		/// Keyed by buff code. An entry is added once and kept until Release, so Clear only hides
		/// entries.
		/// </summary>
		private Dictionary< int , CBuffEffectData >			MemBuffList;

		#endregion

		// member method ///////////////////////////////////////////////////

		public CBattleBuffMgr()
		{
			MemBuffList = new Dictionary< int , CBuffEffectData >();
		}
		
		/// <summary>
		/// Destroys every entry's objects and then sets the dictionary to null. The other methods
		/// use the dictionary without a null check, so Release has to be the final call.
		/// </summary>
		public void Release()
		{
			if( null != MemBuffList )
			{
				foreach( CBuffEffectData effectdata_ in MemBuffList.Values )
				{
					effectdata_.Destroy();
				}
				
				MemBuffList.Clear();
				MemBuffList = null;
			}
		}

		/// <summary>
		/// 시작.
		/// </summary>
		/// <param name="basebuffcode_">Basebuff Code.</param>
		/// <param name="basebuffname_">Baseuff Name.</param>
		public void Start( int basebuffcode_, string basebuffname_, CZoneBattle obj_ )
		{
			float			scale = obj_.MemScaleSize;

			// Only a code without an entry builds a new effect, which also keeps Add from meeting
			// a duplicate key. In either case the Start call at the end runs.
			if( false == MemBuffList.ContainsKey( basebuffcode_ ) )
			{
				switch( (eBATTLE_BUFF)basebuffcode_	)
				{
				case eBATTLE_BUFF.STUN :
				{
					Vector3 revision_ = obj_.MemDummyID.up;
					
					// Picks the offset axis from the dummy's X Euler angle. At 90 the axis becomes
					// -forward, so the offset -revision_ * 0.3 is +0.3 along forward. At 270 it is
					// +forward, giving -0.3. Any other angle uses the dummy's own up axis, giving
					// 0.3 against up.
					if( 90.0f == obj_.MemDummyID.rotation.eulerAngles.x ||
						-270.0f == obj_.MemDummyID.rotation.eulerAngles.x )
					{
						revision_ = -Vector3.forward;
					}
					else if( -90.0f == obj_.MemDummyID.rotation.eulerAngles.x || 
						270.0f == obj_.MemDummyID.rotation.eulerAngles.x )
					{
						revision_ = Vector3.forward;
					}

					MemBuffList.Add( basebuffcode_, 
						new CBuffEffectData( "hfx-common-debuff-stun01", basebuffname_ 
						,obj_.MemDummyID, -revision_ * 0.3f , scale ) );
				}
					break;
				case eBATTLE_BUFF.FREEZING :
				{
					// Unlike the dummy-anchored STUN and SILENCE effects, freeze uses the
					// CFreezEffectData type and anchors to the unit's root transform with no
					// offset.
					MemBuffList.Add( basebuffcode_, 
						new CFreezEffectData( "hfx-common-debuff-freeze01", basebuffname_ 
						, obj_.MemGameObject.transform , scale ) );
				}
					break;
				case eBATTLE_BUFF.SILENCE :
				{
					Vector3 revision_ = obj_.MemDummyID.up;

					// Same axis choice as STUN, but the offset keeps its sign and uses 0.5. For
					// example, 90 degrees gives -0.5 along forward.
					if( 90.0f == obj_.MemDummyID.rotation.eulerAngles.x ||
					   -270.0f == obj_.MemDummyID.rotation.eulerAngles.x )
					{
						revision_ = -Vector3.forward;
					}
					else if( -90.0f == obj_.MemDummyID.rotation.eulerAngles.x || 
					        270.0f == obj_.MemDummyID.rotation.eulerAngles.x )
					{
						revision_ = Vector3.forward;
					}

					MemBuffList.Add( basebuffcode_, 
						new CBuffEffectData( "hfx-common-debuff-silence01", basebuffname_, 
						 obj_.MemDummyID, revision_ * 0.5f, scale ) );
				}
					break;
				case eBATTLE_BUFF.BARRIER :
				{
					MemBuffList.Add( basebuffcode_, 
						new CBuffEffectData( "hfx-common-buff-barrier01", basebuffname_, 
						                    obj_.MemGameObject.transform , scale ) );
				}
					break;
				case eBATTLE_BUFF.PROVOCATION :
				{
					MemBuffList.Add( basebuffcode_, 
						new CBuffEffectData( "hfx-common-debuff-provoke02", basebuffname_, 
						                    obj_.MemGameObject.transform , scale ) );
				}
					break;
				case eBATTLE_BUFF.DEFENCE_DOWN :
				case eBATTLE_BUFF.ATTACK_DOWN :
				case eBATTLE_BUFF.CRITICAL_ATK_DOWN :
				case eBATTLE_BUFF.CRITICAL_PROB_DOWN :
				{
					// All four stat-down codes share one debuff prefab and a BuffInfoText label
					// whose gradient runs from light red at the top to red at the bottom.
					MemBuffList.Add( basebuffcode_, 
						new CAbilityEffectData( "hfx-common-debuff-statdown01", "BuffInfoText", 
						                       basebuffname_, obj_.MemGameObject.transform , scale,
						                       new Color32( 255, 255, 255, 220 ), new Color32( 249, 123, 123, 255 ),
						                       new Color32( 255, 000, 000, 255 ) ) );
				}
					break;
				case eBATTLE_BUFF.DEFENCE_UP :
				case eBATTLE_BUFF.ATTACK_UP :
				case eBATTLE_BUFF.ACCURACY_PROB_UP :
				case eBATTLE_BUFF.ACTION_PROB_UP :
				case eBATTLE_BUFF.MISS_PROB_UP :
				case eBATTLE_BUFF.CRITICAL_ATK_UP :
				case eBATTLE_BUFF.CRITICAL_PROB_UP :
				{
					// Stat-up codes use the matching buff prefab with a cyan-to-blue label
					// gradient. Each code still gets its own entry.
					MemBuffList.Add( basebuffcode_, 
						new CAbilityEffectData( "hfx-common-buff-statup01", "BuffInfoText", 
						                       basebuffname_, obj_.MemGameObject.transform , scale,
						                       new Color32( 255, 255, 255, 220 ), new Color32( 026, 227, 255, 255 ),
						                       new Color32( 026, 132, 255, 255 ) ) );
				}
					break;
				default : 
				{
					// Unlisted codes leave here without being stored or started.
					return;
				}
				};
			}

			// For a CAbilityEffectData this raises its start count, which End later counts down.
			MemBuffList[ basebuffcode_ ].Start( obj_ );
		}
		
		/// <summary>
		/// 효과 값 변경.
		/// </summary>
		/// <param name="basebuffcode_">Basebuff Code.</param>
		/// <param name="isenable_">If set to <c>true</c> isenable_.</param>
		public void SetAllKeppEffectEnable( int basebuffcode_, bool isenable_ )
		{
			if( false == MemBuffList.ContainsKey( basebuffcode_ ) )
			{
				return;
			}
			
			// Entries whose IsCheck returns false are left unchanged.
			if( false == MemBuffList[ basebuffcode_ ].IsCheck() )
			{
				return;
			}

			MemBuffList[ basebuffcode_ ].SetEnable( isenable_ );
		}


		/// <summary>
		/// 현재 버프의 상태를 알려줍니다.
		/// </summary>
		/// <returns>The buff state.</returns>
		/// <param name="basebuffcode_">Basebuff Code.</param>
		public string GetBuffState( int basebuffcode_ )
		{
			if( false == MemBuffList.ContainsKey( basebuffcode_ ) )
			{
				return string.Empty;
			}
			
			// An entry that exists but fails IsCheck reports the same empty string as a missing
			// code.
			if( false == MemBuffList[ basebuffcode_ ].IsCheck() )
			{
				return string.Empty;
			}
			
			return MemBuffList[ basebuffcode_ ].MemBaseBuffName;
		}
		
		/// <summary>
		/// 종료.
		/// </summary>
		/// <returns><c>true</c>, if start was ended, <c>false</c> otherwise.</returns>
		/// <param name="basebuffcode_">Basebuff Code.</param>
		public bool End( int basebuffcode_, CZoneBattle obj_ )
		{
			if( MemBuffList.ContainsKey( basebuffcode_ ) )
			{
				// Returns the entry's own verdict, which for CAbilityEffectData is true once every
				// Start has been matched by an End. Unknown codes give false.
				return MemBuffList[ basebuffcode_ ].End( obj_ );
			}
			
			return false;
		}
		
		/// <summary>
		/// Remove the specified id_.
		/// </summary>
		/// <param name="id_">Id.</param>
		public void Remove( ushort id_ )
		{
		}

		/// <summary>
		/// Clear the specified obj_.
		/// </summary>
		/// <param name="obj_">Object.</param>
		public void Clear( CZoneBattle obj_ )
		{
			// Entries stay in the dictionary after Clear, so a later Start for the same code
			// reuses them instead of building new objects.
			foreach( CBuffEffectData effectdata_ in MemBuffList.Values )
			{
				effectdata_.Clear( obj_ );
			}
		}
		
		public void Update()
		{
			// Forwards to every entry, including cleared ones. CAbilityEffectData uses this to
			// keep its label on the target and to hide finished effects.
			foreach( CBuffEffectData effectdata_ in MemBuffList.Values )
			{
				effectdata_.Update();
			}
		}
	}
}
