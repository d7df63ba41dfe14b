/*
 * Controls one turn marker in the battle UI, a texture with a number sprite under it, and tracks
 * its phase in the public MemState. The Open, Close, Clear, Revival and Die calls reset tweens,
 * scale and alpha, then set the phase, visibility and x position. ClearTrunExpress grows the
 * marker as a turn ends, and GetCurrentTimeTurnEnding reports progress through that ending.
 */
using UnityEngine;

namespace ObleBex
{
	internal class CUIBattleTurnData 
	{
		public CUIBattleTurnData()
		{
			return;
		}
		
		/// <summary>
		/// If root_ has no UITexture, the constructor stops with MemNumber null. The loop
		/// overwrites MemNumber on each pass, so the last child's sprite is the one kept.
		/// </summary>
		public CUIBattleTurnData( Transform root_ )
		{
			this.MemImage = root_.GetComponent<UITexture>();
			if( null == this.MemImage )
				return;
			for( int begin = 0; begin < this.MemImage.transform.childCount; ++begin )
			{
				Transform child = this.MemImage.transform.GetChild( begin );
				if( null == child )
					continue;
				this.MemNumber = child.GetComponent<UISprite>();
			}
			this.MemState = eUIBattleTurnState.None;
		}
		
		public void Start()
		{
			this.MemCurrTime = 0f;
			iTween.Stop( this.MemImage.gameObject );
			this.MemImage.transform.localScale = Vector3.one;
			this.SetAlpha( 1f );
			// Only a marker in TurnEnding is shown again; a marker in None keeps its state and
			// visibility.
			if( this.MemState == eUIBattleTurnState.TurnEnding )
			{
				this.MemState = eUIBattleTurnState.TurnStart;
				this.MemImage.gameObject.SetActive( true );
				this.MemNumber.gameObject.SetActive( true );
			}
		}
		
		/// <summary>
		/// Scales the marker by 1.5 over 0.25 seconds. A marker in None is left alone.
		/// </summary>
		public void ClearTrunExpress()
		{
			if( this.MemState == eUIBattleTurnState.None )
				return;
			this.MemCurrTime = 0f;
			this.MemState = eUIBattleTurnState.TurnEnding;
			iTween.ScaleBy( this.MemImage.gameObject,
			               Vector3.one * 1.5f,
			               0.25f );
		}
		
		public void ClearTrunEnding( float startposx_ )
		{
			this.MemCurrTime = 0f;
			this.MemState = eUIBattleTurnState.TurnEnding;
			iTween.Stop( this.MemImage.gameObject );
			this.MemImage.transform.localScale = Vector3.one;
			this.SetPositonX( startposx_ );

			this.MemNumber.gameObject.SetActive( false );
			this.MemImage.gameObject.SetActive( false );
		}
		
		public void OpenMy( float x_ )
		{
			this.MemCurrTime = 0f;
			iTween.Stop( this.MemImage.gameObject );
			this.MemImage.transform.localScale = Vector3.one;
			this.MemState = eUIBattleTurnState.TurnStart;
			this.SetAlpha( 1f );
			this.Hide( false );
			this.SetPositonX( x_ );
		}
		
		public void CloseMy( float x_ )
		{
			this.MemCurrTime = 0f;
			iTween.Stop( this.MemImage.gameObject );
			this.MemImage.transform.localScale = Vector3.one;
			this.SetAlpha( 1f );
			this.Hide( true );
			this.SetPositonX( x_ );
		}
		
		public void Hide( bool ishide_ )
		{
			this.MemImage.gameObject.SetActive( false == ishide_ );
		}
		
		public void ClearEnemy()
		{
			this.MemCurrTime = 0f;
			this.MemState = eUIBattleTurnState.None;
			iTween.Stop( this.MemImage.gameObject );
			this.MemImage.transform.localScale = Vector3.one;
			this.SetAlpha( 1f );
			this.SetImageNum( 0 );
		}
		
		public void RevivalMy( float x_, bool isfullActtime )
		{
			iTween.Stop( this.MemImage.gameObject );
			this.MemImage.transform.localScale = Vector3.one;
			this.SetAlpha( 1f );
			this.SetPositonX( x_ );
			// With a full act time the revived marker goes straight to TurnEnding and stays
			// hidden; otherwise it starts a turn and is shown.
			if( true == isfullActtime )
			{
				this.MemState = eUIBattleTurnState.TurnEnding;
				this.Hide( true );
			}
			else
			{
				this.MemState = eUIBattleTurnState.TurnStart;
				this.Hide( false );
			}
		}
		
		public void MercenaryChange( float x_ )
		{
			this.Hide( false );
		}
		
		public void DieMy( float x_ )
		{
			this.Hide( true );
			this.MemState = eUIBattleTurnState.None;
		}
		
		public void ClearMy( float x_ )
		{
			this.MemCurrTime = 0f;
			this.MemState = eUIBattleTurnState.None;
			iTween.Stop( this.MemImage.gameObject );
			this.MemImage.transform.localScale = Vector3.one;
			this.SetAlpha( 1f );
			this.Hide( true );
			this.SetPositonX( x_ );
		}
		
		/// <summary>
		/// Every other method dereferences MemImage, so none may be called after Release.
		/// </summary>
		public void Release()
		{
			this.MemCurrTime = 0f;
			this.MemImage = null;
		}

		/// <summary>
		/// Adds a quarter of the frame time on each call and returns progress from 0 to 1, or -1
		/// once done. At 60 frames per second each call adds about 0.0042, so progress reaches 0.5
		/// after about 30 calls and -1 after about 60, one second in all. It advances only when
		/// called, so it is polled once per frame.
		/// </summary>
		public float GetCurrentTimeTurnEnding()
		{
			this.MemCurrTime += Time.deltaTime * 0.25f;
			if( this.MemCurrTime >= 0.25f )
			{
				return -1;
			}
			return ( this.MemCurrTime ) / 0.25f;
		}
		
		public float GetPositionZ()
		{
			return this.MemImage.transform.position.z;
		}
		
		public void SetPositonX( float x_ )
		{
			// The x is truncated to a whole number, so 12.7 becomes 12.
			this.MemImage.transform.localPosition = new Vector3( (int)x_, this.MemImage.transform.localPosition.y, this.MemImage.transform.localPosition.z );
		}

		public void SetAlpha( float alpha_ )
		{
			this.MemImage.color = new Color( this.MemImage.color.r, this.MemImage.color.g, this.MemImage.color.b, alpha_ );
			// The number sprite takes the image's RGB as well as the alpha.
			this.MemNumber.color = new Color( this.MemImage.color.r, this.MemImage.color.g, this.MemImage.color.b, alpha_ );
		}
	
		public void SetImageNum( int num_ )
		{
			this.MemImage.sellectTextureNum = num_;
		}

		
		private float MemCurrTime = 0f;
		private UITexture MemImage = null;
		private UISprite MemNumber = null;
		/// <summary>
		/// Public so callers can read the phase. None, TurnStart and TurnEnding are the values used
		/// here.
		/// </summary>
		public eUIBattleTurnState MemState = eUIBattleTurnState.None;
	}
}
