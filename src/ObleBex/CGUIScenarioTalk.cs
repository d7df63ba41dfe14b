using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Plays the talk of a dungeon scenario in the ScenarioTalk panel: the lines of the quest in
	/// order (talk numbers from the scenario's first line on), one per touch or back key. When the
	/// lines run out the panel hides and CScenarioManager.MemScenarioEndFlag is set.
	/// </summary>
	public class CGUIScenarioTalk
	{
		private GameObject MemRoot;
		private UILabel MemName;
		private UILabel MemText;
		private UITexture MemLeftImg;
		private UITexture MemRightImg;

		private int MemCode = 0;
		private int MemTalkNum = 0;

		public CGUIScenarioTalk()
		{
		}

		public void Init(GameObject root_, int code_)
		{
			MemRoot = root_;
			MemName = root_.transform.FindChild("Name").GetComponent<UILabel>();
			MemText = root_.transform.FindChild("Text").GetComponent<UILabel>();
			MemLeftImg = root_.transform.FindChild("Left").GetComponent<UITexture>();
			MemRightImg = root_.transform.FindChild("Right").GetComponent<UITexture>();
			UIEventListener.Get(root_).onClick = TouchDelegate;

			MemCode = code_;
			CScenarioData first = CScenarioManager.GetInstance.MemBaseData[code_];
			MemTalkNum = first.MemTalkNum;

			bool left = CScenarioData.eTalkDirection.LEFT == first.MemTalkDirection;
			MemLeftImg.gameObject.SetActive(left);
			MemRightImg.gameObject.SetActive(false == left);
			(left ? MemLeftImg : MemRightImg).sellectTextureNum = first.MemTalkTargetImage;

			CScenarioManager.GetInstance.MemScenarioEndFlag = false;
			MemRoot.SetActive(true);
			ShowLine(first.MemName, first.MemTalkText);
		}

		private void ShowLine(string name_, string text_)
		{
			MemName.text = null == name_ ? string.Empty : name_;
			MemText.text = null == text_ ? string.Empty : text_;
		}

		/// <summary>
		/// Next line, or the end of the talk.
		/// </summary>
		public void ScenarioChange()
		{
			if (null == MemRoot)
			{
				return;
			}

			++MemTalkNum;
			stScenarioListTextData line = COtherGameTextXml.GetInstance.GetScenarioListTextData(MemCode, MemTalkNum);
			if (string.IsNullOrEmpty(line.MemText))
			{
				End();
				return;
			}
			ShowLine(line.MemNpcName, line.MemText);
		}

		private void End()
		{
			MemRoot.SetActive(false);
			MemRoot = null;
			CScenarioManager.GetInstance.MemScenarioEndFlag = true;
			global::CNGUIMngr.GetInstance.MemScenarioFlag = false;
			if (global::CNGUIMngr.GetInstance.MemScenario == this)
			{
				global::CNGUIMngr.GetInstance.MemScenario = null;
			}
		}

		private void TouchDelegate(GameObject obj_, object data_)
		{
			ScenarioChange();
		}
	}
}
