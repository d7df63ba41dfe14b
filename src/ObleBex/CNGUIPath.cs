using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Patch screen (the scene's LoadPathWin): progress title and bars, and the story pages that
	/// a touch turns. The pages are the labels under "Story/Pages", each with a "Title" child;
	/// the pictures are Story/Tex0 to Tex2.
	/// </summary>
	public class CNGUIPath : INGUIWin
	{
		private UILabel MemName;
		private UILabel MemText;
		private UISlider MemProgress;
		private UISlider MemProgress2;

		private UILabel MemStoryText;
		private UILabel MemStoryTitle;
		private GameObject[] MemStoryTex = new GameObject[3];
		private TweenAlpha MemFade;

		public CNGUIPath()
		{
		}

		public override void Init()
		{
			Transform win = MemWin.transform;

			MemName = win.FindChild("Progress/Name").GetComponent<UILabel>();
			MemText = win.FindChild("Progress/Text").GetComponent<UILabel>();
			MemProgress = win.FindChild("Progress/Bar").GetComponent<UISlider>();
			MemProgress2 = win.FindChild("Progress/Bar2").GetComponent<UISlider>();

			Transform story = win.FindChild("Story");
			MemStoryText = story.FindChild("Text").GetComponent<UILabel>();
			MemStoryTitle = story.FindChild("Title").GetComponent<UILabel>();
			for (int i = 0; i < MemStoryTex.Length; ++i)
			{
				MemStoryTex[i] = story.FindChild("Tex" + i).gameObject;
			}
			MemFade = story.GetComponent<TweenAlpha>();

			CNGUIPathStoryMngr mngr = CNGUIPathStoryMngr.GetInstance;
			mngr.MemStoryTexts.Clear();
			mngr.MemTitleTexts.Clear();
			Transform pages = story.FindChild("Pages");
			for (int i = 0; i < pages.childCount; ++i)
			{
				Transform page = pages.GetChild(i);
				mngr.MemStoryTexts.Add(page.GetComponent<UILabel>().text);
				mngr.MemTitleTexts.Add(page.FindChild("Title").GetComponent<UILabel>().text);
			}
			mngr.MemTouchCount = 0;
			mngr.MemTouch = false;

			UIEventListener.Get(story.gameObject).onClick = TouchStory;

			base.Init();
		}

		private void TouchStory(GameObject obj_, object data_)
		{
			CNGUIPathStoryMngr.GetInstance.Touch();
		}

		/// <summary>
		/// name_ is the file being worked on (may be empty), text_ what is done to it.
		/// </summary>
		public void SetTitleName(string name_, string text_)
		{
			if (null != MemName)
			{
				MemName.text = name_;
			}
			if (null != MemText)
			{
				MemText.text = text_;
			}
		}

		/// <summary>
		/// prog_ is the whole progress, prog2_ the progress of the current file, both 0 to 1.
		/// </summary>
		public void SetProgress(float prog_, float prog2_)
		{
			if (null != MemProgress)
			{
				MemProgress.value = Mathf.Clamp01(prog_);
			}
			if (null != MemProgress2)
			{
				MemProgress2.value = Mathf.Clamp01(prog2_);
			}
		}

		/// <summary>
		/// Shows the page MemTouchCount of the story.
		/// </summary>
		public void OutputText(List<string> story_, List<string> title_)
		{
			int page = CNGUIPathStoryMngr.GetInstance.MemTouchCount;
			if (null != MemStoryText)
			{
				MemStoryText.text = (null != story_ && 0 <= page && page < story_.Count) ? story_[page] : string.Empty;
			}
			if (null != MemStoryTitle)
			{
				MemStoryTitle.text = (null != title_ && 0 <= page && page < title_.Count) ? title_[page] : string.Empty;
			}
		}

		public void FadeInOut()
		{
			if (null == MemFade)
			{
				return;
			}
			MemFade.ResetToBeginning();
			MemFade.PlayForward();
		}

		// Picture of the first part of the story.
		public void TextureChange_2()
		{
			ShowTexture(0);
		}

		// Picture of the second part.
		public void TextureChange()
		{
			ShowTexture(1);
		}

		// Picture of the third part.
		public void TextureChange_3()
		{
			ShowTexture(2);
		}

		private void ShowTexture(int index_)
		{
			for (int i = 0; i < MemStoryTex.Length; ++i)
			{
				if (null != MemStoryTex[i])
				{
					MemStoryTex[i].SetActive(i == index_);
				}
			}
		}
	}
}
