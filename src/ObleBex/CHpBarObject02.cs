/*
 * Shows a value and its maximum on a UISprite fill bar and a UILabel as "current/max", taking the
 * two parts from children named "hp" and "text". StartGague sets the value at once, while
 * SetValueForFill starts a 0.25-second linear move that Update advances each frame.
 */
using UnityEngine;

namespace ObleBex
{
	public class CHpBarObject02
	{
		private const float MemFillTime = 0.25f;

		public GameObject MemObject;
		private UISprite MemBar;
		private UILabel MemText;

		private bool  MemIsFilling;
		private float MemStartValue;
		private float MemChangeValue;
		private float MemCurrentValue;
		/// <summary>
		/// Divisor for the fill ratio. A maximum of 0 is replaced with 1, so the ratio never
		/// divides by zero.
		/// </summary>
		private float MemMaxValue =1.0f;

		private float MemTime;

		public CHpBarObject02( GameObject obj )
		{
			MemIsFilling	= false;
			MemMaxValue		= 1.0f;
			MemStartValue	= 0.0f;
			MemChangeValue	= 0.0f;
			MemCurrentValue	= 0.0f;
			MemTime			= 0.0f;

			MemObject = obj;
			MemObject.transform.localScale = Vector3.one;

			for( int i = 0; i < MemObject.transform.childCount; ++i )
			{	
				var child = MemObject.transform.GetChild( i );
				switch (child.name)
				{
				case "hp" :
					MemBar	= child.GetComponent<UISprite>();
					break;
				case "text" :
					MemText	= child.GetComponent<UILabel>();
					break;
				}
			}
		}

		public void Destroy()
		{
			MemBar = null;
			// MemBar is set to null first, so any later Update call returns at once.
			if (MemObject != null)
			{
				Object.Destroy(MemObject);
			}
		}

		public void SetHide( bool isHide_ )
		{
			MemBar.gameObject.SetActive( !isHide_ );
		}
		
		public void StartGague( float changeValue_, float maxValue_ )
		{
			if( MemObject == null )
			{
				return;
			}

			MemStartValue	= 0.0f;
			MemCurrentValue	= changeValue_;
			MemMaxValue		= ( maxValue_ == 0.0f) ? 1.0f : maxValue_;

			float value	= MemCurrentValue / MemMaxValue;
			// The fill is capped at 1 when the value exceeds the maximum, but is not limited
			// below.
			MemBar.fillAmount = ( 1.0f < value )? 1.0f : value;

			MemText.text	= Mathf.Floor( MemCurrentValue ).ToString( "F0" ) + "/" + Mathf.Floor( MemMaxValue ).ToString( "F0" );
		}
		
		public void SetValueForFill( float changeValue_, float maxValue_ )
		{
			if( MemObject == null )
			{
				return;
			}

			MemIsFilling = true;
			MemTime = 0.0f;
			MemStartValue	= MemCurrentValue;
			MemChangeValue	= changeValue_;
			MemMaxValue		= ( maxValue_ == 0.0f ) ? 1.0f : maxValue_;
		}
		
		/// <summary>
		/// Keeps the previous maximum and starts animating from the value currently shown.
		/// </summary>
		public void SetValueForFill( float changeValue_ )
		{
			if( MemObject == null )
			{
				return;
			}
			
			MemIsFilling = true;
			MemTime = 0.0f;
			MemStartValue	= MemCurrentValue;
			MemChangeValue	= changeValue_;
		}
		
		public void Open()
		{
			MemObject.SetActive(true);
		}
		
		public void Close()
		{
			MemObject.SetActive(false);
		}
		
		public void Update()
		{
			if( MemBar == null )
			{
				return;
			}

			if( !MemIsFilling )
			{
				return;
			}

			MemTime += Time.deltaTime;
			// Time is clamped to MemFillTime so the last step lands exactly on the target.
			if( MemFillTime <= MemTime )
			{
				MemTime = MemFillTime;
				MemIsFilling = false;
			}

			// Linear interpolation. For example, going from 200 to 150, at 0.1 seconds this gives
			// 200 - 50 × 0.4 = 180.
			MemCurrentValue = MemStartValue + ( MemChangeValue - MemStartValue ) * MemTime / MemFillTime;
			float value		= MemCurrentValue / MemMaxValue;

			MemBar.fillAmount = ( 1.0f < value )? 1.0f : value;

		    MemText.text	= Mathf.Floor( MemCurrentValue ).ToString( "F0" ) + "/" + Mathf.Floor( MemMaxValue ).ToString( "F0" );
		}
	}
}
