using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The dungeon map pages: each page has an id, a background texture and a 3 by 6 grid of
	/// dungeon codes (0 is an empty cell). Read from DungeonIconData.bytes: an Int32 page count,
	/// then per page an Int32 id, a string background name and 18 Int32 codes row by row.
	/// </summary>
	public class CDungeonIconData
	{
		public const int ROW_COUNT = 3;
		public const int COLUMN_COUNT = 6;

		private const string FILE_NAME = "DungeonIconData";

		/// <summary>
		/// One page of the dungeon map.
		/// </summary>
		public class CDunCnt
		{
			public int id;
			public string BGIcon;
			public int[][] DunPosList;

			public CDunCnt()
			{
				BGIcon = string.Empty;
				DunPosList = new int[ROW_COUNT][];
				for (int i = 0; i < ROW_COUNT; ++i)
				{
					DunPosList[i] = new int[COLUMN_COUNT];
				}
			}
		}

		private static CDungeonIconData MemInstance;

		public static CDungeonIconData GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CDungeonIconData();
				}
				return MemInstance;
			}
		}

		public List<CDunCnt> MemDunCntList;

		private CLoadAssetbundleUIData MemLoader;
		private bool MemIsLoad;

		private CDungeonIconData()
		{
			MemDunCntList = new List<CDunCnt>();
			MemLoader = new CLoadAssetbundleUIData();
			MemIsLoad = false;
		}

		/// <summary>
		/// Progress from 0 to 1 (below 0 on a download error), as the other table loads. The pages
		/// are read once the file is there.
		/// </summary>
		public float Load()
		{
			if (MemIsLoad)
			{
				return 1.0f;
			}

			string path = Application.persistentDataPath + "/Assets/Data/";
			float progress = MemLoader.Load(FILE_NAME, path, "Data");
			if (progress < 1.0f)
			{
				return progress;
			}

			ReadFile(path + FILE_NAME + ".bytes");
			MemIsLoad = true;
			return 1.0f;
		}

		private void ReadFile(string path_)
		{
			MemDunCntList.Clear();

			if (false == File.Exists(path_))
			{
				return;
			}

			using (FileStream fs = new FileStream(path_, FileMode.Open, FileAccess.Read))
			using (BinaryReader br = new BinaryReader(fs))
			{
				int count = br.ReadInt32();
				for (int page = 0; page < count; ++page)
				{
					CDunCnt data = new CDunCnt();
					data.id = br.ReadInt32();
					data.BGIcon = br.ReadString();
					for (int i = 0; i < ROW_COUNT; ++i)
					{
						for (int j = 0; j < COLUMN_COUNT; ++j)
						{
							data.DunPosList[i][j] = br.ReadInt32();
						}
					}
					MemDunCntList.Add(data);
				}
			}
		}
	}
}
