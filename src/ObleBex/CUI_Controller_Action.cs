/*
 * Bottom-right action button: Open(uint) binds the Talk button to an object id, and a click opens
 * the NPC talk window for that object's code.
 */
using System;
using UnityEngine;

namespace ObleBex
{
	//오른쪽하단 버튼
	public class CUI_Controller_Action : INGUIWin
	{
		public UIButton MemTalk;

		#region override 초기화,패킷
		public override void Init ()
		{ 
			base.Init ();
			// The button is found by scene path, so the Talk object must exist when Init runs.
			GameObject pTalk = GameObject.Find("Controller_Action/Talk");
			MemTalk = pTalk.GetComponent <UIButton>();		
		}	
		#endregion override 초기화,패킷
		
		public override void Destroy ()
		{
			base.Destroy ();
		}
		
		//UIWIN
		public override void Open()
		{
			base.Open();
		}
	
		#region open변형
		/// <summary>
		/// Stores the id as the click parameter, which ActDelegate reads back.
		/// </summary>
		public void Open(uint id_)
		{
			UIEventListener.Get(MemTalk.gameObject).onClick = ActDelegate;
			UIEventListener.Get(MemTalk.gameObject).parameter = id_;
			Open();
		}
		#endregion open변형

		//UIWIN
		public override void Close ()
		{
			base.Close();
		}

		public override void Update ()
		{
			
		}
		
		#region 대리자
	
		//엔피씨대화창 이벤트
		public void ActDelegate(GameObject obj,System.Object data_)
		{	
			if(data_ ==null)
				return;
			// Unboxing needs the boxed value to be a UInt32, which Open(uint) supplies.
			UInt32 pData = (UInt32)data_ ;
			// Nothing opens unless the id is registered and its GameObject is non-null.
			if ((AllObjectManager.GetInstance.MemObjectList.ContainsKey((ulong)pData) && AllObjectManager.GetInstance.MemObjectList[(ulong)pData].MemGameObject != null ))
			{  
                CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"].MemData = AllObjectManager.GetInstance.MemObjectList[(ulong)pData].MemObjectData.MemObjectCode; 
                CNGUIMngr.GetInstance.OpenGUI("NpcTalkWin2");
            }
		}		
		#endregion 대리자
	}
}
