/*
 * Checks the notices shown over other windows. During a dungeon won on Auto, a level-up text and
 * an achievement banner appear, and back in the town the world-boss window appears. Then the event
 * info pages through the server's events and the mission rewards popup pays a reached reward. Town
 * puts LogIn before the commands. First picks the earliest screen holding a text, because a timed
 * notice can land on any of several screens.
 */
using System.Collections.Generic;
using GameServer;
using Xunit;

public class NoticesTests
{
	// Logs in, waits for the town to take touches, then runs commands_.
	static List<string> Town(CHostRun run_, params string[] commands_)
	{
		return run_.Run(CHostRun.LogIn(300, commands_).ToArray());
	}

	/// <summary>
	/// Returns the earliest screen that contains text_, or an empty string when none does, so a
	/// Contains check on the result fails rather than throwing on null.
	/// </summary>
	static string First(List<string> screens_, string text_)
	{
		return screens_.Find(s => s.Contains(text_)) ?? string.Empty;
	}

	[Fact]
	public void A_won_dungeon_shows_the_level_up_and_the_achievement_it_reached_and_back_in_the_town_the_boss_it_found()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			// The exp a clear gives is made equal to a level's exp, so the single dungeon below
			// takes the hero from level 1 to 2.
			run.MemServer.MemDefaultZoneExp = run.MemServer.MemLevelExp;
			// Daily hunt (101) starts at 2 of its goal of 3, so one more count from the dungeon
			// reaches the goal, raising the banner and setting the success status.
			CServerAchievement hunt = c.AddAchievement(101, (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS, 1, 100);
			hunt.MemValue = 2;
			hunt.MemClearGoal = 3;
			// The hero fells the slimes on its own (Auto); the level-up notice and the achievement
			// banner show for a few seconds, so the battle is watched a second at a time.
			List<string> commands = new List<string> { "click MainTopRightWin/Dungeon", "wait 10",
				"click FieldFrontWin/FieldFront/DG_Gruop/DG0_0/DG_Btn", "wait 10", "click DungeonEnterWin/DungeonEnter/Dungeon",
				"click DungeonSoldierRentalPopUpWin/DungeonSoldierRentalPopUp/Botton_In", "wait 150", "click BattleTopRightWin/Panel/Auto" };
			// Twenty waits of 30 each give a screen apiece, so short-lived notices fall on some
			// screen that First can search.
			for (int i = 0; i < 20; ++i)
				commands.Add("wait 30");
			commands.AddRange(new string[] { "click ClearWin/Clear/BoxGroup/Box/Box_Left", "wait 60", "click ClearWin/Clear/BoxGroup/Button/OK_Btn",
				"wait 300", "click ClearWin/Clear/CharGroup/Button/HomeBtn", "wait 300", "click FindWorldBossWin/FindWorldBoss/CharGroup/Button/OkBtn", "wait 5" });
			List<string> screens = Town(run, commands.ToArray());
			// town is the screen after the wait that follows HomeBtn, with the world-boss window
			// open; later comes after its OK button and a short wait.
			string town = screens[screens.Count - 3], later = screens[screens.Count - 1];
			Assert.True(First(screens, "LevelUpTextWin").Contains("LevelUpTextWin]\n  Text: Level up!"), run.MemLog);
			Assert.True(First(screens, "AchievementNoticeWin").Contains("AchievementNoticeWin]\n  Achievement/Text: Daily hunt\n  Achievement/TitleText: Achievement reached!"), run.MemLog);
			Assert.True(town.Contains("MyInfo/Level: 2"), run.MemLog);
			Assert.Contains("FindWorldBoss/name: Stone giant", town);
			Assert.Contains("FindWorldBoss/level: Lv.2", town);
			Assert.Contains("FindWorldBoss/BossHp/text: 200/200", town);
			Assert.DoesNotContain("FindWorldBossWin", later);
			Assert.Equal(2, c.MemLevel);
			// The boss that was found gets a room on the server owned by this hero.
			Assert.Equal(c, run.MemServer.MemBossRooms[0].MemOwner);
			Assert.Equal((byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS, hunt.MemStatus);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void The_event_info_pages_through_the_servers_events_and_a_reached_mission_reward_is_taken()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			// Two events give two pages: "Page: 1 / 2" first, then "2 / 2" after the Next button.
			run.MemServer.MemGameEvents.Add(new _stGameEvent { Title = "Double gold", TermText = "All week", Content = "Slimes drop twice the gold." });
			run.MemServer.MemGameEvents.Add(new _stGameEvent { Title = "Boss rush", TermText = "Weekend", Content = "Bosses come out more often." });
			// Reward 91 has state 1, reached but not taken, which lights the tab's New mark; 92
			// has state 0, not reached.
			c.MemSpecialRewards.Add(new _stSpesialReward { pk = 91, code = 1, state = 1 });
			c.MemSpecialRewards.Add(new _stSpesialReward { pk = 92, code = 2, state = 0 });
			List<string> screens = Town(run, "click MainTopRightWin/EventInfo", "wait 10", "click EventInfoPopUpWin/NextBtn",
				"click EventInfoPopUpWin/CloseBtn", "click MainTopRightWin/Mission", "click MissionRewardPopUpWin/Scroll/Grid/Item0/OK_Reward",
				"wait 10", "click PopupWin/PopUp/Type_1/btn_ok", "click MissionRewardPopUpWin/OK_Btn");
			// first is screen 6, the wait after EventInfo, so the start and the login fill screens
			// 0 to 4; each later command adds one screen.
			string first = screens[6], second = screens[7], closed = screens[8], missions = screens[9], taken = screens[11], last = screens[13];
			Assert.True(first.Contains("EventInfoPopUpWin]\n  Title: Double gold\n  Term: All week\n  Content: Slimes drop twice the gold.\n  Page: 1 / 2"), run.MemLog);
			Assert.Contains("Title: Boss rush", second);
			Assert.Contains("Page: 2 / 2", second);
			Assert.DoesNotContain("EventInfoPopUpWin", closed);
			Assert.True(missions.Contains("Scroll/Grid/Item0/Text: Play for 10 minutes"), run.MemLog);
			Assert.Contains("Scroll/Grid/Item0/ItemCnt00: 3", missions);
			Assert.Contains("Scroll/Grid/Item1/Text: Play for 30 minutes", missions);
			Assert.Contains("Tap0/New: 1", missions);
			Assert.Contains("PopUp/Type_1/detail: The reward was received.", taken);
			Assert.DoesNotContain("Tap0/New", taken);
			Assert.DoesNotContain("MissionRewardPopUpWin", last);
			// Taking the reward moves 91 from state 1 to 2 and leaves 92 at 0.
			Assert.Equal(2, c.MemSpecialRewards[0].state);
			Assert.Equal(0, c.MemSpecialRewards[1].state);
		}
	}
}
