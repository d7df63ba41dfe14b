using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Loads ahead the UI prefabs that battles make copies of and the quest table bundle (which
	/// CFrameLoad then reads), and finds children anywhere below a transform.
	/// </summary>
	public class CGUIPrefabManager
	{
		// The prefabs the battle code instantiates through CNGUIMngr.LoadPrefab.
		private static readonly string[] BATTLE_PREFAB = new string[]
		{
			"BattleUIHP", "BattleArrow", "BattleNumberEnemy", "BattleNumberUser", "BuffInfoText", "DeBuffInfoText",
		};

		private static CGUIPrefabManager Instance;

		private CLoadAssetbundleUIData MemQuestData = new CLoadAssetbundleUIData();

		public static CGUIPrefabManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CGUIPrefabManager();
				}
				return Instance;
			}
		}

		public CGUIPrefabManager()
		{
		}

		/// <summary>
		/// Loads the next prefabs and the quest table; returns the loaded share, 1 once all are in.
		/// </summary>
		public float Load()
		{
			int loaded = 0;
			for (int i = 0; i < BATTLE_PREFAB.Length; ++i)
			{
				if (null != global::CNGUIMngr.GetInstance.LoadPrefab(BATTLE_PREFAB[i]))
				{
					++loaded;
				}
			}
			float quest = MemQuestData.Load("QuestData", Application.persistentDataPath + "/Assets/Data/", "Data");
			return Mathf.Min(quest, (float)loaded / BATTLE_PREFAB.Length);
		}

		/// <summary>
		/// The first transform named name_ below parent_, searched depth first; null when none.
		/// </summary>
		public Transform FindChildALL(Transform parent_, string name_)
		{
			if (null == parent_)
			{
				return null;
			}

			for (int i = 0; i < parent_.childCount; ++i)
			{
				Transform child = parent_.GetChild(i);
				if (child.name == name_)
				{
					return child;
				}

				Transform found = FindChildALL(child, name_);
				if (null != found)
				{
					return found;
				}
			}
			return null;
		}
	}
}
