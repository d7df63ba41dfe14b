/*
 * Shows one chat line in a tweened panel. RenderChatOneLine sets the text and its color by chat
 * type, plays the tween forward and starts a timer. DeleteChatOneLine advances that timer and
 * plays the tween back after 10 s. Update here does nothing, so the owner must call
 * DeleteChatOneLine each frame. DeleteChatOneLine_Cut hides the line at once.
 */
using UnityEngine;

namespace ObleBex
{
	//채팅창UI
	public class CUI_Chatting_OneLine :INGUIWin
	{
		GameObject obj;
		UILabel MemInputText_Text;	
		float MemDeletaTime;
		bool MemOneLineIsPlaying;
		#region override 초기화, 패킷
	
		//초기화 함수
		public override void Init ()
		{ 
			base.Init ();
			// Places the window at a fixed local position.
			MemWin.transform.localPosition= new Vector3(-232,194,0);
			obj = MemWin.transform.FindChild("Chat_OneLine").gameObject;	
			MemInputText_Text=obj.transform.FindChild("Chat_InputText/UI_ChatInput_Text").GetComponent	<UILabel>();
		}
		#endregion
		

		public override void Update ()
		{
			
		}
		
		public override void Destroy ()
		{
			base.Destroy ();
		}
		
		#region 패킷 송수신 이벤트 함수
		
		//프레임 업데이트
		public void FrameMove()
		{
			
		}
		#endregion
		

	
		//UIWIN
		public override void Open()
		{
			base.Open();
		}
		
		//UIWIN
		public override void Close ()
		{
			base.Close();
		}
		
	
		
		//오픈하고 채팅한줄채팅띄우기
		public void RenderChatOneLine(string data_,CHAT_TYPE type)
		{
			MemInputText_Text.text =data_;
			SetTextColor(type,MemInputText_Text);
			
			obj.GetComponent<TweenPosition>().PlayForward();	
			MemOneLineIsPlaying=true;
			MemDeletaTime=0;
		}
	
		//한줄텍스트 채팅용색변경
		void SetTextColor(CHAT_TYPE MemCurrentChat,UILabel listtext)
		{	
			switch(MemCurrentChat)
			{
			case CHAT_TYPE.eChat_Type_Normal:
				listtext.color=new Color32( (byte)255,  (byte)255,  (byte)255,  (byte)255);
				break;
			case CHAT_TYPE.eChat_Type_Whisper:
				listtext.color=new Color32( (byte)254,  (byte)146,  (byte)127,  (byte)255);
				break;
			case CHAT_TYPE.eChat_Type_Notice:
				listtext.color=new Color32( (byte)253,  (byte)253,  (byte)126,  (byte)255);
				break;
			case CHAT_TYPE.eChat_Type_MyWhisper:
				listtext.color=new Color32( (byte)255,  (byte)198,  (byte)160,  (byte)255);
				break;
			}
		}
		
		/// <summary>
		/// Returns at once while no line is showing; otherwise, at 60 fps, the line hides after
		/// about 600 calls.
		/// </summary>
		public void DeleteChatOneLine()
		{	
			if(!MemOneLineIsPlaying)
				return;
			MemDeletaTime +=Time.deltaTime;

			if(MemDeletaTime>10.0f && obj !=null)
			{
				obj.GetComponent<TweenPosition>().PlayReverse();
				MemDeletaTime=0.0f;
				MemOneLineIsPlaying=false;
			}
			
		}
		/// <summary>
		/// Plays the tween back and stops the timer, whatever time has passed.
		/// </summary>
		public void DeleteChatOneLine_Cut()
		{	
			if(obj !=null)
			{
				obj.GetComponent<TweenPosition>().PlayReverse();
				MemDeletaTime=0.0f;
				MemOneLineIsPlaying=false;
			}
			
		}
	}
}
