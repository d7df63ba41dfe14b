/*
 * Bottom-left movement controller. Init positions the window, caches the joystick icon's button
 * and UIJoystick, and attaches a CTestControler to the icon. GetControllerState reports the
 * joystick's touch state, and InitControllerPos resets the attached controller.
 */
using UnityEngine;

namespace ObleBex
{
	// 하단좌측
	public class CUI_Controller_Left : INGUIWin
	{
		#region 멤버변수

		public UIButton MemMoveBtn;
		UIJoystick MemJoystick;

		#endregion 멤버변수

		#region override 초기화,패킷

		public override void Init ()
		{ 
			base.Init();
			// Places the window at a fixed local position.
			MemWin.transform.localPosition= new Vector3(-639,-361,0);
			Transform temp = MemWin.transform.FindChild("MainBottomLeft/Joystick/Images Icon");
			MemMoveBtn = temp.GetComponent <UIButton>();
			MemJoystick = temp.GetComponent <UIJoystick>();
			AddComponent(MemMoveBtn.gameObject);
		}

		#endregion override 초기화,패킷
		
		#region 초기화
	
		//무브 버튼에 컴포넌트 추가.
		private void AddComponent(GameObject obj_)
		{
			// Attached during Init; InitControllerPos finds it again with GetComponent.
			obj_.AddComponent<CTestControler>();
		}
	
		#endregion 초기화

		#region 변수 반환

		public bool GetControllerState()
		{
			return MemJoystick.TouchState;
		}

		#endregion 변수 반환
		
		#region 무브버튼
		
		#region 무브버튼 기능

		public void InitControllerPos()
		{
			CTestControler temp = MemMoveBtn.GetComponent<CTestControler>();
			// Skips the reset when no controller component is attached.
			if (null != temp)
			{
				temp.Init();
			}
		}

		#endregion 무브버튼 기능

		public void OpenMoveController()
		{

		}

		#region 닫기
		public void CloseMoveController()
		{

		}
	
		#endregion 닫기

		#endregion 무브버튼

		#region 소멸자
		public override void Destroy ()
		{
			base.Destroy ();
		}
		#endregion 소멸자

		#region override Open,Close,Update

		//UIWIN
		public override void Open()
		{
			base.Open();
		}

		//UIWIN
		public override void Close()
		{
			base.Close();

		}

		public override void Update()
		{

		}
		#endregion override Open,Close,Update

	}
}
