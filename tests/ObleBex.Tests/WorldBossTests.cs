/*
 * Checks the world boss flow from the room list to the town. Seed puts a character and a boss room
 * it owns on the server, and OpenRooms logs in and opens the room list. Each test then picks the
 * room, enters and starts the fight, or is refused, and matches both the dumps and the room's
 * server state. Screen n is the dump after the nth command, so the room list is screen 6 and Row,
 * Enter and Fight are commands 7 to 9.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class WorldBossTests
{
	const string Row = "click WorldBossWin/WorldBoss/Scroll/Item0/OkBtn";
	const string Enter = "click DungeonEnterWin/DungeonEnter/Dungeon";
	const string Fight = "click WorldBossSoldierRentalWin/WorldBossSoldierRental/Botton_In";

	// An account whose character goes straight to the town, with a boss room of its own.
	static CServerBossRoom Seed(CHostRun run_, int hp_)
	{
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Veteran", 1);
		c.MemLastAttendance = DateTime.Now;
		// The room gets the next serial from CGameServer and the seeded character as its owner.
		// hp_ fills both the current and the maximum hp, so a test that wants a worn boss raises
		// MemMaxHp afterwards.
		CServerBossRoom room = new CServerBossRoom();
		room.MemSerial = CGameServer.NextBossSerial();
		room.MemOwner = c;
		room.MemHp = room.MemMaxHp = hp_;
		// The room ends 30 minutes from now, so once the first seconds pass the list shows 00:29:,
		// which the first test matches without the seconds.
		room.MemEndTime = DateTime.Now.AddMinutes(30).Ticks;
		run_.MemServer.MemBossRooms.Add(room);
		return room;
	}

	// Logs in, waits for the town to take touches and opens the world boss rooms, then runs commands_.
	static List<string> OpenRooms(CHostRun run_, params string[] commands_)
	{
		// The login and the room list's click come before commands_, so a test's first command
		// acts on the open list.
		List<string> commands = CHostRun.LogIn(300, "click MainTopRightWin/WorldBoss", "wait 10");
		commands.AddRange(commands_);
		return run_.Run(commands.ToArray());
	}

	[Fact]
	public void A_boss_room_is_listed_entered_and_won_its_rewards_shown_and_taken_back_to_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			// A boss that others have worn down to 50 of its 200; the battle's auto fights it.
			CServerBossRoom room = Seed(run, 50);
			// A maximum of 200 over hp 50 gives the list's 50/200. The auto fight deals the 50
			// that are left, so the result reads 0/200 and the account damage 50.
			room.MemMaxHp = 200;
			List<string> screens = OpenRooms(run, Row, Enter, Fight, "wait 200", "click BattleTopRightWin/Panel/Auto", "wait 500",
				"click ClearWin/Clear/CharGroup/WorldBoss_Info/BossInfo/Recordbtn", "click WorldBoss_PopupWin/WorldBoss_Popup/OK_Btn",
				"click ClearWin/Clear/CharGroup/WorldBossButton/WorldBossRewardBtn", "click WorldBossRewardWin/Reward/OkBtn", "wait 300");
			// The indices follow the command list: 8 is after Enter, 12 after the battle's wait,
			// 13 after the record button, 15 after the reward button and 17 after the last wait.
			string rooms = screens[6], entry = screens[8], result = screens[12], record = screens[13], reward = screens[15], town = screens[17];
			Assert.True(rooms.Contains("WorldBoss/Scroll/Item0/bossname: Stone giant"), run.MemLog);
			Assert.Contains("WorldBoss/Scroll/Item0/BossHp/text: 50/200", rooms);
			Assert.Contains("WorldBoss/Scroll/Item0/username: Veteran", rooms);
			Assert.Contains("WorldBoss/Scroll/Item0/time: 00:29:", rooms);
			Assert.Contains("DungeonEnter/WorldBoss_Info/BossName: Stone giant", entry);
			Assert.True(result.Contains("WorldBoss_Info/BossInfo/finished: Veteran felled the boss."), run.MemLog);
			Assert.Contains("WorldBoss_Info/BossInfo/BossHp/text: 0/200", result);
			Assert.Contains("WorldBoss_Info/BossInfo/accountdamage/value: 50", result);
			Assert.Contains("WorldBoss_Info/Reward/wingroup/joinreward/name: Fighter", result);
			Assert.Contains("WorldBoss_Popup/Scroll/Item0/name: Veteran", record);
			Assert.Contains("WorldBoss_Popup/Scroll/Item0/accuntdamage2: 50", record);
			Assert.Contains("WorldBossRewardWin]\n  Reward/Slot0/Name: 1000", reward);
			// The reward of 1000 raises the gold shown from 1,000 to 2,000; the refused test below
			// shows 1,000 unchanged.
			Assert.Contains("TopMenu/Gold/Value: 2,000", town);
			Assert.Contains("MainTopRightWin", town);
			Assert.Equal(0, room.MemHp);
			// The owner's key in MemRewarded marks the reward as taken.
			Assert.Contains(room.MemOwner.MemCharPk, room.MemRewarded);
			Assert.Empty(room.MemInside);
			Assert.Equal(run.MemServer.MemTownZoneCode, room.MemOwner.MemZoneCode);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void A_reward_the_server_refuses_shows_that_there_is_none_and_its_OK_still_leads_to_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerBossRoom room = Seed(run, 50);
			// Seeding the owner as already rewarded makes the server refuse the reward, so a popup
			// comes up instead of the reward window.
			room.MemRewarded.Add(room.MemOwner.MemCharPk);
			List<string> screens = OpenRooms(run, Row, Enter, Fight, "wait 200", "click BattleTopRightWin/Panel/Auto", "wait 500",
				"click ClearWin/Clear/CharGroup/WorldBossButton/WorldBossRewardBtn", "click PopupWin/PopUp/Type_1/btn_ok", "wait 300");
			// Without the record steps, the reward button is command 13 and the wait after the
			// popup's OK is command 15.
			string popup = screens[13], town = screens[15];
			Assert.True(popup.Contains("PopUp/Type_1/detail: There is no reward."), run.MemLog);
			Assert.DoesNotContain("WorldBossRewardWin", popup);
			Assert.Contains("MainTopRightWin", town);
			Assert.DoesNotContain("PopupWin", town);
			Assert.Contains("TopMenu/Gold/Value: 1,000", town);
			Assert.Equal(run.MemServer.MemTownZoneCode, room.MemOwner.MemZoneCode);
		}
	}

	[Fact]
	public void A_fight_given_up_shows_the_boss_still_standing_and_leads_back_to_the_rooms()
	{
		using (CHostRun run = new CHostRun())
		{
			// The boss starts at full hp, 200/200, and the result must still show it untouched
			// after the fight is given up.
			CServerBossRoom room = Seed(run, 200);
			// Without auto the player's turn waits; the pause window gives the fight up.
			List<string> screens = OpenRooms(run, Row, Enter, Fight, "wait 200",
				"click BattleTopRightWin/Panel/Stop", "click Battle_Stop/Btn_X", "wait 100",
				"click ClearWin/Clear/CharGroup/WorldBossButton/WorldBossOkBtn", "wait 300");
			// The result is the dump after the wait that follows the pause window's button, and
			// back is the dump after the last wait.
			string result = screens[13], back = screens[15];
			Assert.True(result.Contains("Clear/CharGroup/LoseTitle/dungeonname: World boss"), run.MemLog);
			Assert.Contains("WorldBoss_Info/BossInfo/BossHp/text: 200/200", result);
			Assert.Contains("WorldBoss_Info/Reward/losegroup/name: The boss still stands.", result);
			Assert.Contains("MainTopRightWin", back);
			Assert.Contains("WorldBoss/Scroll/Item0/bossname: Stone giant", back);
			Assert.Empty(room.MemInside);
			Assert.False(room.MemFinished);
			Assert.Equal(run.MemServer.MemTownZoneCode, room.MemOwner.MemZoneCode);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void Without_a_battle_key_the_fight_is_refused_and_nothing_is_asked()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerBossRoom room = Seed(run, 200);
			// Zero battle power is the no-key case: the refusal popup shows, and neither the
			// rental window nor the loading window opens.
			room.MemOwner.MemBattlePower = 0;
			List<string> screens = OpenRooms(run, Row, Enter, Fight, "wait 30");
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("PopUp/Type_1/detail: No battle keys left."), run.MemLog);
			Assert.DoesNotContain("WorldBossSoldierRentalWin", last);
			Assert.DoesNotContain("GUI_LoadWin", last);
			Assert.Equal(run.MemServer.MemTownZoneCode, room.MemOwner.MemZoneCode);
		}
	}
}
