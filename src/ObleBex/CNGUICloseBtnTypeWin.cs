/*
 * Serves as a generic window: Init makes any direct child named "CloseBtn" close the window
 * through CNGUIMngr, and strips "(Clone)" from the window name. Open and Close add and remove the
 * Close delegate under that name.
 */
using UnityEngine;
using System.Collections.Generic;
using AsyncSocketSampleApp;

namespace ObleBex
{
	public class CNGUICloseBtnTypeWin : INGUIWin
	{
		private static Dictionary<string, int> ado;
		
		public CNGUICloseBtnTypeWin() : base()
		{
			
		}
		
		public override void Init()
		{
			base.Init();
			
			for (int i = 0; i < MemWin.transform.childCount; ++i)
			{
				Transform tra = MemWin.transform.GetChild(i);
				
				switch (tra.name)
				{
				case "CloseBtn":

					UIEventListener.Get(tra.gameObject).onClick = ClickCloseBtn;
					
					break;
				}
			}
			
			#region WinName Clone Restore
			
			// ADDCloseDelegate, RemoveSoloCloseDelegate and CloseGUI all use the window name, so
			// the suffix must be gone before Open.
			if (MemWin.name.Contains("(Clone)"))
			{
				MemWin.name = MemWin.name.Replace("(Clone)", string.Empty);
			}
			
			#endregion
		}
		
		public override void Destroy()
		{
			base.Destroy();
			
		}
		
		public override void Open()
		{
			base.Open();
			
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}
		
		public override void Close()
		{
			base.Close();
			
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
		}
		
		public override void Update()
		{
			
		}
		
		public void ClickCloseBtn(GameObject go, object data)
		{
			CNGUIMngr.GetInstance.CloseGUI(MemWin.name);
		}
	}
}
