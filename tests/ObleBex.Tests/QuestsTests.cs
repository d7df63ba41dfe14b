/*
 * Checks the quest chase window and the achievement windows. Quests and achievements are set on
 * the server, the tabs list them, and reward buttons pay gold and move an achievement to the
 * reward state. Other checks cover the daily bonus and the main chain that starts the next
 * achievement. Some tests build one character by hand. Others load the shipped World.txt, whose
 * achievements a character made afterwards receives, and Reached marks one of them as reached.
 * Screens are read either by index from the start of the run or from its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using Xunit;

public class QuestsTests
{
	/// <summary>
	/// Chooses the first channel and logs in as tester, the account name the characters here are
	/// made under.
	/// </summary>
	const string Channel = "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0";
	const string TypeId = "type GUI_LoginWin/GUI_Login/Login/Login_ID tester";
	const string Ok = "click GUI_LoginWin/GUI_Login/Login/OK";
	const string Achievement = "AchievementWin/Achievement/";

	[Fact]
	public void A_held_quest_shows_in_the_chase_window_and_a_reached_achievement_pays_its_reward()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Veteran", 1);
			// Today's attendance is already taken, so no attendance window covers the town.
			c.MemLastAttendance = DateTime.Now;
			// Quest 1 has its first counter at 2, shown as "(2/5)" in the chase window.
			c.AddQuest(1).MemProgress[0] = 2;
			// Achievement 1 is already reached, and its 500 matches the gold its reward button
			// pays below; 201 stays in progress.
			CServerAchievement reached = c.AddAchievement(1, (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS, 1, 500);
			c.AddAchievement(201, (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS, 1, 300);

			List<string> screens = run.Run(Channel, TypeId, Ok, "wait 250",
				"click MainTopLeftWin/QuestChase",
				"click QuestChaseWin/QuestChase/Cancle_Btn",
				"click MainTopLeftWin/Achievement",
				"click " + Achievement + "Tab_Group/Ing_Tab",
				"click " + Achievement + "ScrollGroup/Ing_Scroll_Group/Ing_Scroll/Grid/Item0/RewardBtn",
				"wait 10");

			// Screens 0 to 4 are the start and the login, so the chase window is screen 5, its
			// closing is 6 and the main tab is 8.
			string chase = screens[5];
			Assert.True(chase.Contains("QuestChase/Title: [Elder] Slime hunt"), run.MemLog);
			Assert.Contains("QuestChase/Color_Text: Defeat slimes (2/5)", chase);
			Assert.Contains("QuestChase/Slot1/Slot1_Text: Gold 200", chase);
			Assert.Contains("QuestChase/Slot2/Slot2_Text: Potion x1", chase);
			Assert.DoesNotContain("QuestChaseWin", screens[6]);
			Assert.Contains("Ing_Scroll/Grid/Item0/Name: Slime slayer", screens[8]);

			string last = screens[screens.Count - 1];
			// 1,000 + 500 = 1,500, and the reached achievement moves to the reward state.
			Assert.True(last.Contains("TopMenu/Gold/Value: 1,500"), run.MemLog);
			Assert.Contains("Popup/Popup1/Text: You got 500 gold.", last);
			Assert.Equal(1500, c.MemMoney);
			Assert.Equal((byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD, reached.MemStatus);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void A_new_character_sees_the_achievements_of_the_shipped_world_and_closes_them()
	{
		using (CHostRun run = new CHostRun())
		{
			run.MemServer.LoadWorld(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "World.txt"));
			// A new hero has not checked in, so the attendance window is closed first; the
			// achievements then open on the daily tab.
			List<string> screens = run.Run(CHostRun.NewHero("Hero", 300, "click AttendanceWin/Attendance/Btn", "wait 20",
				"click MainTopLeftWin/Achievement", "click " + Achievement + "Tab_Group/Ing_Tab", "click MainStatusWin/Panel/BackBtn").ToArray());

			// daily follows the click on Achievement, main follows the main tab, and the last
			// screen follows the Back button.
			string daily = screens[screens.Count - 3], main = screens[screens.Count - 2];
			Assert.True(daily.Contains("Item0/Name: Daily hunt\n  Achievement/ScrollGroup/OneDay/OneDay_Scroll/Grid/Item0/Goal: 0 / 3"), run.MemLog);
			Assert.Contains("Item0/Name: Slime slayer\n  Achievement/ScrollGroup/Ing_Scroll_Group/Ing_Scroll/Grid/Item0/Goal: 0 / 10", main);
			Assert.DoesNotContain("AchievementWin", screens[screens.Count - 1]);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void The_achievements_open_without_a_daily_bonus_achievement()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Veteran", 1);
			c.MemLastAttendance = DateTime.Now;
			// Only a main achievement is given, so the window opens with nothing in its daily
			// list; Escape closes it.
			c.AddAchievement(1, (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS, 1, 500);

			List<string> screens = run.Run(CHostRun.LogIn(250, "click MainTopLeftWin/Achievement",
				"click " + Achievement + "Tab_Group/Ing_Tab", "key Escape").ToArray());

			Assert.True(screens[screens.Count - 2].Contains("Ing_Scroll/Grid/Item0/Name: Slime slayer"), run.MemLog);
			Assert.DoesNotContain("AchievementWin", screens[screens.Count - 1]);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	// account tester's warrior of the shipped world, the attendance done, with its achievement code_ reached.
	static CServerCharacter Reached(CHostRun run_, ushort code_, uint value_)
	{
		run_.MemServer.LoadWorld(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "World.txt"));
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Veteran", 1);
		c.MemLastAttendance = DateTime.Now;
		// The character is made after the world loads, so it holds the world's achievements. code_
		// must be among them, or Find returns null and the next line throws.
		CServerAchievement reached = c.MemAchievements.Find(p => p.MemCode == code_);
		reached.MemStatus = (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS;
		reached.MemValue = value_;
		return c;
	}

	[Fact]
	public void The_daily_bonus_is_claimed_once_the_last_daily_achievement_is_rewarded()
	{
		using (CHostRun run = new CHostRun())
		{
			// Daily hunt at 3 of 3 is ready for its reward.
			CServerCharacter c = Reached(run, 101, 3);
			List<string> screens = run.Run(CHostRun.LogIn(300, "click MainTopLeftWin/Achievement",
				"click " + Achievement + "ScrollGroup/OneDay/OneDay_Info/OK_Btn", "wait 10",
				"click " + Achievement + "ScrollGroup/OneDay/OneDay_Scroll/Grid/Item0/RewardBtn", "wait 10",
				"click AchievementPopupWin/Popup/Popup1/OK_Btn",
				"click " + Achievement + "ScrollGroup/OneDay/OneDay_Info/OK_Btn", "wait 10").ToArray());

			// Pressing the bonus button before the daily reward is taken leaves the gold at 1,000.
			Assert.True(screens[7].Contains("TopMenu/Gold/Value: 1,000"), run.MemLog);
			string last = screens[screens.Count - 1];
			// The 400 gained is the daily achievement's reward plus the 300 bonus named in the
			// last popup. The bonus itself is achievement 201, which ends in the reward state.
			Assert.True(last.Contains("TopMenu/Gold/Value: 1,400"), run.MemLog);
			Assert.Contains("Popup/Popup1/Text: You got 300 gold.", last);
			Assert.Contains("OneDay_Info/Complete/Text: Claimed", last);
			Assert.Equal((byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD, c.MemAchievements.Find(p => p.MemCode == 201).MemStatus);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void A_rewarded_main_achievement_starts_its_next_and_a_clear_counts_toward_it()
	{
		using (CHostRun run = new CHostRun())
		{
			// Slime slayer at 10 of 10; rewarding it starts Slime bane at 0 of 50, shown on screen
			// 8 after the wait.
			Reached(run, 1, 10);
			List<string> screens = run.Run(CHostRun.LogIn(300, "click MainTopLeftWin/Achievement", "click " + Achievement + "Tab_Group/Ing_Tab",
				"click " + Achievement + "ScrollGroup/Ing_Scroll_Group/Ing_Scroll/Grid/Item0/RewardBtn", "wait 10",
				"click AchievementPopupWin/Popup/Popup1/OK_Btn", "click MainStatusWin/Panel/BackBtn",
				"click MainTopRightWin/Dungeon", "wait 10", "click FieldFrontWin/FieldFront/DG_Gruop/DG0_0/DG_Btn", "wait 10",
				"click DungeonEnterWin/DungeonEnter/Dungeon", "click DungeonSoldierRentalPopUpWin/DungeonSoldierRentalPopUp/Botton_In",
				"wait 150", "click BattleTopRightWin/Panel/Auto", "wait 1500", "click ClearWin/Clear/BoxGroup/Box/Box_Left", "wait 60",
				"click ClearWin/Clear/BoxGroup/Button/OK_Btn", "wait 300", "click ClearWin/Clear/CharGroup/Button/HomeBtn", "wait 300",
				"click MainTopLeftWin/Achievement", "click " + Achievement + "Tab_Group/Ing_Tab").ToArray());

			Assert.True(screens[8].Contains("Ing_Scroll/Grid/Item0/Name: Slime bane\n  Achievement/ScrollGroup/Ing_Scroll_Group/Ing_Scroll/Grid/Item0/Goal: 0 / 50"), run.MemLog);
			// One dungeon cleared on Auto counts toward the new achievement, 1 of 50.
			Assert.True(screens[screens.Count - 1].Contains("Item0/Name: Slime bane\n  Achievement/ScrollGroup/Ing_Scroll_Group/Ing_Scroll/Grid/Item0/Goal: 1 / 50"), run.MemLog);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}
}
