/*
 * Background window for the login screen: Init shows the left 88% of the texture's width and hides
 * the age-limit object, and each Open hides that object again.
 */
using UnityEngine;
using AsyncSocketSampleApp;

namespace ObleBex
{
	public class CNGUILoginBG : INGUIWin
	{
		//! Local Variable
		private UITexture 		MemBackGruond;
		private GameObject		MemBGAgeLimit;
		
		public override bool BeforeLoading()
		{
			return true;
		}

		public override void Init()
		{
			MemBackGruond = MemWin.transform.FindChild("GUI_BackGround").GetComponent<UITexture>();
			MemBackGruond.uvRect = new Rect(0f, 0f, 0.88f, 1f);

			MemBGAgeLimit = MemWin.transform.FindChild("GUI_BGAgeLimit").gameObject;
			MemBGAgeLimit.SetActive(false);

			base.Init();
		}

		public override void Destroy()
		{
			base.Destroy();
		}
		
		public override void Open()
		{
			base.Open();

			MemBGAgeLimit.SetActive(false);
		}
		
		public override void Close()
		{
			base.Close();
		}
		
		public override void Update()
		{
			
		}
	}
}
