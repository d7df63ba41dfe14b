/*
 * Checks how another player's details reach the viewer. A second client host logs Carol in on its
 * own thread. Meanwhile the main host, as Hero, finds her through the whisper choice, the friend
 * list's chat and her name in the whisper tab, then opens her lobby, her soldiers and a skill
 * tooltip. A second test opens the titles window's honor reward table. Screen n is the dump after
 * the nth command.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using Xunit;

public class UserInfoTests
{
	const string Channel = "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0";
	const string Ok = "click GUI_LoginWin/GUI_Login/Login/OK";
	// Until the town's entry steps let the menus take touches.
	const string ToTown = "wait 300";
	const string Inventory = "FriendInventoryWin/Inventory/";
	// Frames for a server's answer to arrive.
	const string Reply = "wait 10";

	[Fact]
	public void Another_players_name_in_the_chat_shows_their_level_lobby_and_gear()
	{
		// carolRun logs in to run's server, which is where Carol's account is added, so both
		// sessions see the same characters.
		using (CHostRun run = new CHostRun())
		using (CHostRun carolRun = CHostRun.Beside(run))
		{
			// Hero and Carol (a level 3 Warrior with her sword on and a Squire in her team), friends,
			// both attended today.
			CServerCharacter hero = run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Hero", 1);
			CServerCharacter carol = run.MemServer.AddCharacter(run.MemServer.AddAccount("carol"), "Carol", 1);
			// The friendship is set on both sides: the whisper choice lists online friends, and
			// the friend list's chat button opens the whisper.
			hero.MemFriends.Add(carol.MemCharPk);
			carol.MemFriends.Add(hero.MemCharPk);
			hero.MemLastAttendance = DateTime.Now;
			carol.MemLastAttendance = DateTime.Now;
			carol.MemLevel = 3;
			// The part set to 1 wears the sword, and team slot 1 puts the Squire in her team; both
			// show up in her gear and lobby screens.
			carol.AddItem(1200).MemEquipPart = 1;
			carol.AddCard(3001).MemSlot = 1;

			// Carol's session runs on its own thread so that she is online while Hero's script
			// runs. Her long last wait keeps her in, and Join below waits for her run to end
			// before the asserts.
			Thread online = new Thread(() => carolRun.Run(Channel, "type GUI_LoginWin/GUI_Login/Login/Login_ID carol", Ok, ToTown, "wait 800"));
			online.Start();
			List<string> screens = run.Run(Channel, "type GUI_LoginWin/GUI_Login/Login/Login_ID tester", Ok, ToTown,
				"click MainTopLeftWin/Chatting",
				"click ChattingWin/Chat_InputText_WisperId",
				"click ChattingWin/DropBox/Wisper",
				Reply,
				"click UserInfoGroupWin/UserInfoGroup/CloseBtn",
				"click ChattingWin/CloseBtn",
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Friend",
				"click FreindListWin/FriendList/scroll/Friend_Scroll/Item0/bar0/Btn_Chat",
				"type ChattingWin/Chat_InputText_WisperText Psst",
				"submit ChattingWin/Chat_InputText_WisperText",
				Reply,
				"click ChattingWin/scrollSecret/Chat_Scroll/Chat_Grid/Item0/ID",
				Reply,
				"click InfoPopupWin/Buttons/InfoBtn",
				"wait 20",
				"click FriendLobbyWin/Lobby/FriendSolInfo_Btn",
				Reply,
				"click " + Inventory + "MyPlayerPopUp/SkillOne/Skill_0",
				"click " + Inventory + "MyPlayerPopUp/box");
			online.Join();
			// Screen 4 is the town after the four login steps, and the offsets below count Hero's
			// later commands from it; for example, town + 4 is the Reply after the whisper choice.
			int town = 4;

			// The whisper choice lists the friends online.
			Assert.True(screens[town + 4].Contains("UserInfoGroup/Scroll/Item0/Nick: Carol"), run.MemLog);
			Assert.Contains("UserInfoGroup/Scroll/Item0/Level: Lv.3", screens[town + 4]);
			Assert.Contains("UserInfoGroup/Count/Count_Text: 1 / 50", screens[town + 4]);
			Assert.DoesNotContain("UserInfoGroupWin", screens[town + 5]);
			// Carol's name in the whisper tab: her level from the server.
			Assert.Contains("[UI Root/Camera_0/Anchor-Center/InfoPopupWin]\n  Level: 3\n  NickName: Carol", screens[town + 13]);
			// Her lobby, then her gear and soldiers.
			string lobby = screens[town + 15];
			Assert.Contains("Lobby/myinfo/name: Carol", lobby);
			Assert.Contains("Lobby/soldierinfo0/name: Squire", lobby);
			string gear = screens[town + 17];
			Assert.Contains("Panel/Title: Friend's soldiers", gear);
			Assert.Contains("Inventory/Center/Info/name: [FFE4BC]Lv.3 [FFFFFF]Carol", gear);
			Assert.Contains("Inventory/MyPlayerPopUp/Info2/Job/Value: Warrior", gear);
			Assert.Contains("Inventory/SoldierScroll/Scroll View/Grid/Item0/Slot0/ptext: In team", gear);
			// A skill's tooltip, closed by the backdrop.
			Assert.Contains("Type_ToolTip/name: Warrior skill 1", screens[town + 18]);
			Assert.DoesNotContain("ToolTipWin", screens[town + 19]);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void The_titles_window_shows_the_honor_rewards()
	{
		using (CHostRun run = new CHostRun())
		{
			// Only the hero is needed, with attendance set to now; the three clicks open the
			// titles window, open its reward table and close the table.
			run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Hero", 1).MemLastAttendance = DateTime.Now;
			List<string> screens = run.Run(Channel, "type GUI_LoginWin/GUI_Login/Login/Login_ID tester", Ok, "wait 200",
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Title",
				"click TitleInfoWin/Info/Rwd_Info_Btn",
				"click FameInfoPopUp/OK_Btn");
			// The table is the second dump from the end; the last dump, taken after its OK, must
			// no longer contain the popup.
			string table = screens[screens.Count - 2];
			Assert.True(table.Contains("TitleBG/Text: Honor rewards"), run.MemLog);
			Assert.Contains("Scroll/Grid/Item0/Fame: 100", table);
			Assert.Contains("Scroll/Grid/Item0/Ability: Attack +1", table);
			Assert.Contains("Scroll/Grid/Item1/Fame: 500", table);
			Assert.DoesNotContain("FameInfoPopUp", screens[screens.Count - 1]);
		}
	}
}
