/*
 * Shows a skill name and detail panel for two seconds and then hides it: Open fills the labels,
 * shows them and sets MemIsHidden, Update counts time while that flag is set and calls Close after
 * 2 seconds, and Close hides the objects and starts a 0.5 second wait, after which Update empties
 * the texts. The owner must call Update every frame for either timer to advance.
 */
namespace ObleBex
{
	// ------------------------------------------------------------
	// 설명 : 스킬 설명창.(타이머 창.)
	// ------------------------------------------------------------			
	public class CBattleSkillExPlain
	{
		private 	UISprite MemObjBtn;					// 백그라운드.
		private 	UILabel MemSkillName;				// 스킬 명.
		private 	UILabel MemSkillDetail;				// 스킬 상세 설명.
		private		bool	MemAniPlay;
		private 	float MemTime;
		private 	float MemAniTime;
		private 	bool MemIsHidden;
		
		public	CBattleSkillExPlain( UnityEngine.GameObject obj_ )
		{
			MemObjBtn = obj_.GetComponent<UISprite>();
			// The name and detail labels are siblings of the given object, found under its parent.
			MemSkillName = obj_.transform.parent.FindChild("SkillExplain_name").GetComponent<UILabel>();
			MemSkillDetail = obj_.transform.parent.FindChild("SkillExplain_text").GetComponent<UILabel>();
			MemTime = 0;
			MemIsHidden = false;
		}
		
		public void Close()
		{
			TweenAlpha temp_tween = MemObjBtn.GetComponent<TweenAlpha>();
			temp_tween.PlayForward();
			MemAniTime = 0;
			MemAniPlay = true;
			MemTime = 0;
			MemIsHidden = false;
			MemObjBtn.gameObject.SetActive(false);
			MemSkillName.gameObject.SetActive(false);
			MemSkillDetail.gameObject.SetActive(false);
		}
		
		public void Open( string name_, string detail_ )
		{
			TweenAlpha temp_tween = MemObjBtn.GetComponent<TweenAlpha>();
			temp_tween.PlayReverse();
			MemSkillName.text = name_;
			MemSkillDetail.text = detail_;
			MemTime = 0;
			MemIsHidden = true;
			MemObjBtn.gameObject.SetActive(true);
			MemSkillName.gameObject.SetActive(true);
			MemSkillDetail.gameObject.SetActive(true);
		}
		
		public void Update()
		{
			if( MemIsHidden )
			{
				if( MemTime < 2.0f )
				{
					MemTime += UnityEngine.Time.deltaTime;
				}
				else
				{
					this.Close();
				}
			}
			else
			{
				if (false == MemAniPlay)
				{
					return;
				}
					
				if (0.5f > MemAniTime)
				{
					MemAniTime += UnityEngine.Time.deltaTime;
				}
				else
				{
					MemSkillName.text = string.Empty;
					MemSkillDetail.text = string.Empty;
					MemAniPlay = false;
				}
			}
		}
		
		/// <summary>
		/// No other method may be called after Release, since each one dereferences these fields.
		/// </summary>
		public void Release()
		{
			MemObjBtn = null;
			MemSkillName = null;
			MemSkillDetail = null;
		}
	}
}
