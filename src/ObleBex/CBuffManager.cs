using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// The buffs the player takes into a dungeon: the three item buffs bought in the entry window
	/// (attack, defence, and the third one: speed in normal dungeons, the bomb in world boss and
	/// rank battles) and the random buff held for each kind of dungeon (save type 1: normal and
	/// ghost tower, 2: world boss and rank battle). The buffs act in battle as passive skills
	/// (GetMyItemBuff).
	/// </summary>
	public class CBuffManager
	{
		public enum BUFF_TYPE
		{
			/// <summary>
			/// Item buffs of a normal dungeon or the ghost tower (save type 1).
			/// </summary>
			ITEM_BUFF_SUB = 1,
		}

		/// <summary>
		/// The empty buff icon.
		/// </summary>
		private const int DEFAULT_TEXTURE = 483;

		/// <summary>
		/// Item buff rows (attack, defence, third) offered in each kind of dungeon.
		/// </summary>
		private static readonly uint[] MemNormalItemBuff = { 1, 4, 10 };
		private static readonly uint[] MemWorldBossItemBuff = { 11, 14, 20 };
		private static readonly uint[] MemRankBattleItemBuff = { 11, 14, 21 };

		/// <summary>
		/// Bits of the battle option sent before entering: which item buffs were bought, and
		/// whether a random buff is taken along.
		/// </summary>
		public const int OPTION_ATK = 0x01;
		public const int OPTION_DEF = 0x02;
		public const int OPTION_EXPBOMB = 0x04;
		public const int OPTION_RANDOM = 0x08;

		private static CBuffManager MemInstance;

		public static CBuffManager GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CBuffManager();
				}
				return MemInstance;
			}
		}

		public bool AtkBuff;
		public bool DefBuff;
		public bool ExpBombBuff;

		public CUI_DungeonEnter.eDungeonType MemRandomType;

		/// <summary>
		/// The random buff held for normal dungeons and the ghost tower, null when none.
		/// </summary>
		public CPassiveSkill MemNormalRandomSkill;

		/// <summary>
		/// The random buff held for the world boss and rank battles, null when none.
		/// </summary>
		public CPassiveSkill MemWorldRandomSkill;

		private CBuffManager()
		{
			Release();
		}

		/// <summary>
		/// True when a random buff is held for the current kind of dungeon.
		/// </summary>
		public bool RanBuff
		{
			get { return null != GetRandomSkill(); }
		}

		private CPassiveSkill GetRandomSkill()
		{
			if (CUI_DungeonEnter.eDungeonType.NORMAL_AND_GHOST == MemRandomType)
			{
				return MemNormalRandomSkill;
			}
			return MemWorldRandomSkill;
		}

		private uint[] GetItemBuffList()
		{
			switch (MemRandomType)
			{
				case CUI_DungeonEnter.eDungeonType.WORLDBOSS:
					return MemWorldBossItemBuff;
				case CUI_DungeonEnter.eDungeonType.RANKBATTLE:
					return MemRankBattleItemBuff;
			}
			return MemNormalItemBuff;
		}

		/// <summary>
		/// The passive skill of item buff slot_ (0 attack, 1 defence, 2 third) in the current kind of
		/// dungeon.
		/// </summary>
		private CPassiveSkill GetItemBuffSkill(int slot_)
		{
			CItemBuff itembuff = COtherXMLParser.GetInstance.GetItemBuff(GetItemBuffList()[slot_]);
			if (null == itembuff)
			{
				return null;
			}
			return COtherXMLParser.GetInstance.GetPassiveSkill(itembuff.MemCode);
		}

		private int GetTexture(CPassiveSkill skill_)
		{
			return (null == skill_) ? DEFAULT_TEXTURE : skill_.MemImageNum;
		}

		public int GetAtkTex()
		{
			return GetTexture(GetItemBuffSkill(0));
		}

		public int GetDefTex()
		{
			return GetTexture(GetItemBuffSkill(1));
		}

		public int GetSpeedBombTex()
		{
			return GetTexture(GetItemBuffSkill(2));
		}

		public int GetRanTex()
		{
			return GetTexture(GetRandomSkill());
		}

		public string GetRanName()
		{
			CPassiveSkill skill = GetRandomSkill();
			return (null == skill) ? string.Empty : skill.MemName;
		}

		/// <summary>
		/// The bought item buffs and the held random buff, as passive skills for the battle.
		/// </summary>
		public List<CPassiveSkill> GetMyItemBuff()
		{
			List<CPassiveSkill> list = new List<CPassiveSkill>();

			if (AtkBuff)
			{
				AddSkill(list, GetItemBuffSkill(0));
			}
			if (DefBuff)
			{
				AddSkill(list, GetItemBuffSkill(1));
			}
			if (ExpBombBuff)
			{
				AddSkill(list, GetItemBuffSkill(2));
			}
			AddSkill(list, GetRandomSkill());

			return list;
		}

		private void AddSkill(List<CPassiveSkill> list_, CPassiveSkill skill_)
		{
			if (null != skill_)
			{
				list_.Add(skill_);
			}
		}

		/// <summary>
		/// The battle option sent before entering: the bits of the bought item buffs and of the
		/// random buff held for this kind of dungeon, 0 for none.
		/// </summary>
		public int GetClickRandom()
		{
			int option = 0;
			if (AtkBuff)
			{
				option |= OPTION_ATK;
			}
			if (DefBuff)
			{
				option |= OPTION_DEF;
			}
			if (ExpBombBuff)
			{
				option |= OPTION_EXPBOMB;
			}
			if (RanBuff)
			{
				option |= OPTION_RANDOM;
			}
			return option;
		}

		/// <summary>
		/// The battle the item buffs were bought for is over (type_ is the BUFF_TYPE of that
		/// dungeon): they are spent. The random buffs are dropped by the frames themselves.
		/// </summary>
		public void DefaultBuff(uint type_)
		{
			AtkBuff = false;
			DefBuff = false;
			ExpBombBuff = false;
		}

		/// <summary>
		/// The random buffs a character holds at login: randbufftype_ for normal dungeons,
		/// randbufftype2_ for the world boss and rank battles. 0 is none.
		/// </summary>
		public void SetRanBuffCode(byte randbufftype_, byte randbufftype2_)
		{
			MemNormalRandomSkill = GetRandomBuff(randbufftype_);
			MemWorldRandomSkill = GetRandomBuff(randbufftype2_);
		}

		/// <summary>
		/// A random buff just drawn: savetype_ 1 for normal dungeons, 2 for the world boss and rank
		/// battles.
		/// </summary>
		public void SetRandomCount(byte randbufftype_, byte savetype_)
		{
			if (1 == savetype_)
			{
				MemNormalRandomSkill = GetRandomBuff(randbufftype_);
			}
			else if (2 == savetype_)
			{
				MemWorldRandomSkill = GetRandomBuff(randbufftype_);
			}
		}

		/// <summary>
		/// A random buff type is an item buff row; its passive skill is the buff.
		/// </summary>
		private CPassiveSkill GetRandomBuff(byte randbufftype_)
		{
			if (0 == randbufftype_)
			{
				return null;
			}

			CItemBuff itembuff = COtherXMLParser.GetInstance.GetItemBuff(randbufftype_);
			if (null == itembuff)
			{
				return null;
			}
			return COtherXMLParser.GetInstance.GetPassiveSkill(itembuff.MemCode);
		}

		public void Release()
		{
			AtkBuff = false;
			DefBuff = false;
			ExpBombBuff = false;
			MemRandomType = CUI_DungeonEnter.eDungeonType.NORMAL_AND_GHOST;
			MemNormalRandomSkill = null;
			MemWorldRandomSkill = null;
		}
	}
}
