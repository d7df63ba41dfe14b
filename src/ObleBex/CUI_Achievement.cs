/*
 * Shows an achievement banner that slides up, shows an effect, slides back down and then closes
 * itself. Open takes the text from CAchievementManager and resets the animation flags. Update runs
 * the timeline only while the manager reports that updating has started. At the end, the timeline
 * hands control back to the manager by bumping its count and setting its update state.
 */
namespace ObleBex
{
using UnityEngine;
	public class CUI_Achievement :INGUIWin
	{
		private UnityEngine.GameObject MemObj;
		private UILabel MemText;
		private UnityEngine.GameObject MemEftObj;
		private bool MemUpAni;
		private bool MemDownAni;
		private bool MemEftStrat;
		private float MemShowTime;

		public override bool BeforeLoading ()
		{
			return 	true;
		}
		public override void Init ()
		{
			MemObj = MemWin.transform.FindChild("Achievement").gameObject;
			MemText=MemObj.transform.FindChild("Text").GetComponent<UILabel>();
			MemObj.transform.FindChild("TitleText").GetComponent<UILabel>().text =COtherGameTextXml.GetInstance.GetGameTextData(1904);
			MemEftObj  = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-achievement01").gameObject;
			base.Init ();
		}
	
		public override void Open()
		{
			CAchievementText pText =CAchievementManager.GetInstance.MemAchievementText;
			// SetText also calls base.Open, so the window opens through this call.
			SetText(pText.MemText);
			MemUpAni=false;											//팝업후 업 애니 초기
			MemDownAni =false;										//팝업후 업 애니 초기
			MemShowTime=0;											//팝업후 시간 초기
			iTween.Stop(MemObj.gameObject);							//realtime함수가 유니티에 없어서 이렇게 정지처리
		}
		public void SetText(string text_)
		{
			MemText.text=text_;
			base.Open();
		}
		public override void Close ()
		{
			base.Close ();

		}
	
		public override void Update ()
		{	
			if(CAchievementManager.GetInstance.GetUpDateStart())
			{
				Eft();
			}
		}

		/// <summary>
		/// Runs once per frame. On the first frame the banner tweens to local y -287 over 2 s, and
		/// after 2 s the effect shows. After 3 s it tweens to -446 and the timer restarts; once y
		/// reaches -446 or below, the manager is advanced and the window closes.
		/// </summary>
		void Eft()
		{
			MemShowTime+=Time.deltaTime;
			if(MemUpAni==false)													// 업
			{
				iTween.MoveTo(MemObj.gameObject, iTween.Hash("y",  -287f, "time", 2f, "islocal", true));
				MemUpAni=true;
			}	
			if(MemShowTime>2.0f && MemEftStrat==false)
			{
				MemEftObj.SetActive(true);
				MemEftStrat=true;
			}
			if(MemShowTime>3.0f && MemDownAni==false)							//다운
			{
				iTween.MoveTo(MemObj.gameObject, iTween.Hash("y",  -446f, "time", 2f, "islocal", true));
				MemShowTime=0;
				MemDownAni=true;
			}
			if(MemDownAni==true)
			{
				Vector3 pTest;
				pTest=MemObj.transform.localPosition;
				if(pTest.y<=-446f)
				{
					// Increments MemMountCount on the manager and passes the new value to
					// SetEftCount.
					CAchievementManager.GetInstance.SetEftCount(CAchievementManager.GetInstance.MemMountCount+=1);//갯수 컨트롤 
					CAchievementManager.GetInstance.SetUpDateState(true);
					MemEftObj.SetActive(false);
					MemEftStrat=false;
					Close();
				}	
			}
		}
		
	}
}
