/*
 * Drives a hosted client through dungeon runs against a local server: winning and being paid,
 * finding a world boss, losing with and without a bought revival, and sweeping a cleared dungeon
 * with a ticket. Each test seeds a hero and server settings directly, builds a command script,
 * then checks both the captured screens and the server-side character. Enter supplies the shared
 * start (login, map, dungeon cell, entry, going in alone) and appends the test's commands. Most
 * screens are read back from the end of the list, so adding or removing a command in a script
 * shifts which screen an index points to.
 */
using System.Collections.Generic;
using GameServer;
using Xunit;

public class DungeonTests
{
	/// <summary>
	/// Zone codes as keys of MemClearedZones: map cell 0 is shown as the Slime cave and cell 1 as
	/// the Troll den.
	/// </summary>
	const uint CAVE = 1001, DEN = 1002;
	/// <summary>
	/// The same code is put in the hero's bag and set as the server's MemSweepTicketCode, so the
	/// server recognises the held item as the ticket.
	/// </summary>
	const ushort SWEEP_TICKET = 10710;

	// Logs in, opens the dungeon map from the town, picks the dungeon of the page's cell_, enters it
	// alone, then runs commands_.
	static List<string> Enter(CHostRun run_, int cell_, params string[] commands_)
	{
		// cell_ is spliced into the button path, so 0 and 1 pick the first two dungeons on the
		// map's first page.
		List<string> commands = CHostRun.LogIn(300, "click MainTopRightWin/Dungeon", "wait 10",
			"click FieldFrontWin/FieldFront/DG_Gruop/DG0_" + cell_ + "/DG_Btn", "wait 10",
			"click DungeonEnterWin/DungeonEnter/Dungeon", "click DungeonSoldierRentalPopUpWin/DungeonSoldierRentalPopUp/Botton_In");
		commands.AddRange(commands_);
		return run_.Run(commands.ToArray());
	}

	static string First(List<string> screens_, string text_)
	{
		// Falls back to an empty string when no screen matches, so a following Contains assertion
		// fails instead of throwing on null.
		return screens_.Find(s => s.Contains(text_)) ?? string.Empty;
	}

	// The hero acts on its own (Auto) and fells the four slimes, one blow each; a chest, then the town.
	static readonly string[] WonToTown = { "wait 150", "click BattleTopRightWin/Panel/Auto", "wait 600",
		"click ClearWin/Clear/BoxGroup/Box/Box_Left", "wait 60", "click ClearWin/Clear/BoxGroup/Button/OK_Btn", "wait 300",
		"click ClearWin/Clear/CharGroup/Button/HomeBtn", "wait 300" };

	[Fact]
	public void A_won_battle_shows_the_rewards_the_server_gave()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			int money = c.MemMoney;
			// The server pays these defaults for a clear, so the result screen and the hero's
			// MemExp and MemMoney are checked against 30 and 50.
			run.MemServer.MemDefaultZoneExp = 30;
			run.MemServer.MemDefaultZoneMoney = 50;
			List<string> screens = Enter(run, 0, WonToTown);
			// Counting back over WonToTown: Count - 1 follows the last wait in the town, Count - 3
			// the wait after the chest's OK, and Count - 5 the wait after opening the left box.
			string entry = screens[8], chest = screens[screens.Count - 5], result = screens[screens.Count - 3], town = screens[screens.Count - 1];
			Assert.True(entry.Contains("DungeonEnter/Dungeon_Info/Dungeon_Title: Slime cave"), run.MemLog);
			Assert.True(chest.Contains("Clear/BoxGroup/Button/OK_Btn/Label: OK"), run.MemLog);
			Assert.Contains("Clear/Result2/name: Dungeon cleared", result);
			Assert.Contains("Clear/CharGroup/Title/dungeonname: Slime cave", result);
			Assert.Contains("Compensation/wingroup/Exp_Text: 30", result);
			Assert.Contains("Compensation/wingroup/Gold_Text: 50", result);
			Assert.Contains("Char_Info/CharGroup0/ExpText: 15%", result);
			Assert.Equal(30, c.MemExp);
			// A first clear records a count of 1 for the cave.
			Assert.Equal(1, c.MemClearedZones[CAVE]);
			Assert.Equal(money + 50, c.MemMoney);
			Assert.DoesNotContain("ClearWin", town);
			Assert.Equal(run.MemServer.MemTownZoneCode, c.MemZoneCode);
		}
	}

	[Fact]
	public void The_boss_that_a_won_battle_found_is_fought_in_the_same_run()
	{
		using (CHostRun run = new CHostRun())
		{
			run.AddHero("Hero");
			// The second battle's windows take the names of the first's; its pause window gives the fight up.
			List<string> commands = new List<string>(WonToTown);
			commands.AddRange(new string[] { "click FindWorldBossWin/FindWorldBoss/CharGroup/Button/EnterBtn",
				"click DungeonEnterWin/DungeonEnter/Dungeon", "click WorldBossSoldierRentalWin/WorldBossSoldierRental/Botton_In", "wait 200",
				"click BattleTopRightWin/Panel/Stop", "click Battle_Stop/Btn_X", "wait 100" });
			List<string> screens = Enter(run, 0, commands.ToArray());
			// The script ends with Stop, Btn_X and a wait, so Count - 3 is the screen right after
			// Stop, with the pause window open.
			string pause = screens[screens.Count - 3], result = screens[screens.Count - 1];
			// The cave's result sits at no fixed index once the boss commands follow, so it is
			// found by its text.
			Assert.True(First(screens, "Clear/Result2/name: Dungeon cleared").Contains("Title/dungeonname: Slime cave"), run.MemLog);
			Assert.True(pause.Contains("Anchor-Center/Battle_Stop]"), run.MemLog);
			Assert.Contains("Clear/CharGroup/LoseTitle/dungeonname: World boss", result);
			Assert.Contains("WorldBoss_Info/BossInfo/bossname: Stone giant", result);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void A_lost_battle_offers_the_revival_and_given_up_goes_back_to_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			c.MemClearedZones[CAVE] = 1;
			int money = c.MemMoney;
			// The trolls strike first and fell the hero; the revival window counts down 5 s.
			List<string> commands = new List<string> { "wait 100" };
			// Twelve give-up clicks spaced 20 apart, so one lands whenever the revival window
			// shows during its countdown.
			for (int i = 0; i < 12; ++i)
				commands.AddRange(new string[] { "wait 20", "click RevivalWin/GiveUp_Btn" });
			commands.AddRange(new string[] { "wait 100", "click ClearWin/Clear/CharGroup/Button/HomeBtn", "wait 300" });
			List<string> screens = Enter(run, 1, commands.ToArray());
			// Count - 3 is the screen after the wait that precedes HomeBtn, with the failed result
			// still open.
			string revival = First(screens, "RevivalWin]"), lost = screens[screens.Count - 3], town = screens[screens.Count - 1];
			Assert.True(revival.Contains("BackGround/Info_Text: Your party has fallen. Revive and fight on?"), run.MemLog);
			Assert.Contains("Clear/Result2/name2: Dungeon failed", lost);
			Assert.Contains("Clear/CharGroup/LoseTitle/dungeonname: Troll den", lost);
			Assert.DoesNotContain("ClearWin", town);
			Assert.Contains("MainTopRightWin", town);
			Assert.Equal(run.MemServer.MemTownZoneCode, c.MemZoneCode);
			// A loss records no clear of the den and, below, pays no gold.
			Assert.False(c.MemClearedZones.ContainsKey(DEN));
			Assert.Equal(money, c.MemMoney);
		}
	}

	[Fact]
	public void A_revival_bought_with_cash_fights_on_and_is_offered_once()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			c.MemClearedZones[CAVE] = 1;
			// 12 cash covers one revival at 5 (checked on the window below), leaving 7.
			c.MemCash = 12;
			// Revive whenever the window shows: the trolls fell the hero again, and then the battle is lost.
			List<string> commands = new List<string> { "wait 100" };
			// Revival_Btn is clicked at every chance, yet the cash drops only once, which is what
			// shows the revival is offered a single time.
			for (int i = 0; i < 16; ++i)
				commands.AddRange(new string[] { "wait 20", "click RevivalWin/Revival_Btn" });
			commands.Add("wait 200");
			List<string> screens = Enter(run, 1, commands.ToArray());
			string revival = First(screens, "RevivalWin]"), last = screens[screens.Count - 1];
			Assert.True(revival.Contains("Revival_Btn/Cash_Text: 5"), run.MemLog);
			Assert.Contains("Clear/Result2/name2: Dungeon failed", last);
			Assert.Equal(7, c.MemCash);
		}
	}

	[Fact]
	public void Sweeping_a_cleared_dungeon_uses_a_ticket_and_shows_the_sweep_reward()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			c.MemClearedZones[CAVE] = 1;
			c.AddItem(SWEEP_TICKET, 2);
			int money = c.MemMoney;
			run.MemServer.MemSweepTicketCode = SWEEP_TICKET;
			run.MemServer.MemDefaultZoneExp = 30;
			run.MemServer.MemDefaultZoneMoney = 50;
			// Uses the entry window's sweep button instead of Enter, so the hero never goes into
			// the battle.
			List<string> screens = run.Run(CHostRun.LogIn(300, "click MainTopRightWin/Dungeon", "wait 10",
				"click FieldFrontWin/FieldFront/DG_Gruop/DG0_0/DG_Btn", "wait 10",
				"click DungeonEnterWin/DungeonEnter/Item_Info/SweepGroup/BtnOne", "click PopupWin/PopUp/Type_1/btn_ok", "wait 200").ToArray());
			string entry = screens[8], confirm = screens[9], reward = screens[11];
			Assert.True(entry.Contains("SweepGroup/TicketCnt:  x2"), run.MemLog);
			Assert.Contains("SweepGroup/Count: Sweeps left: 2 / 3", entry);
			Assert.Contains("PopUp/Type_1/detail: Sweep 1 times?", confirm);
			Assert.Contains("DGSweepRewardWin", reward);
			Assert.Contains("DGName: Slime cave", reward);
			Assert.Contains("Gold: 50", reward);
			Assert.Contains("Exp: 30", reward);
			Assert.Contains("SweepGroup/TicketCnt:  x1", reward);
			Assert.Equal(money + 50, c.MemMoney);
			// A sweep counts as a clear, raising the cave's count from 1 to 2.
			Assert.Equal(2, c.MemClearedZones[CAVE]);
			// Two tickets were held and one sweep uses one.
			Assert.Equal(1, c.FindItemByCode(SWEEP_TICKET).MemCount);
		}
	}
}
