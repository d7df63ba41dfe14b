// Stand-in for the game server, not a rebuild: it listens where it is told, reads the client's frames
// with the client's own framing and cipher (CNewMassage) and answers each request from a small
// in-memory account. Start it in-process with Start(bindAddress, port) (port 0 takes a free one) or
// from the command line (Program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using AsyncSocketSampleApp;
using ServerModule;
using ServerNet;
using ServerNet.Event;
using ServerNet.Impl;

namespace GameServer
{
	public class CGameServer
	{
		private static int MemNextAccountPk = 0;
		private static int MemNextCharPk = 1000;
		private static int MemNextItemIndex = 0;
		private static int MemNextCardPk = 0;
		private static long MemNextMailPk = 0;
		private static long MemNextAchievementPk = 0;
		private static int MemNextExchangePk = 0;
		private static long MemNextBossSerial = 0;
		private static int MemNextGuest = 0;
		private static long MemNextRequestPk = 0;

		public static uint NextAccountPk() { return (uint)Interlocked.Increment(ref MemNextAccountPk); }
		public static uint NextCharPk() { return (uint)Interlocked.Increment(ref MemNextCharPk); }
		public static uint NextItemIndex() { return (uint)Interlocked.Increment(ref MemNextItemIndex); }
		public static uint NextCardPk() { return (uint)Interlocked.Increment(ref MemNextCardPk); }
		public static long NextMailPk() { return Interlocked.Increment(ref MemNextMailPk); }
		public static ulong NextAchievementPk() { return (ulong)Interlocked.Increment(ref MemNextAchievementPk); }
		public static uint NextExchangePk() { return (uint)Interlocked.Increment(ref MemNextExchangePk); }
		public static long NextBossSerial() { return Interlocked.Increment(ref MemNextBossSerial); }
		public static long NextRequestPk() { return Interlocked.Increment(ref MemNextRequestPk); }

		private DefaultAsyncSocketServer MemSocketServer;
		private Dictionary<IAsyncSocketClient, CServerSession> MemSessions = new Dictionary<IAsyncSocketClient, CServerSession>();
		private CServerDispatcher MemDispatcher;

		// Every request is handled under this lock, so the state below is seen by one request at a time.
		public readonly object MemLock = new object();

		public List<CServerAccount> MemAccounts = new List<CServerAccount>();
		public CServerShop MemShop = new CServerShop();
		public List<CServerBossRoom> MemBossRooms = new List<CServerBossRoom>();
		public List<CServerExchangeItem> MemExchange = new List<CServerExchangeItem>();
		// The coupons by their code, each with the mail it gives.
		public Dictionary<string, CServerMail> MemCoupons = new Dictionary<string, CServerMail>();
		// The billing events running (X2G_EVENT_STATE_NOTIFY after the loads); a purchase stays the store's.
		public List<eEVENT_TYPE> MemBillingEvents = new List<eEVENT_TYPE>();
		// The game events the event info popup pages through.
		public List<_stGameEvent> MemGameEvents = new List<_stGameEvent>();
		// The lucky box: its shop code, the gold key one box costs, and what a box may hold (one drawn
		// a box).
		public ushort MemLuckyBoxShopCode = 60;
		public ushort MemGoldKeyCode = 10904;
		// The bonus card: its shop code, its price in cash and how many days it runs.
		public ushort MemBonusCardShopCode = 58;
		public int MemBonusCardCash = 300;
		public int MemBonusCardDays = 30;
		public List<_stLuckyBoxUnit> MemLuckyBox = new List<_stLuckyBoxUnit> { new _stLuckyBoxUnit((byte)LUCKY_GACHA_TYPE.GACHA_MONEY, 0, 100) };
		// The attendance boxes, what each mail carries: day n gets the ((n - 1) % Count)-th. The data's
		// Attendance rows show the same four.
		public List<CServerMail> MemAttendanceRewards = new List<CServerMail> {
			new CServerMail { MemIncludeType = eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY, MemValue = 500 },
			new CServerMail { MemIncludeType = eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_ITEM, MemValue = 5001, MemCount = 3 },
			new CServerMail { MemIncludeType = eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_ITEM, MemValue = 7001, MemCount = 5 },
			new CServerMail { MemIncludeType = eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY, MemValue = 1000 },
		};

		// What the server answered with a failure, could not read, or has no answer for.
		public List<string> MemLog = new List<string>();
		public bool MemEcho = true;

		// The zones: where characters stand when not in a dungeon, and the ones the client's own
		// loader names for the world boss and the rank battle. The tower's floor n is the zone
		// MemTowerZoneCode + n, as the client's entry window names it.
		public uint MemTownZoneCode = 1000;
		public uint MemWorldBossZoneCode = 9001;
		public uint MemRankBattleZoneCode = 9501;
		public uint MemTowerZoneCode = 8000;
		// The fields: zones shared like the town, where the characters see each other.
		public List<uint> MemFieldZoneCodes = new List<uint>();

		// The equipment of the client's collection book (its EquipCollection rows): a first one
		// held is announced as collected.
		public List<ushort> MemCollectionItemCodes = new List<ushort>();

		public int MemMaxNickLength = 12;

		// What a new character starts with.
		public int MemNewCharMoney = 1000;
		public int MemNewCharCash = 0;
		public byte MemNewCharTutorial = (byte)TUTORIAL_STATUS.TUTORIAL_COMPLETE;
		// World.txt's achievements; a new character runs a copy of each that no other names as its next.
		public List<CServerAchievement> MemWorldAchievements = new List<CServerAchievement>();

		// Prices and rules of the actions that cost something.
		public int MemAddJobCash = 0;
		// The client shows (level + 1) x 300 x the item's table grade; the stand-in takes grade 1.
		public int MemEnchantCostBase = 300;
		public int MemEnchantSuccessPercent = 100;
		public ushort MemEnchantStoneCode = 0;
		public int MemRepairCostPerPoint = 1;
		public int MemOptionResetCost = 100;
		public int MemOptionUpgradeCost = 100;
		public ushort MemDecompositionMaterialCode = 0;
		public ushort MemSoulStoneCode = 0;
		public int MemSoulStoneExp = 10;
		public int MemCardEnchantCost = 100;
		public int MemCardCombineCost = 100;
		public int MemCardOverLimitCost = 100;
		public int MemRevivalCost = 5;
		public int MemTowerRevivalCost = 10;
		// The exchange's price band of an item while none of its kind is on sale.
		public uint MemExchangeLowPrice = 100;
		public uint MemExchangeHighPrice = 100000;
		public int MemBattleOptionCost = 100;
		public int MemRandomBuffCost = 100;
		public byte MemRandomBuffKinds = 5;
		public ushort MemSweepTicketCode = 0;
		public int MemDefaultZoneExp = 100;
		public int MemDefaultZoneMoney = 100;
		// The exp each level takes (the patch's Exp rows: level 2 starts at 200).
		public int MemLevelExp = 200;
		public int MemFriendHonorGift = 10;
		public int MemMaxFriends = 30;
		// The result window shows a loss as -10.
		public int MemRankWinScore = 10;
		public int MemRankLoseScore = 10;
		public int MemRankWinHonor = 10;
		public int MemBossHp = 10000;
		public int MemBossRewardMoney = 1000;
		public int MemRecommendStep = 5;
		public int MemMailPageSize = 20;
		// Supply requests: how long carrying one out takes, how long a hidden request runs once three
		// friends joined it, and what a finished request gives (an item and its count).
		public int MemRequestSeconds = 600;
		public int MemHiddenRequestSeconds = 3600;
		public ushort MemRequestRewardCode = 7001;
		public byte MemRequestRewardCount = 5;

		// Draws for enchant, option and gacha results; seeded, so a run answers the same each time.
		public Random MemRandom = new Random(1);

		public int MemPort { get; private set; }

		public CGameServer()
		{
			MemDispatcher = new CServerDispatcher(this);
		}

		// Listens on bindAddress_ at port_ (0: a free port) and returns the port it got.
		public int Start(string bindAddress_, int port_)
		{
			Stop();

			DefaultAsyncSocketServer server = new DefaultAsyncSocketServer(port_);
			server.BindingAddress = IPAddress.Parse(bindAddress_);
			server.OnAccept += Accept;
			server.OnClientReceive += Receive;
			server.OnClientClose += ClientClose;
			server.OnClientError += ClientError;
			server.Listen();

			MemSocketServer = server;
			MemPort = server.BindingPort;
			Log("listening on " + bindAddress_ + ":" + MemPort);
			return MemPort;
		}

		public void Stop()
		{
			DefaultAsyncSocketServer server = MemSocketServer;
			MemSocketServer = null;
			if (null != server)
				server.Close();

			lock (MemLock)
			{
				MemSessions.Clear();
			}
		}

		// Reads the world of World.txt (what the client's tables offer): one entry a line, a keyword and
		// its values, '#' starting a comment. See the file for each keyword.
		public void LoadWorld(string path_)
		{
			foreach (string text in File.ReadAllLines(path_))
			{
				string line = text.Split('#')[0].Trim();
				string[] v = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (0 == v.Length)
					continue;
				switch (v[0])
				{
					case "shop":
						MemShop.AddItem(ushort.Parse(v[1]), ushort.Parse(v[2]), int.Parse(v[3]), 1, 4 < v.Length && "stack" == v[4]);
						break;
					case "gacha":
						CServerGacha gacha = MemShop.AddGacha(ushort.Parse(v[1]), int.Parse(v[2]));
						for (int i = 4; i < v.Length; i++)
							("card" == v[3] ? gacha.MemCardCodes : gacha.MemItemCodes).Add(ushort.Parse(v[i]));
						break;
					case "field":
						MemFieldZoneCodes.Add(uint.Parse(v[1]));
						break;
					case "event":
						string[] t = line.Substring(v[0].Length).Split('|');
						MemGameEvents.Add(new _stGameEvent { Title = t[0].Trim(), TermText = t[1].Trim(), Content = t[2].Trim() });
						break;
					case "coupon":
						MemCoupons[v[1]] = new CServerMail { MemValue = uint.Parse(v[2]), MemComment = string.Join(" ", v, 3, v.Length - 3) };
						break;
					case "collection":
						for (int i = 1; i < v.Length; i++)
							MemCollectionItemCodes.Add(ushort.Parse(v[i]));
						break;
					case "achievement":
						MemWorldAchievements.Add(new CServerAchievement { MemCode = ushort.Parse(v[1]), MemClearGoal = uint.Parse(v[2]), MemRewardType = byte.Parse(v[3]), MemRewardValue = uint.Parse(v[4]), MemDayType = byte.Parse(v[5]), MemNextCode = ushort.Parse(v[6]) });
						break;
					case "levelexp":
						MemLevelExp = int.Parse(v[1]);
						break;
					case "bosshp":
						MemBossHp = int.Parse(v[1]);
						break;
					case "sweepticket":
						MemSweepTicketCode = ushort.Parse(v[1]);
						break;
					case "material":
						MemDecompositionMaterialCode = ushort.Parse(v[1]);
						break;
					default:
						throw new FormatException(path_ + ": no keyword '" + v[0] + "'");
				}
			}
		}

		#region accounts
		// The account of login id_, made when it does not exist yet.
		public CServerAccount AddAccount(string id_)
		{
			lock (MemLock)
			{
				CServerAccount account = FindAccount(id_);
				if (null != account)
					return account;

				account = new CServerAccount();
				account.MemAccountPk = NextAccountPk();
				account.MemId = id_;
				MemAccounts.Add(account);
				return account;
			}
		}

		public CServerAccount FindAccount(string id_)
		{
			lock (MemLock)
			{
				if (string.IsNullOrEmpty(id_))
					return null;
				return MemAccounts.Find(p => p.MemId == id_ || p.MemInterlockId == id_);
			}
		}

		public string NewGuestId()
		{
			string id;
			do
			{
				id = "guest" + Interlocked.Increment(ref MemNextGuest);
			}
			while (null != FindAccount(id));
			return id;
		}

		// A character of account_, as character creation makes it: level 1, the start money, the
		// one job it was made with, standing in the town.
		public CServerCharacter AddCharacter(CServerAccount account_, string nickname_, byte charcode_, byte slot_ = 0)
		{
			lock (MemLock)
			{
				CServerCharacter character = new CServerCharacter();
				character.MemCharPk = NextCharPk();
				character.MemAccount = account_;
				character.MemSlot = slot_;
				character.MemNickName = nickname_;
				character.MemCharCode = charcode_;
				character.AddJob(charcode_);
				character.MemMoney = MemNewCharMoney;
				character.MemCash = MemNewCharCash;
				character.MemTutorial = MemNewCharTutorial;
				character.MemZoneCode = MemTownZoneCode;
				foreach (CServerAchievement start in MemWorldAchievements)
					if (false == MemWorldAchievements.Exists(p => p.MemNextCode == start.MemCode))
						character.AddAchievement(start);
				account_.MemCharacters.Add(character);
				return character;
			}
		}

		public CServerCharacter FindCharacter(uint charpk_)
		{
			foreach (CServerAccount account in MemAccounts)
			{
				CServerCharacter character = account.FindCharacter(charpk_);
				if (null != character)
					return character;
			}
			return null;
		}

		public CServerCharacter FindCharacter(string nickname_)
		{
			if (string.IsNullOrEmpty(nickname_))
				return null;

			foreach (CServerAccount account in MemAccounts)
			{
				CServerCharacter character = account.MemCharacters.Find(p => p.MemNickName == nickname_);
				if (null != character)
					return character;
			}
			return null;
		}

		public IEnumerable<CServerCharacter> AllCharacters()
		{
			List<CServerCharacter> list = new List<CServerCharacter>();
			foreach (CServerAccount account in MemAccounts)
				list.AddRange(account.MemCharacters);
			return list;
		}
		#endregion

		#region sessions
		public List<CServerSession> Sessions()
		{
			lock (MemLock)
			{
				return new List<CServerSession>(MemSessions.Values);
			}
		}

		// The session the character plays on, or null while it is offline.
		public CServerSession FindSession(CServerCharacter character_)
		{
			foreach (CServerSession session in Sessions())
			{
				if (session.MemCharacter == character_)
					return session;
			}
			return null;
		}

		private void Accept(object sender_, AsyncSocketAcceptEventArgs e_)
		{
			lock (MemLock)
			{
				MemSessions[e_.ClientSocket] = new CServerSession(e_.ClientSocket);
			}
		}

		private void Receive(object sender_, AsyncSocketReceiveEventArgs e_)
		{
			IAsyncSocketClient client = (IAsyncSocketClient)sender_;
			lock (MemLock)
			{
				CServerSession session;
				if (false == MemSessions.TryGetValue(client, out session))
				{
					session = new CServerSession(client);
					MemSessions[client] = session;
				}

				session.MemReceived.AddRange(new ArraySegment<byte>(e_.ReceiveByte, 0, e_.ReceiveByteSize));

				CNewMassage message;
				while (null != (message = FrmClient.CutFrame(session.MemReceived)))
				{
					MemDispatcher.Dispatch(session, message);
				}
			}
		}

		private void ClientClose(object sender_, AsyncSocketConnectionEventArgs e_)
		{
			IAsyncSocketClient client = (IAsyncSocketClient)sender_;
			lock (MemLock)
			{
				CServerSession session;
				if (false == MemSessions.TryGetValue(client, out session))
					return;

				MemSessions.Remove(client);
				MemDispatcher.LeaveWorld(session);
			}
		}

		private void ClientError(object sender_, AsyncSocketErrorEventArgs e_)
		{
			Log("connection error: " + e_.AsyncSocketException.Message);
		}
		#endregion

		public void Log(string text_)
		{
			lock (MemLog)
			{
				MemLog.Add(text_);
			}
			if (MemEcho)
				Console.WriteLine("[GameServer] " + text_);
		}
	}
}
