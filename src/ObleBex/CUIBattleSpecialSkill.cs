/*
 * Drives the special-skill gauge in the battle UI. It animates a fill sprite toward a point
 * target, shows particle effects placed over the gauge, and turns an accepted click into a request
 * to select the special attack. SetPoint, UsedGaguePotion and TutorialFullGaugue raise the target
 * and restart the animation. Update, run each frame, moves the shown value to the target over one
 * second and raises UI_FILL_SPECIAL_GAUGE when it settles at TotalPoint. The three effect objects
 * exist only after their Create methods run, and those read the widgets found by the constructor.
 * Flags set by BattleStart, BattleEnd and the enemy-skill calls decide whether the full effect
 * shows and whether a click is accepted.
 */
using System;
using UnityEngine;
namespace ObleBex
{
	internal class CUIBattleSpecialSkill
	{
		/// <summary>
		/// Looks only at the direct children of root_. The child named "bar" becomes the fill
		/// sprite and gets the click handler, and the child named "Name" becomes the label. root_'s
		/// own sprite is the part that Open and Close show and hide.
		/// </summary>
		public CUIBattleSpecialSkill( GameObject root_ )
		{
			for( int getchild = 0; getchild < root_.transform.childCount; ++getchild )
			{
				GameObject child = root_.transform.GetChild( getchild ).gameObject;
				switch( child.name )
				{
				case "bar":
					this.MemGauge = child.GetComponent<UISprite>();
					UIEventListener.Get( this.MemGauge.gameObject ).onClick = this.UIEventClick;
					break;
				case "Name":
					this.MemText = child.GetComponent<UILabel>();
					break;
				}
			}
			this.MemClickAndRoot = root_.GetComponent<UISprite>();
			this.MemFullGaugeEffct = null;
			this.MemClickGaugeEffct = null;
			this.MemBGGaugeEffect = null;
		}

		/// <summary>
		/// Receives UI_FILL_SPECIAL_GAUGE from Update and ATTACK_SPECIAL_SELECT from a click. Both
		/// are raised without a null check, so a handler must be attached before either can fire.
		/// </summary>
		public event CBattleManager.FucEvtRecvMessage MemUIEvtRecvMessage;

		public GameObject GetTutorial_SpecialBtn()
		{
			return this.MemGauge.gameObject;
		}

		public void InitData()
		{
			this.MemIsPoint = false;
		}

		public void Update()
		{
			// Nothing animates until one of the point methods sets MemIsPoint. The animation also
			// pauses while the name label is shown.
			if( this.MemIsPoint == false )
				return;
			if( this.MemText.gameObject.activeSelf == true )
				return;

			this.MemPointTime += Time.deltaTime;
			// The value moves linearly from MemStratPointValue to MemTotalPointValue over one
			// second of accumulated time. For example, a start of 2000 and a target of 5000 give
			// 3500 after 0.5 s, so fillAmount becomes 0.35.
			this.MemCurrentPointValue = this.MemStratPointValue + ( ( this.MemTotalPointValue - this.MemStratPointValue ) * this.MemPointTime ) / 1.0f;
			// Once the time passes one second the value overshoots, so it is snapped to the target
			// and the animation stops. If the target already equals the start, as with a SetPoint
			// while the gauge is full, this runs on the first frame and the full branch repeats.
			if( this.MemTotalPointValue <= this.MemCurrentPointValue )
			{
				this.MemIsPoint = false;
				this.MemCurrentPointValue = this.MemTotalPointValue;
				// Only an exact full target shows the full effect. A target below TotalPoint just
				// stops the animation.
				if( this.MemTotalPointValue == CUIBattleSpecialSkill.TotalPoint )
				{
					this.MemFullGaugeEffct.SetActive( true );
					// The effect is shown, then hidden again when the final wave's battle is over
					// or an enemy special skill is running, but the event below is raised either
					// way. UIEventClick treats an inactive full effect as not full, so clicks are
					// refused in those cases.
					if( ( true == this.MemIsFinalWave && false == this.MemIsBattleIng )
					   || false == this.MemIsCanVisiable )
					{
						this.MemFullGaugeEffct.SetActive( false );
					}
                    
					this.MemUIEvtRecvMessage( eEVT_BATTLE.UI_FILL_SPECIAL_GAUGE, null, null, null );
				}
			}
			// fillAmount is the 0..1 share of TotalPoint, so a value of 10000 fills the bar.
			this.MemGauge.fillAmount = this.MemCurrentPointValue / CUIBattleSpecialSkill.TotalPoint;
		}

		/// <summary>
		/// Resets all gauge values and visibility flags. Unlike ClearGague, it tolerates a null bar
		/// or label, but the label must carry a TweenAlpha.
		/// </summary>
		public void Clear()
		{
			this.MemIsPoint = false;
			this.MemIsCanVisiable = true;
			this.MemIsBattleIng = false;
			this.MemPointTime = 0.0f;
			this.MemCurrentPointValue = 0.0f;
			this.MemStratPointValue = 0.0f;
			this.MemTotalPointValue = 0.0f;
			if( null != this.MemGauge )
			{
				this.MemGauge.fillAmount = 0.0f;
			}
			if( null != this.MemText )
			{
				this.MemText.gameObject.SetActive( false );
				TweenAlpha tween = MemText.GetComponent<TweenAlpha>();
				tween.ResetToBeginning();
			}
		}

		/// <summary>
		/// The effects are destroyed as scene objects. The widgets are only forgotten, since they
		/// were found under root_ rather than created here.
		/// </summary>
		public void Destroy()
		{
			this.DestroyEffect();
			this.MemGauge = null;
			this.MemText = null;
			this.MemClickAndRoot = null;
		}

		public void DestroyEffect()
		{
			if( this.MemFullGaugeEffct != null )
			{
				UnityEngine.Object.Destroy( this.MemFullGaugeEffct );
				this.MemFullGaugeEffct = null;
			}
			if( this.MemClickGaugeEffct != null )
			{
				UnityEngine.Object.Destroy( this.MemClickGaugeEffct );
				this.MemClickGaugeEffct = null;
			}
			if( this.MemBGGaugeEffect != null )
			{
				UnityEngine.Object.Destroy( this.MemBGGaugeEffect );
				this.MemBGGaugeEffect = null;
			}
		}

		/// <summary>
		/// Unlike Close, this has no null checks, so the background effect must already exist, and
		/// so must the full effect when the target is full. The full effect is judged by the
		/// target, not the shown value, so it can appear before the fill animation ends.
		/// </summary>
		public void Open()
		{
			this.MemClickAndRoot.gameObject.SetActive( true );
			this.MemBGGaugeEffect.gameObject.SetActive( true );
			if( this.MemTotalPointValue == CUIBattleSpecialSkill.TotalPoint )
			{
				this.MemFullGaugeEffct.SetActive( true );
			}
		}

		/// <summary>
		/// Each part is checked separately, so Close works before any effect is created and after
		/// DestroyEffect.
		/// </summary>
		public void Close()
		{
			if( null != this.MemClickAndRoot )
			{
				this.MemClickAndRoot.gameObject.SetActive( false );
			}
			if( null != this.MemFullGaugeEffct )
			{
				this.MemFullGaugeEffct.gameObject.SetActive( false );
			}
			if( null != this.MemBGGaugeEffect )
			{
				this.MemBGGaugeEffect.gameObject.SetActive( false );
			}
			if( null != this.MemClickGaugeEffct )
			{
				this.MemClickGaugeEffct.gameObject.SetActive( false );
			}
		}

		public void StartEnemySpecialSkill()
		{
			// Clearing MemIsCanVisiable also makes Update keep the full effect hidden if the gauge
			// fills during the enemy skill.
			this.MemIsCanVisiable = false;
			this.Close();
		}

		public void EndEnemySpecialSkill()
		{
			this.MemIsCanVisiable = true;
			this.Open();
		}
		
		/// <summary>
		/// Creates the background effect once. It returns without creating anything when the effect
		/// already exists or when the prefab, the UI_TOP1 camera or its Anchor-Center is missing,
		/// so it can be called again later. Unlike the two effects below, it stays active after
		/// creation.
		/// </summary>
		public void CreateBGGaugeBarEffect()
		{
			if( null != this.MemBGGaugeEffect )
				return;
			UnityEngine.Object effect = Resources.Load( "Effect/00.Prefabs_all/05. UI_New/hfx-ui-gauge01" );
			if( null == effect )
				return;
			
			Camera tempcam = CNGUIMngr.GetInstance.GetUICamera( (int)DEFINE.UI_LAYER.UI_TOP1 );
			if( tempcam == null )
				return;
			Transform roottrans = tempcam.transform.FindChild( "Anchor-Center" );
			if( null == roottrans )
				return;
			
			this.MemBGGaugeEffect = ( GameObject )GameObject.Instantiate( effect );
			if( null == this.MemBGGaugeEffect )
				return;
			Vector3 tempvec = this.MemBGGaugeEffect.transform.localScale;
			// The effect's x and y scale are multiplied by the resolution ratio and z is kept;
			// every particle's start size gets the same factor further down.
			tempvec.Set( tempvec.x * (float)cResolution.GetInstance.GetComputRadio(), tempvec.y * (float)cResolution.GetInstance.GetComputRadio(), tempvec.z );
			this.MemBGGaugeEffect.transform.parent = roottrans;
			this.MemBGGaugeEffect.transform.localScale = tempvec;
			// The position is the root's local position plus the bar's local position, shifted by
			// fixed amounts into Anchor-Center space.
			tempvec = this.MemClickAndRoot.transform.localPosition + this.MemGauge.transform.localPosition;
			tempvec.Set( tempvec.x - 641.0f, tempvec.y - 360.0f, tempvec.z );
			this.MemBGGaugeEffect.transform.localPosition = tempvec;
			this.MemBGGaugeEffect.layer = roottrans.gameObject.layer;
			ParticleSystem[] partilces = this.MemBGGaugeEffect.GetComponentsInChildren<ParticleSystem>();
			foreach( ParticleSystem temp in partilces )
			{
				temp.startSize = temp.startSize * (float)cResolution.GetInstance.GetComputRadio();
			}
		}
		
		/// <summary>
		/// Placed like the background effect but one unit further right, with no particle scaling.
		/// It is left inactive until Update or Open shows it at full.
		/// </summary>
		public void CreateFullGaugeEffct()
		{
			if( null != this.MemFullGaugeEffct )
				return;
			
			Camera tempcam = CNGUIMngr.GetInstance.GetUICamera( (int)DEFINE.UI_LAYER.UI_TOP1 );
			if( tempcam == null )
				return;
			Transform roottrans = tempcam.transform.FindChild( "Anchor-Center" );
			if( null == roottrans )
				return;
			
            
			UnityEngine.Object effect = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-killskill01");
			if( null == effect )
				return;
			
			this.MemFullGaugeEffct = ( GameObject )GameObject.Instantiate( effect );
			if( null == this.MemFullGaugeEffct )
				return;
			Vector3 tempvec = this.MemFullGaugeEffct.transform.localScale;
			tempvec.Set( tempvec.x * (float)cResolution.GetInstance.GetComputRadio(), tempvec.y * (float)cResolution.GetInstance.GetComputRadio(), tempvec.z );
			this.MemFullGaugeEffct.transform.parent = roottrans;
			this.MemFullGaugeEffct.transform.localScale = tempvec;
			tempvec = this.MemClickAndRoot.transform.localPosition + this.MemGauge.transform.localPosition;
			tempvec.Set( tempvec.x - 640.0f, tempvec.y - 360.0f, tempvec.z );
			this.MemFullGaugeEffct.transform.localPosition = tempvec;
			this.MemFullGaugeEffct.layer = roottrans.gameObject.layer;
			this.MemFullGaugeEffct.SetActive( false );
		}

		/// <summary>
		/// Placed like the full effect and left inactive. UIEventClick shows it on an accepted
		/// click, and BattleEnd, Close and CancleSelected hide it.
		/// </summary>
		public void CreateClickGaugeEffct()
		{
			if( null != this.MemClickGaugeEffct )
				return;
			
			Camera tempcam = CNGUIMngr.GetInstance.GetUICamera( (int)DEFINE.UI_LAYER.UI_TOP1 );
			if( tempcam == null )
				return;
			Transform roottrans = tempcam.transform.FindChild( "Anchor-Center" );
			if( null == roottrans )
				return;
			
			UnityEngine.Object effect = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-killskill02");
			if( null == effect )
				return;
			
			this.MemClickGaugeEffct = ( GameObject )GameObject.Instantiate( effect );
			if( null == this.MemClickGaugeEffct )
				return;
			Vector3 tempvec = this.MemClickAndRoot.transform.localPosition + this.MemGauge.transform.localPosition;
			tempvec.Set( tempvec.x - 640.0f, tempvec.y - 360.0f, tempvec.z );
			Vector3 tempvec2 = this.MemClickGaugeEffct.transform.localScale;
			tempvec2.Set( tempvec2.x * (float)cResolution.GetInstance.GetComputRadio(), tempvec2.y * (float)cResolution.GetInstance.GetComputRadio(), tempvec2.z );
			this.MemClickGaugeEffct.transform.parent = roottrans;
			this.MemClickGaugeEffct.transform.localScale = tempvec2;
			this.MemClickGaugeEffct.transform.localPosition = tempvec;
			this.MemClickGaugeEffct.layer = roottrans.gameObject.layer;
			this.MemClickGaugeEffct.SetActive( false );
		}
		
		/// <summary>
		/// A new battle always makes the gauge visible again, even after an enemy special skill.
		/// </summary>
		public void BattleStart( bool isfinalwave_, bool isRankBattle_ )
		{
			this.MemIsBattleIng = true;
			this.MemIsCanVisiable = true;
			this.MemIsFinalWave = isfinalwave_;
			this.MemIsRankBattle = isRankBattle_;
		}
		
		/// <summary>
		/// The click effect must exist here. The gauge closes only at the end of the final wave, so
		/// between waves it stays on screen but refuses clicks.
		/// </summary>
		public void BattleEnd()
		{
			this.MemIsBattleIng = false;
			this.MemClickGaugeEffct.SetActive( false );
			if( this.MemIsFinalWave == true )
			{
				this.Close();
			}
		}
		
		/// <summary>
		/// Adds value_ to the pending target rather than to the shown value, clamps it at
		/// TotalPoint, and restarts the one-second animation from what is shown now. For example, a
		/// shown value of 3000 with a target of 5000, followed by SetPoint(6000), gives a target of
		/// 10000 (11000 clamped), reached from 3000.
		/// </summary>
		public void SetPoint( float value_ )
		{
			this.MemIsPoint = true;
			this.MemPointTime = 0.0f;
			this.MemStratPointValue = this.MemCurrentPointValue;
			this.MemTotalPointValue += value_;
			this.MemTotalPointValue = Mathf.Min( this.MemTotalPointValue, CUIBattleSpecialSkill.TotalPoint );
		}
		
		public void UsedGaguePotion()
		{
			this.MemIsPoint = true;
			this.MemPointTime = 0.0f;
			this.MemStratPointValue = this.MemCurrentPointValue;
			// The 2000 is added to the pending target, so points still filling are kept. For
			// example, a pending target of 8500 gives a target of 10000.
			this.MemTotalPointValue = Mathf.Min( this.MemTotalPointValue + 2000.0f, CUIBattleSpecialSkill.TotalPoint );
		}
		
		/// <summary>
		/// Sets the target to full, but the bar still animates there from its current value.
		/// </summary>
		public void TutorialFullGaugue()
		{
			this.MemIsPoint = true;
			this.MemPointTime = 0.0f;
			this.MemStratPointValue = this.MemCurrentPointValue;
			this.MemTotalPointValue = CUIBattleSpecialSkill.TotalPoint;
		}
		
		/// <summary>
		/// Empties the gauge at once, without animation. It needs the bar and the label, and it
		/// leaves the battle and visibility flags unchanged.
		/// </summary>
		public void ClearGague()
		{
			this.MemIsPoint = false;
			this.MemPointTime = 0.0f;
			this.MemCurrentPointValue = 0.0f;
			this.MemStratPointValue = 0.0f;
			this.MemTotalPointValue = 0.0f;
			this.MemGauge.fillAmount = 0.0f;
			this.MemText.gameObject.SetActive( false );
			TweenAlpha tween = MemText.GetComponent<TweenAlpha>();
			tween.ResetToBeginning();
		}
		
		public void CancleSelected()
		{
			this.MemClickGaugeEffct.SetActive( false );
		}
		
		/// <summary>
		/// The checks run in order, and the first one that fails posts its notice: rank battle, no
		/// battle in progress, then gauge not full (read from whether the full effect is active). A
		/// MemTutorial of zero ignores the click silently. Otherwise the click effect is shown and
		/// ATTACK_SPECIAL_SELECT is raised.
		/// </summary>
		private void UIEventClick( GameObject obj_, object data_ )
		{
			if( true == this.MemIsRankBattle )
			{
				CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)eTEXTID.CANNOT_SPECIAL_SKILL ) );
				return;
			}
			if( false == this.MemIsBattleIng )
			{
				CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)eTEXTID.CANNOT_BATTLEING_SPECIAL_SKILL ) );
				return;
			}
			if( false == this.MemFullGaugeEffct.activeSelf )
			{
				CChatManager.GetInstance.AddNotice( COtherGameTextXml.GetInstance.GetGameTextData( (int)eTEXTID.CANNOT_FULLGAGUE_SPECIAL_SKILL ) );
				return;
			}
            
			if( CPlayerManager.GetInstance.MyPlayerData.MemTutorial == 0 )
				return;

			this.MemClickGaugeEffct.SetActive (true);
			this.MemUIEvtRecvMessage (eEVT_BATTLE.ATTACK_SPECIAL_SELECT, null, null, null);
		}

		/// <summary>
		/// true moves the background and full effects to an x of 5000, and false puts them back.
		/// The click effect is untouched, and nothing happens unless both effects exist.
		/// </summary>
		public void BossDirect( bool tf_ )
		{
			switch( tf_ )
			{
			case true:
			{
				if( null != MemBGGaugeEffect && null != MemFullGaugeEffct )
				{
					// Positions are saved only while both stored values are still zero. Repeated
					// true calls therefore keep the first saved positions and never store the
					// moved ones.
					if( MemBGGaugeEffectOldPos == Vector3.zero && MemFullGaugeEffctOldPos == Vector3.zero )
					{
						MemBGGaugeEffectOldPos = MemBGGaugeEffect.transform.localPosition;
						MemFullGaugeEffctOldPos = MemFullGaugeEffct.transform.localPosition;
					}
					MemBGGaugeEffect.transform.localPosition = new Vector3( 5000.0f, MemBGGaugeEffect.transform.localPosition.x,
					                                                       MemBGGaugeEffect.transform.localPosition.y );
					MemFullGaugeEffct.transform.localPosition = new Vector3( 5000.0f, MemFullGaugeEffct.transform.localPosition.x,
				                                                        MemFullGaugeEffct.transform.localPosition.y );
				}
			}
			break;
			
			case false:
			{
				if( null != MemBGGaugeEffect && null != MemFullGaugeEffct )
				{
					MemBGGaugeEffect.transform.localPosition = MemBGGaugeEffectOldPos;
					MemFullGaugeEffct.transform.localPosition = MemFullGaugeEffctOldPos;
				}
			}
			break;
			}
        }
        
        private	const float PointTimeSpeed = 1.0f;
		/// <summary>
		/// Value of a full gauge. Targets are clamped to it, and the bar's fill is measured against
		/// it.
		/// </summary>
		private const float TotalPoint = 10000.0f;

		/// <summary>
		/// Starts true so the full effect can show before any battle call. StartEnemySpecialSkill
		/// clears it.
		/// </summary>
		private bool MemIsCanVisiable = true;
		private bool MemIsPoint;
		private bool MemIsRankBattle;
		private bool MemIsBattleIng;
		private bool MemIsFinalWave;
		private float MemPointTime;
		/// <summary>
		/// Value the bar currently draws. MemStratPointValue is where the running animation began,
		/// MemTotalPointValue is where it ends, and MemPointTime counts seconds since it began.
		/// </summary>
		private float MemCurrentPointValue;
		private float MemStratPointValue;
		private float MemTotalPointValue;
		private UISprite MemClickAndRoot;
		private UISprite MemGauge;
		private UILabel MemText;
		private GameObject MemBGGaugeEffect;
		private GameObject MemFullGaugeEffct;
		private GameObject MemClickGaugeEffct;
		/// <summary>
		/// Saved by BossDirect(true) and restored by BossDirect(false). Vector3.zero means nothing
		/// has been saved yet.
		/// </summary>
		Vector3 MemBGGaugeEffectOldPos = Vector3.zero;
		Vector3 MemFullGaugeEffctOldPos = Vector3.zero;
	}
}
