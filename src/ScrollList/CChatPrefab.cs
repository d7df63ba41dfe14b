/*
 * Fills one scroll-list row with a chat line: a clickable name label followed by a message label,
 * both coloured by chat type. The two labels are looked up on the first SetData call and reused
 * after that.
 */
using UnityEngine;

namespace ScrollList
{
	public class CChatPrefab : cUIScrollListBase 
	{
		private GameObject ThisObj;
		private UILabel MemTestNameString	= null;
		private UILabel MemTestString		= null;

		Color MemColor = Color.white;
	
		public CChatPrefab() : base()
		{
			
		}
		
		public void SetData()
		{		
		}

		/// <summary>
		/// pos_ carries a CHAT_TYPE value as a byte. Notices show only the name label with encoding
		/// on and remove delegate_ from its click. Other types prefix the message with " :" and set
		/// delegate_ as the only click handler.
		/// </summary>
		public void SetData(string name_, string text_, UIEventListener.VoidDelegate delegate_, byte pos_)
		{
			if(null == ThisObj)
			{
				FindObject();
			}
			
			MemTestNameString.supportEncoding = false;
			SetTextColor(pos_, ref MemColor);
			MemTestNameString.text = name_;

			if(pos_ != (byte)CHAT_TYPE.eChat_Type_Notice)
			{
				MemTestString.text = " :" + text_;
				UIEventListener.Get (MemTestNameString.gameObject).onClick = delegate_;
			}
			else
			{
				MemTestNameString.supportEncoding = true;
				MemTestString.text 		= string.Empty;
				UIEventListener.Get (MemTestNameString.gameObject).onClick -= delegate_;
			}


			// Puts the message label at the name label's x plus its width, so the message starts
			// where the name ends.
			MemTestString.transform.localPosition = new Vector3(MemTestNameString.transform.localPosition.x + MemTestNameString.width, MemTestString.transform.localPosition.y, MemTestString.transform.localPosition.z);
			
			MemTestNameString.color = MemColor;
			
			MemTestString.color = MemColor;
		}
		
		
		private void FindObject()
		{
			ThisObj = base.gameObject;

			MemTestNameString = ThisObj.transform.Find("ID").GetComponent<UILabel>();
			MemTestString = ThisObj.transform.Find("Label").GetComponent<UILabel>();
		}
		
		//-----------------------------------	
		private void SetTextColor(byte pos_, ref Color color_)
		{
			// ChatManager.cs enum CHAT_TYPE eChat_Type_Wisper주의...
			byte _type = pos_;
			
			// Own normal lines and incoming whispers are yellow and own whispers are green;
			// notices, guild lines and every other type are white.
			switch (_type) 
			{
			case (byte)CHAT_TYPE.eChat_Type_Notice: color_ = new Color32(255, 255, 255, 255); break;
			case (byte)CHAT_TYPE.eChat_Type_MyWhisper: color_ = new Color32(127, 254, 165, 255); break;
			case (byte)CHAT_TYPE.eChat_Type_Guild: color_ = new Color32(255, 255, 255, 255); break;
			case (byte)CHAT_TYPE.eChat_Type_Whisper:
			case (byte)CHAT_TYPE.eChat_Type_Its_My: color_ = new Color32(255, 255, 0, 255); break;
			default: color_ = new Color32(255, 255, 255, 255); break;
			}
		}

	}
}
