using System.Collections.Generic;
using GameServer;
using Xunit;

public class TowerTests
{
	// An account whose character goes straight to the town, without the attendance window.
	static CServerCharacter Seed(CHostRun run_)
	{
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Climber", 1);
		c.MemLastAttendance = System.DateTime.Now;
		return c;
	}

	// Logs in, opens the tower from the town and its entry window, starts, then runs commands_.
	static List<string> Enter(CHostRun run_, params string[] commands_)
	{
		List<string> commands = new List<string> { "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0",
			"type GUI_LoginWin/GUI_Login/Login/Login_ID tester", "click GUI_LoginWin/GUI_Login/Login/OK", "wait 300",
			"click MainTopRightWin/Tower", "click InfinityTower_BackWin/Tower/EnterBtn",
			"click DungeonEnterWin/DungeonEnter/Dungeon", "wait 300" };
		commands.AddRange(commands_);
		return run_.Run(commands.ToArray());
	}

	[Fact]
	public void The_floor_to_climb_is_shown_with_its_reward_and_entered_on_the_server()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = Seed(run);
			c.MemBestFloor = 2;
			List<string> screens = Enter(run);
			string tower = screens[5], entry = screens[6], fight = screens[8];
			Assert.True(tower.Contains("InfinityTower_BackWin]\n  Tower/Floor/text: 2\n  Tower/Reward/text: A healing potion\n"), run.MemLog);
			Assert.Contains("Dungeon_Info/Dungeon_Title: Tower floor 2", entry);
			Assert.Contains("Dungeon_Info/Battle_Count: 1", entry);
			Assert.Contains("BattleCenterWin", fight);
			Assert.Equal(run.MemServer.MemTowerZoneCode + 2, c.MemZoneCode);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void Without_satiation_the_floor_is_not_entered()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = Seed(run);
			c.MemSatiation = 0;
			List<string> screens = Enter(run);
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("detail: You are too hungry to go in. Eat first."), run.MemLog);
			Assert.Contains("DungeonEnterWin", last);
			Assert.Equal(run.MemServer.MemTownZoneCode, c.MemZoneCode);
		}
	}
}
