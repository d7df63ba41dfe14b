/*
 * Help window whose Init flattens every descendant of the window into MemEZGUI and binds the
 * PageBtn sprite found among them. Init also moves the window under Camera_1/Anchor-Center, and
 * GetHelpCloseBtn exposes the sprite to callers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	public class CUI_BattleHelp: INGUIWin
	{
		#region 멤버변수

		List<GameObject> MemEZGUI = new List<GameObject>();
		UISprite MemPageBtn;
		
		#endregion 멤버변수

		#region 초기화
		
		/// <summary>
		/// Depth-first: each child is added before its own children, so the list follows hierarchy
		/// order.
		/// </summary>
		private void SetChildGameObject(Transform t_)
		{
			for (int i = 0; i < t_.childCount; i++)
			{
				Transform child = t_.GetChild(i);
				MemEZGUI.Add(child.gameObject);
				SetChildGameObject(child);
			}
		}

		public override void Init()
		{
			// The list is cleared first, so a second Init does not add every object twice.
			MemEZGUI.Clear();
			SetChildGameObject(MemWin.transform);
			
			foreach (GameObject obj in MemEZGUI)
			{
				switch (obj.name)
				{
				case "PageBtn":
					MemPageBtn = obj.GetComponent<UISprite>();
					UIEventListener.Get(MemPageBtn.gameObject).onClick = PageBtn;
					// Alpha byte 1 of 255 makes the sprite nearly transparent black.
					MemPageBtn.color = new Color32( (byte)0,  (byte)0,  (byte)0,  (byte)1);
					break;
				}
			}
			MemWin.transform.parent = GameObject.Find ("Camera_1/Anchor-Center").transform ;

			base.Init ();
		}

		#endregion 초기화

		#region 함수

		/// <summary>
		/// Stays null until Init finds an object named PageBtn.
		/// </summary>
		public UISprite GetHelpCloseBtn()
		{
			return MemPageBtn;
		}
		
		#endregion 함수

		#region 오버라이딩 함수

		public override bool BeforeLoading ()
		{
			return 	true;
		}
		
		public override void Open()
		{
			base.Open();

		}
		
		public override void Close ()
		{
			base.Close();
		}

		public override void Update ()
		{

		}

		#endregion 오버라이딩 함수

		#region 이벤트 함수
		
		void PageBtn(GameObject ptr_, System.Object obj_)
		{
			switch (ptr_.name)
			{
			case "PageBtn":
				break;
			}
		}
		
		#endregion 이벤트 함수
	}
}
