using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Dungeon scenario talks by quest: for each quest the first line of its talk, which names the
	/// dungeon and the spot (start or clear) it plays at. CGUIScenarioTalk plays the lines and
	/// sets MemScenarioEndFlag when they run out.
	/// </summary>
	public class CScenarioManager
	{
		private static CScenarioManager Instance;

		public Dictionary<int, CScenarioData> MemBaseData = new Dictionary<int, CScenarioData>();
		// Set once a clear talk has played in this dungeon run; a new quest clears it.
		public bool MemClientScenarioFlag = false;
		public bool MemScenarioEndFlag = false;

		public static CScenarioManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CScenarioManager();
				}
				return Instance;
			}
		}

		/// <summary>
		/// Keeps, per quest, the line with the lowest talk number.
		/// </summary>
		public void SetTalkList(List<CScenarioData> list_)
		{
			MemBaseData.Clear();
			if (null == list_)
			{
				return;
			}

			foreach (CScenarioData data in list_)
			{
				CScenarioData first;
				if (false == MemBaseData.TryGetValue(data.MemQuestNum, out first) || data.MemTalkNum < first.MemTalkNum)
				{
					MemBaseData[data.MemQuestNum] = data;
				}
			}
		}
	}
}
