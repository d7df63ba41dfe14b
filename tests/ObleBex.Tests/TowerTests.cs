/*
 * Scripted client runs against an in-process game server check the infinity tower. Each test seeds
 * a hero, drives the login and tower windows through Enter, then matches the screen dumps that Run
 * returns and the hero's server-side state. Screen 0 is the dump before any command and screen n
 * the dump after the nth command, and the indices below depend on that.
 */
using System.Collections.Generic;
using GameServer;
using Xunit;

public class TowerTests
{
	// Logs in, opens the tower from the town and its entry window, starts the floor, then runs
	// commands_.
	static List<string> Enter(CHostRun run_, params string[] commands_)
	{
		// commands_ are appended after the three fixed clicks, so the caller's first command acts
		// on the floor that the Dungeon click has started.
		List<string> commands = CHostRun.LogIn(300, "click MainTopRightWin/Tower", "click InfinityTower_BackWin/Tower/EnterBtn",
			"click DungeonEnterWin/DungeonEnter/Dungeon");
		commands.AddRange(commands_);
		return run_.Run(commands.ToArray());
	}

	[Fact]
	public void A_floor_climbed_shows_its_result_and_leads_to_the_next_floor()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Climber");
			// A best floor of 2 opens the tower on floor 2; clearing that floor raises the value
			// to 3, which the next screen and the last asserts check.
			c.MemBestFloor = 2;
			int money = c.MemMoney;
			// A cleared zone pays this default, so the result shows 50 gold and the hero's money
			// ends 50 above its starting value.
			run.MemServer.MemDefaultZoneMoney = 50;
			// The hero fights on its own (Auto); the result's next button goes back to the town, to
			// the tower's next floor.
			List<string> screens = Enter(run, "wait 150", "click BattleTopRightWin/Panel/Auto", "wait 600",
				"click ClearWin/Clear/BoxGroup/Box/Box_Left", "wait 60", "click ClearWin/Clear/BoxGroup/Button/OK_Btn", "wait 300",
				"click ClearWin/Clear/CharGroup/Button/NextDungeonBtn", "wait 300");
			// result and next are counted from the end: result is the dump after the wait that
			// follows the OK, and next is the dump after the last wait.
			string tower = screens[5], entry = screens[6], result = screens[screens.Count - 3], next = screens[screens.Count - 1];
			Assert.True(tower.Contains("InfinityTower_BackWin]\n  Tower/Floor/text: 2\n  Tower/Reward/text: A healing potion\n"), run.MemLog);
			Assert.Contains("Dungeon_Info/Dungeon_Title: Tower floor 2", entry);
			Assert.Contains("Dungeon_Info/Battle_Count: 1", entry);
			Assert.True(result.Contains("Clear/CharGroup/Title/dungeonname: Tower floor 2"), run.MemLog);
			Assert.Contains("Clear/Result2/name: Dungeon cleared", result);
			Assert.Contains("Compensation/wingroup/Gold_Text: 50", result);
			Assert.Contains("InfinityTower_BackWin]\n  Tower/Floor/text: 3\n  Tower/Reward/text: A bag of iron ore\n", next);
			Assert.Contains("Dungeon_Info/Dungeon_Title: Tower floor 3", next);
			Assert.Equal(3, c.MemBestFloor);
			// Clears are counted per zone code, and a tower floor's code is the tower zone code
			// plus the floor number, here 2.
			Assert.Equal(1, c.MemClearedZones[run.MemServer.MemTowerZoneCode + 2]);
			Assert.Equal(money + 50, c.MemMoney);
			Assert.Equal(run.MemServer.MemTownZoneCode, c.MemZoneCode);
		}
	}

	[Fact]
	public void Without_satiation_the_floor_is_not_entered()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Climber");
			// With zero satiation the entry is refused: the popup shows, the entry window stays
			// open and the hero stays in the town.
			c.MemSatiation = 0;
			List<string> screens = Enter(run, "wait 10");
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("detail: You are too hungry to go in. Eat first."), run.MemLog);
			Assert.Contains("DungeonEnterWin", last);
			Assert.Equal(run.MemServer.MemTownZoneCode, c.MemZoneCode);
		}
	}
}
