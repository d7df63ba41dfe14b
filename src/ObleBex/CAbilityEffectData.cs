/*
 * Shows a stat buff or debuff on a battle unit as an effect object plus a floating text label
 * carrying the buff name. The constructor builds the label once. Start replays both and anchors
 * the label to the unit's damage dummy. Update keeps the label over that dummy while its animation
 * plays, and hides the effect once its "Ani" animation ends. End counts down matching Start calls,
 * Clear hides the objects without destroying them so the next Start can reuse them, and Destroy
 * releases them.
 */
using System;
using UnityEngine;


namespace ObleBex
{
	/// <summary>
	/// 능력치 이펙트 정보.
	/// </summary>
	internal class CAbilityEffectData : CBuffEffectData
	{
		private const float					MemTimeMax = 2.0f;


		#region member variable

		private UILabel						MemTextEffect;
		private GameObject					MemTextEffectObj;
		private Transform					MemTargetObj;
		private float						MemTime;
		private int							MemState; /// 0 : 생성, 1 : 대기, 2 : 끝내기.
		private Vector3						MemStartPosition;

		#endregion
		
		// member method ///////////////////////////////////////////////////

		public CAbilityEffectData( string effectname_, string texteffectname_, 
			string basebuffname_, Transform dummyObject_, float effectscale_, 
			Color32 basecolor_, Color32 gradientcolortop_, Color32 gradientcolordown_ )
			:base( effectname_, basebuffname_, dummyObject_, effectscale_ )
		{
			/// 텍스트 문구 효과.

			if( MemTextEffectObj == null )
			{
				// The base constructor has already run by this point, so MemBaseBuffName is
				// already set when the label text is filled in below.
				UnityEngine.Object		obj = CNGUIMngr.GetInstance.LoadPrefab( texteffectname_ );			
			
				MemTextEffectObj = GameObject.Instantiate( obj ) as GameObject;
				MemTextEffect = MemTextEffectObj.GetComponentInChildren<UILabel>();
				MemTextEffect.color = basecolor_;
				MemTextEffect.gradientTop = gradientcolortop_;
				MemTextEffect.gradientBottom = gradientcolordown_;
				MemTextEffect.text = MemBaseBuffName;
				// Making BuffAni the default clip lets the argument-less Play calls here and in
				// Start run it.
				MemTextEffect.animation.clip = MemTextEffect.animation.GetClip("BuffAni");
				MemTextEffect.animation.Play();
			}
		}

		public override void Start( CZoneBattle obj_ )
		{
			++MemCallCount;			
			
			if( MemEffectObj != null )
			{
				// Rewinding to 0 makes a repeated Start replay the effect from the beginning, even
				// if it is still running.
				MemEffectObj.animation[ "Ani" ].time = 0.0f;
				MemEffectObj.animation.Play( "Ani" );
				MemEffectObj.SetActive( true );

				// Any SelfDestructer on the effect is removed. From then on the object is only
				// hidden by Update and Clear and destroyed by Destroy.
				SelfDestructer		des_ = MemEffectObj.GetComponent<SelfDestructer>();

				if( des_ != null )
				{
					GameObject.Destroy( des_ );
				}
			}
			
			if( MemTextEffectObj != null )
			{
				MemTextEffectObj.gameObject.SetActive( true );
				
				CNickNameManager.GetInstance.ConvertPosToCameraNick( MemTextEffectObj,
					obj_.MemDummyDamage.position );
				
				MemTextEffectObj.transform.localScale = Vector3.one;
				MemTextEffect.transform.localPosition = Vector3.zero;
				MemTextEffect.transform.localScale = Vector3.one;
				MemTextEffect.animation.Play();
				
				// Stored so that Update can keep moving the label along with this unit.
				MemTargetObj = obj_.MemDummyDamage;
			}
			
			MemTime = 0.0f;
			MemState = 0;
		}

		public override bool End( CZoneBattle obj_ )
		{
			// Paired with the increment in Start. For example, two Starts then one End leave 1 and
			// return false, and a second End returns true. An End with no Start is clamped back to
			// 0 and also returns true.
			--MemCallCount;
			
			if( MemCallCount <= 0 )
			{
				MemCallCount = 0;
			}
						
			return MemCallCount <= 0;
		}
			
		public override void Destroy()
		{
			if( MemEffectObj != null )
			{
				GameObject.Destroy( MemEffectObj );
				MemEffectObj = null;
			}
			
			if( MemTextEffectObj != null )
			{
				MemTextEffect = null;				
				GameObject.Destroy( MemTextEffectObj );
				MemTextEffectObj = null;
				MemTime = 0.0f;
				MemState = 0;
			}

			MemTargetObj = null;
			MemCallCount = 0;
		}		

		public override void Clear( CZoneBattle obj_ )
		{
			if( MemEffectObj != null )
			{
				MemEffectObj.SetActive( false );
			}
			
			if( MemTextEffectObj != null )
			{
				MemTextEffectObj.gameObject.SetActive( false );
			}

			MemTime = 0.0f;
			MemState = 0;
			MemCallCount = 0;
		}
		
		public override void Update()
		{
			if( MemTextEffectObj != null )
			{
				if( MemTextEffect.animation.isPlaying )
				{
					if( null != MemTargetObj )
					{
						CNickNameManager.GetInstance.ConvertPosToCameraNick( MemTextEffectObj,
							MemTargetObj.position );
					}
				}
			}

			if( null != MemEffectObj &&
				true == MemEffectObj.activeSelf )
			{
				if( false == MemEffectObj.animation.IsPlaying("Ani") )
				{
					MemEffectObj.SetActive( false );
				}
			}
		}
	}
}
