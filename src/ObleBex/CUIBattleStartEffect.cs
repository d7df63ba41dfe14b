/*
 * Plays the banner shown when a battle or a summon begins, using objects that already exist in the
 * scene rather than loading prefabs. BattleStartInitialize finds the effect and its text labels
 * under the POPUP camera's Anchor-Center/Effect, and a backdrop named BattleStartBox under the
 * UI_0 camera, then fills in the text and hides everything. PlayAnimation shows the parts for the
 * chosen state and starts the "BattleStartText" animation. The caller polls IsPlayAnimation until
 * it returns true, at which point everything is hidden and the references are released, so each
 * new play needs another BattleStartInitialize.
 */
using UnityEngine;
namespace ObleBex
{
	public class CUIBattleStartEffect
	{
		public enum EffectState
		{
			None = 0,
            BattleStart,
            NORMAL_DUNGEON_BATTLESTART,
            Summon,
		}

		public CUIBattleStartEffect()
		{
			return;
		}

		/// <summary>
		/// Leaves the lower label empty.
		/// </summary>
		public void BattleStartInitialize( EffectState state_ )
		{
			this.BattleStartInitialize( state_, string.Empty );
		}

		/// <summary>
		/// Each object is looked up only while its reference is null. Any failed lookup returns
		/// early and leaves the later references null, so PlayAnimation then does nothing. After
		/// Release all references are null, so the texts and color are filled in again on the next
		/// call.
		/// </summary>
		public void BattleStartInitialize( EffectState state_, string suuText_ )
		{
			this.MemEffectState = state_;
			string effectName = string.Empty;
			string textName = string.Empty;
			Color effectTextColor = Color.white;
			string effectText = string.Empty;

			Camera tempcam = CNGUIMngr.GetInstance.GetUICamera( (int)DEFINE.UI_LAYER.POPUP );
			if( tempcam == null )
				return;
			Transform roottrans = tempcam.transform.FindChild( "Anchor-Center" );
			if( null == roottrans )
				return;
			Transform effectTrans = roottrans.transform.FindChild( "Effect" );
			if( null == effectTrans )
				return;

			switch( this.MemEffectState )
			{
			case EffectState.BattleStart:
				effectName = "hfx-ui-battle-start01";
                textName = "BattleStartText";
				effectTextColor = new Color( 0.6431373f, 0, 0, 1 );
				effectText = COtherGameTextXml.GetInstance.GetGameTextData( (int)eTEXTID.BATTLE_START );
				break;
			case EffectState.NORMAL_DUNGEON_BATTLESTART:
				effectName = "hfx-ui-battle-start01";
				textName = "BattleStartText";
				effectTextColor = new Color( 0.6431373f, 0, 0, 1 );
				effectText = COtherGameTextXml.GetInstance.GetGameTextData( (int)eTEXTID.BATTLE_START );
				break;
			case EffectState.Summon:
				effectName = "hfx-ui-summon01";
                textName = "BattleStartText";
				effectTextColor = new Color( 0, 0.08235294f, 0.6431373f, 1 );
				effectText = COtherGameTextXml.GetInstance.GetGameTextData( (int)eTEXTID.SUMMON_START );
				break;
			}

			// Without a Release in between, a change of state keeps the effect object found
			// before.
			if( null == this.MemEffect )
			{
				Transform temp = effectTrans.transform.FindChild( effectName );
				if( temp == null )
					return;
				this.MemEffect = temp.gameObject;
			}


			if( null == this.MemTextEffectCenter )
			{
				Transform temp = effectTrans.transform.FindChild( "BattleStartText" );
				if( temp == null )
					return;
                this.MemTextRoot = temp.gameObject;

				Transform temp2 = this.MemTextRoot.transform.FindChild( "center" );
				if( temp2 == null )
					return;
				this.MemTextEffectCenter = temp2.gameObject;
                this.MemTextEffectCenter.GetComponent<UILabel>().effectColor = effectTextColor;
                this.MemTextEffectCenter.GetComponent<UILabel>().text = effectText;

                temp2 = this.MemTextRoot.transform.FindChild("top");
                if (temp2 == null)
                    return;
                this.MemTextEffectTop = temp2.gameObject;
                this.MemTextEffectTop.GetComponent<UILabel>().effectColor = effectTextColor;
                this.MemTextEffectTop.GetComponent<UILabel>().text = effectText;

                temp2 = this.MemTextRoot.transform.FindChild("down");
                if (temp2 == null)
                    return;
                this.MemTextEffectDown = temp2.gameObject;
                // suuText_ goes only to the lower label, and only NORMAL_DUNGEON_BATTLESTART shows
                // that label.
                this.MemTextEffectDown.GetComponent<UILabel>().text = suuText_;
			}

			if( null == this.MemEffectBG )
			{
				tempcam = CNGUIMngr.GetInstance.GetUICamera( (int)DEFINE.UI_LAYER.UI_0 );
				if( tempcam == null )
					return;
				roottrans = tempcam.transform.FindChild( "Anchor-Center" );
				if( null == roottrans )
					return;
				Transform temp = roottrans.transform.FindChild( "BattleStartBox" );
				this.MemEffectBG = temp.gameObject;
			}

			this.MemEffect.SetActive( false );
			this.MemEffectBG.SetActive( false );
            this.MemTextRoot.SetActive(false);
			this.MemTextEffectCenter.SetActive( false );
			this.MemTextEffectTop.SetActive( false );
			this.MemTextEffectDown.SetActive( false );
		}
		
		/// <summary>
		/// Always returns true, even when initialization did not find its objects; in that case
		/// nothing is shown. NORMAL_DUNGEON_BATTLESTART shows the top and lower labels, and the
		/// other states show the center label.
		/// </summary>
		public bool PlayAnimation()
		{
			if( null == this.MemEffect )
				return true;
            if( null == this.MemTextEffectCenter )
                return true;
            if ( null == this.MemEffectBG )
                return true;

			CSoundPlayerManager.GetInstance.OneShotPlay( "ETC_0019" );

			this.MemEffect.SetActive( true );
			this.MemEffectBG.SetActive( true );
            this.MemTextRoot.SetActive( true );
            this.MemTextRoot.animation.Play("BattleStartText");
			switch( this.MemEffectState )
			{
			case EffectState.BattleStart:
				MemTextEffectCenter.SetActive( true );
				this.MemEffectBG.SetActive( true );

				break;
			case EffectState.NORMAL_DUNGEON_BATTLESTART:
				this.MemTextEffectTop.SetActive( true );
				this.MemTextEffectDown.SetActive( true );
				break;
			case EffectState.Summon:
				this.MemTextEffectCenter.SetActive( true );
				this.MemEffectBG.SetActive( true );
				break;
			}
			return true;
		}
		
		/// <summary>
		/// Returns true once nothing is left to play: no effect, an inactive effect, or a finished
		/// animation. In the last case it also hides everything and releases the references. It
		/// returns false only while the animation is running.
		/// </summary>
		public bool IsPlayAnimation()
		{
			if( null == this.MemEffect )
				return true;
			if( false == this.MemEffect.activeSelf )
				return true;
			if( false == this.MemTextRoot.animation.IsPlaying( "BattleStartText" ) )
			{
				this.MemEffectBG.SetActive( false );
				this.StopAnimation();
				return true;
			}
			return false;
		}
		
		public void StopAnimation()
		{
			if( null != this.MemEffect )
			{
                this.MemEffectBG.SetActive(false);
				this.MemEffect.SetActive( false );
                this.MemTextRoot.SetActive(false);
				this.MemTextEffectCenter.SetActive( false );
				this.MemTextEffectTop.SetActive( false );
				this.MemTextEffectDown.SetActive( false );
				this.Release();
			}
		}
		
		/// <summary>
		/// Only drops the references. The scene objects stay where they are, hidden by
		/// StopAnimation.
		/// </summary>
		public void Release()
		{
			this.MemEffect = null;
            this.MemTextRoot = null;
			this.MemEffectBG = null;
			this.MemTextEffectCenter = null;
			this.MemTextEffectTop = null;
			this.MemTextEffectDown = null;
		}

		private GameObject MemEffect;
        private GameObject MemTextRoot;
		private GameObject MemTextEffectTop;
		private GameObject MemTextEffectCenter;
		private GameObject MemTextEffectDown;
		private GameObject MemEffectBG;
		private EffectState MemEffectState;
	}
}
