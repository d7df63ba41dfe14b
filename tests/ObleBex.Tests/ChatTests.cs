/*
 * Checks chat end to end with two clients on one in-process server. Hero's host runs the test's
 * script while Buddy's host, on another thread, logs in and idles in the town, and the last screen
 * of each is compared. A third case uses Hero alone and also reads the server's log to show that a
 * whisper with no target never reaches it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using Xunit;

public class ChatTests
{
	const string Channel = "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0";
	const string Ok = "click GUI_LoginWin/GUI_Login/Login/OK";
	// Until the town's entry steps let the menus take touches.
	const string ToTown = "wait 300";
	const string ChatInput = "ChattingWin/Chat_InputText_WisperText";

	// Hero (account tester) and Buddy (account other), friends, both in the town and attended today
	// (so that no attendance window holds the town's entry steps).
	static void Seed(CGameServer server_)
	{
		CServerCharacter hero = server_.AddCharacter(server_.AddAccount("tester"), "Hero", 1);
		CServerCharacter buddy = server_.AddCharacter(server_.AddAccount("other"), "Buddy", 2);
		// Friendship is recorded on both sides by character key, so Buddy is the only entry,
		// Item0, in Hero's friend list for the whisper test.
		hero.MemFriends.Add(buddy.MemCharPk);
		buddy.MemFriends.Add(hero.MemCharPk);
		hero.MemLastAttendance = DateTime.Now;
		buddy.MemLastAttendance = DateTime.Now;
	}

	// Buddy logs in beside Hero's commands and stays in the town until Hero is done.
	static List<string> RunWithBuddy(CHostRun run_, CHostRun buddy_, params string[] heroCommands_)
	{
		List<string> buddyScreens = null;
		// Buddy waits 300 frames twice, keeping its host in the town long enough for Hero's login
		// and message to arrive; buddyScreens is only read after Join.
		Thread buddy = new Thread(() => buddyScreens = buddy_.Run(Channel, "type GUI_LoginWin/GUI_Login/Login/Login_ID other", Ok, ToTown, "wait 300"));
		buddy.Start();
		List<string> heroScreens = run_.Run(heroCommands_);
		buddy.Join();
		// Index 0 holds Hero's final screen and index 1 Buddy's.
		return new List<string> { heroScreens[heroScreens.Count - 1], buddyScreens[buddyScreens.Count - 1] };
	}

	[Fact]
	public void A_line_sent_in_the_town_shows_in_the_All_tab_and_on_the_others_one_line_chat()
	{
		using (CHostRun run = new CHostRun())
		using (CHostRun buddy = CHostRun.Beside(run))
		{
			Seed(run.MemServer);
			List<string> last = RunWithBuddy(run, buddy, Channel, "type GUI_LoginWin/GUI_Login/Login/Login_ID tester", Ok, ToTown,
				"click MainTopLeftWin/Chatting",
				"type " + ChatInput + " Hello town",
				"submit " + ChatInput);
			Assert.True(last[0].Contains("scrollAll/Chat_Scroll/Chat_Grid/Item0/ID: [Hero]"), run.MemLog);
			// The Label holds " :Hello town"; the sender's name shows only in the ID label, as
			// [Hero].
			Assert.Contains("scrollAll/Chat_Scroll/Chat_Grid/Item0/Label:  :Hello town", last[0]);
			Assert.DoesNotContain("Exception", run.MemLog);
			Assert.True(last[1].Contains("Chat_OneLine/Chat_InputText/UI_ChatInput_Text: Hero : Hello town"), buddy.MemLog);
		}
	}

	[Fact]
	public void A_whisper_from_the_friend_list_shows_once_in_the_whisper_tab_and_reaches_the_friend()
	{
		using (CHostRun run = new CHostRun())
		using (CHostRun buddy = CHostRun.Beside(run))
		{
			Seed(run.MemServer);
			List<string> last = RunWithBuddy(run, buddy, Channel, "type GUI_LoginWin/GUI_Login/Login/Login_ID tester", Ok, ToTown,
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Friend",
				"click FreindListWin/FriendList/scroll/Friend_Scroll/Item0/bar0/Btn_Chat",
				"type " + ChatInput + " Psst",
				"submit " + ChatInput);
			Assert.True(last[0].Contains("Chat_InputText_Id: Buddy"), run.MemLog);
			Assert.Contains("scrollSecret/Chat_Scroll/Chat_Grid/Item0/ID: [Buddy]", last[0]);
			Assert.Contains("scrollSecret/Chat_Scroll/Chat_Grid/Item0/Label:  :Psst", last[0]);
			// The absence of Item1 shows the whisper is listed once, not echoed back as a second
			// line.
			Assert.DoesNotContain("scrollSecret/Chat_Scroll/Chat_Grid/Item1", last[0]);
			Assert.DoesNotContain("Exception", run.MemLog);
			Assert.True(last[1].Contains("Chat_OneLine/Chat_InputText/UI_ChatInput_Text: Hero : Psst"), buddy.MemLog);
		}
	}

	[Fact]
	public void Whispering_without_anyone_chosen_asks_for_a_name_and_sends_nothing()
	{
		using (CHostRun run = new CHostRun())
		{
			Seed(run.MemServer);
			List<string> screens = run.Run(Channel, "type GUI_LoginWin/GUI_Login/Login/Login_ID tester", Ok, ToTown,
				"click MainTopLeftWin/Chatting",
				"click ChattingWin/Chat_InputText_WisperId",
				"click ChattingWin/DropBox/Wisper",
				"type " + ChatInput + " Psst",
				"submit " + ChatInput);
			string last = screens[screens.Count - 1];
			// The whisper-id field still shows its "Whisper" text, so no name was chosen before
			// submitting.
			Assert.True(last.Contains("Chat_InputText_WisperId/UI_Chat_WisperId_Text: Whisper"), run.MemLog);
			Assert.Contains("PopUp/Type_1/detail: Choose whom to whisper to first.", last);
			Assert.DoesNotContain("Chat_Grid/Item0", last);
			// The server's own log, not the screen, shows that no WHISPER request was sent; the
			// log is joined into the failure message.
			Assert.False(run.MemServer.MemLog.Exists(p => p.Contains("WHISPER")), string.Join("\n", run.MemServer.MemLog));
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}
}
