using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// What a dungeon clear brings, gathered from the server's reward replies for the result
	/// windows: the exp and gold of the clear, the three chests (the one the first pick gets, the
	/// one a paid second pick gets, and the one never won), the price of the second pick, each
	/// sweep run, and the team's level and exp at entry (the exp bars start from there).
	/// MemClearType tells the town which screen to go to after the result window.
	/// </summary>
	public class CClearItemData
	{
		/// <summary>
		/// One run of a sweep.
		/// </summary>
		public class CSweepClearData
		{
			public bool MemIsWin;
			public byte MemDropType;
			public ushort MemDropItemCode;
			public int MemGameMoney;
			public byte MemCount;

			public CSweepClearData(_stSweepDungeonResult result_)
			{
				MemIsWin = result_.success;
				MemDropType = result_.dropInfo.droptype;
				MemDropItemCode = result_.dropInfo.dropitemcode;
				MemGameMoney = result_.dropInfo.gamemoney_;
				MemCount = result_.dropInfo.count;
			}
		}

		/// <summary>
		/// Values of selectdrop in a reward drop: the chest of the first pick and of the paid
		/// second pick; any other value is the chest never won.
		/// </summary>
		public const byte SELECT_DROP_CLICK = 1;
		public const byte SELECT_DROP_ANOTHER = 2;

		private const int ENTER_SLOT_COUNT = 4;

		private static CClearItemData MemInstance;

		public static CClearItemData GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CClearItemData();
				}
				return MemInstance;
			}
		}

		public int MemClearType;

		public int MemClearExp;
		public int MemClearMoney;

		public CClearItemData_Data MemUpClick;
		public CClearItemData_Data MemUpAnotherClick;
		public CClearItemData_Data MemUpNotClick;

		/// <summary>
		/// Cash price of the second pick.
		/// </summary>
		public int MemBoxBuyMoney;

		public List<CSweepClearData> MemSweepClearDataList;

		private bool MemDungeonClear;

		private int[] MemEnterLevel;
		private ulong[] MemEnterExp;

		private CClearItemData()
		{
			MemClearType = 0;
			MemSweepClearDataList = new List<CSweepClearData>();
			MemEnterLevel = new int[ENTER_SLOT_COUNT];
			MemEnterExp = new ulong[ENTER_SLOT_COUNT];
			ClearData();
		}

		/// <summary>
		/// Forgets the rewards of the last clear.
		/// </summary>
		public void ClearData()
		{
			MemClearExp = 0;
			MemClearMoney = 0;
			MemBoxBuyMoney = 0;
			MemUpClick = new CClearItemData_Data();
			MemUpAnotherClick = new CClearItemData_Data();
			MemUpNotClick = new CClearItemData_Data();
			MemSweepClearDataList.Clear();
			MemDungeonClear = false;
		}

		/// <summary>
		/// One chest of the reward reply, placed by its selectdrop.
		/// </summary>
		public void SetClearData(_successZoneDrop data_)
		{
			CClearItemData_Data data = new CClearItemData_Data(data_);

			switch (data_.selectdrop)
			{
				case SELECT_DROP_CLICK:
					MemUpClick = data;
					break;
				case SELECT_DROP_ANOTHER:
					MemUpAnotherClick = data;
					break;
				default:
					MemUpNotClick = data;
					break;
			}

			if (0 < data_.buymoney)
			{
				MemBoxBuyMoney = data_.buymoney;
			}
		}

		/// <summary>
		/// Whether the dungeon has been cleared (callers also pass its zone, which is not kept).
		/// </summary>
		public void SetMemDungeonClear(bool isclear_, uint zoneid_ = 0)
		{
			MemDungeonClear = isclear_;
		}

		public bool GetMemDungeonClear()
		{
			return MemDungeonClear;
		}

		/// <summary>
		/// Level and exp of team slot slot_ (0 the hero, 1 to 3 the soldiers) as the dungeon is
		/// entered.
		/// </summary>
		public void SetEnterData(int slot_, int level_, ulong exp_)
		{
			if (slot_ < 0 || ENTER_SLOT_COUNT <= slot_)
			{
				return;
			}

			MemEnterLevel[slot_] = level_;
			MemEnterExp[slot_] = exp_;
		}

		public int GetEnterLevel(int slot_)
		{
			if (slot_ < 0 || ENTER_SLOT_COUNT <= slot_)
			{
				return 0;
			}
			return MemEnterLevel[slot_];
		}

		public ulong GetEnterExp(int slot_)
		{
			if (slot_ < 0 || ENTER_SLOT_COUNT <= slot_)
			{
				return 0;
			}
			return MemEnterExp[slot_];
		}
	}
}
