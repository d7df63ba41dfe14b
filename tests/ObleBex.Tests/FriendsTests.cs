/*
 * Tests the friend window end to end. Each test seeds a CHostRun server with Hero and three other
 * characters and sets up friendships or requests. It then runs a command script that first logs in
 * and opens the friend box, and checks the captured screen texts, the run's log and the
 * characters' server-side lists.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class FriendsTests
{
	const string Box = "FreindListWin/FriendList/";
	/// <summary>
	/// Path to the first row of the friend scroll, used as a click target in commands; Row0 is the
	/// same row as screen dumps print it.
	/// </summary>
	const string Item0 = Box + "scroll/Friend_Scroll/Item0/";
	// As the screen prints them: under the window.
	const string Shown = "FriendList/";
	const string Row0 = Shown + "scroll/Friend_Scroll/Item0/";
	const string PopupOk = "click PopupWin/PopUp/Type_1/btn_ok";
	// Frames for a server's answer to arrive.
	const string Reply = "wait 10";
	/// <summary>
	/// Built once and shared by every test, so it must not be changed; Script copies it, and its
	/// length is where a test's own commands begin.
	/// </summary>
	static readonly string[] ToFriendBox = CHostRun.LogIn(200, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Friend", Reply).ToArray();

	// Hero (account tester, already counted for today's attendance) and three others.
	static CServerCharacter Seed(CGameServer server_, out CServerCharacter carol_, out CServerCharacter buddy_, out CServerCharacter dave_)
	{
		CServerCharacter hero = server_.AddCharacter(server_.AddAccount("tester"), "Hero", 1);
		hero.MemLastAttendance = DateTime.Now;
		carol_ = server_.AddCharacter(server_.AddAccount("carol"), "Carol", 3);
		buddy_ = server_.AddCharacter(server_.AddAccount("buddy"), "Buddy", 2);
		dave_ = server_.AddCharacter(server_.AddAccount("dave"), "Dave", 4);
		return hero;
	}

	/// <summary>
	/// Copies the shared login and open commands into a new list before appending, so ToFriendBox
	/// stays the same for later tests.
	/// </summary>
	static string[] Script(params string[] commands_)
	{
		List<string> all = new List<string>(ToFriendBox);
		all.AddRange(commands_);
		return all.ToArray();
	}

	[Fact]
	public void The_friend_box_searches_asks_accepts_and_deletes()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter carol, buddy, dave;
			CServerCharacter hero = Seed(run.MemServer, out carol, out buddy, out dave);
			// Friendship is stored on both characters, so deleting Carol later must empty both
			// lists.
			hero.MemFriends.Add(carol.MemCharPk);
			carol.MemFriends.Add(hero.MemCharPk);
			hero.MemFriendRequests.Add(buddy.MemCharPk);
			// Buddy is also put in the new-requests list, which is what the request tab's
			// New/Count of 1 on the first screen is checked against.
			hero.MemNewFriendRequests.Add(buddy.MemCharPk);

			List<string> screens = run.Run(Script(
				"click " + Box + "Tab_Group/Tap1",
				"type " + Box + "Searchbg/NickName Dave",
				"submit " + Box + "Searchbg/NickName",
				Reply,
				"click " + Item0 + "bar1/Btn_Request",
				PopupOk,
				Reply,
				"click " + Box + "Tab_Group/Tap2",
				"click " + Item0 + "bar2/Btn_Accept",
				PopupOk,
				Reply,
				"click " + Box + "Tab_Group/Tap0",
				"click " + Item0 + "bar0/Btn_X",
				PopupOk,
				Reply,
				"click MainStatusWin/Panel/BackBtn",
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Friend",
				Reply));
			// The assertions read screens[box + n] as the screen just before the n-th added
			// command runs: box + 5 follows the Btn_Request click and precedes PopupOk. Box + 18
			// is therefore the screen after the final Reply.
			int box = ToFriendBox.Length;

			// The list the server sent, and the request waiting.
			Assert.True(screens[box].Contains(Row0 + "text_Name: Carol"), run.MemLog);
			Assert.Contains(Shown + "Tab_Group/Tap2/New/Count: 1", screens[box]);
			// The nickname found, then the request popup, closed by the server's answer.
			Assert.Contains(Row0 + "text_Name: Dave", screens[box + 4]);
			Assert.Contains("PopUp/Type_1/detail: Send a friend request to Dave?", screens[box + 5]);
			Assert.DoesNotContain("PopupWin", screens[box + 7]);
			Assert.Contains(hero.MemCharPk, dave.MemFriendRequests);
			// The request seen and accepted.
			Assert.Contains(Row0 + "text_Name: Buddy", screens[box + 8]);
			Assert.Contains("PopUp/Type_1/detail: Accept Buddy as a friend?", screens[box + 9]);
			Assert.Contains(Shown + "text_AllNumber: 0 / 20", screens[box + 11]);
			Assert.Contains(Shown + "scroll/Friend_Scroll/Item1/text_Name: Buddy", screens[box + 12]);
			Assert.Contains(Shown + "Tab_Group/Tap0/New/Count: 1", screens[box + 12]);
			// Carol deleted.
			Assert.Contains("PopUp/Type_1/detail: Carol will no longer be your friend. Delete?", screens[box + 13]);
			// Only Buddy is left, now in the first row.
			Assert.Contains(Shown + "text_AllNumber: 1 / 30", screens[box + 15]);
			Assert.Contains(Row0 + "text_Name: Buddy", screens[box + 15]);
			Assert.DoesNotContain("Carol", screens[box + 15]);
			// Accepting adds each character to the other's list, and deleting removes Carol from
			// both sides.
			Assert.Equal(new List<uint> { buddy.MemCharPk }, hero.MemFriends);
			Assert.Empty(carol.MemFriends);
			Assert.Contains(hero.MemCharPk, buddy.MemFriends);
			// Seen once, the new friend is not new any more.
			Assert.DoesNotContain("FreindListWin", screens[box + 16]);
			Assert.Contains(Row0 + "text_Name: Buddy", screens[box + 18]);
			Assert.DoesNotContain("New/Count", screens[box + 18]);
			// Reopening the box after Buddy was shown once clears the new-friends list, so no
			// New/Count badge remains.
			Assert.Empty(hero.MemNewFriends);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void A_nickname_the_server_does_not_know_shows_a_notice_and_keeps_the_list()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter carol, buddy, dave;
			Seed(run.MemServer, out carol, out buddy, out dave);

			List<string> screens = run.Run(Script(
				"click " + Box + "Tab_Group/Tap1",
				"type " + Box + "Searchbg/NickName Nobody",
				"submit " + Box + "Searchbg/NickName",
				Reply));
			// The screen after the final Reply, once the search answer has arrived.
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("Notice/Label: Not found."), run.MemLog);
			Assert.Contains(Row0 + "text_Name: Carol", last);
			// The server's log lines are joined with newlines so one Contains check can search all
			// of them.
			Assert.Contains("MS2_FR_FRIEND_NICK_CHECK_REQ: no other character named 'Nobody'", string.Join("\n", run.MemServer.MemLog));
		}
	}

	[Fact]
	public void A_declined_request_leaves_the_box_and_the_server()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter carol, buddy, dave;
			CServerCharacter hero = Seed(run.MemServer, out carol, out buddy, out dave);
			hero.MemFriendRequests.Add(buddy.MemCharPk);

			List<string> screens = run.Run(Script(
				"click " + Box + "Tab_Group/Tap2",
				"click " + Item0 + "bar2/Btn_Cancel",
				PopupOk,
				Reply));
			// With four added commands, Count - 3 is the screen before PopupOk, while the decline
			// prompt is still open.
			Assert.True(screens[screens.Count - 3].Contains("PopUp/Type_1/detail: Decline the friend request from Buddy?"), run.MemLog);
			string last = screens[screens.Count - 1];
			Assert.Contains(Shown + "text_AllNumber: 0 / 20", last);
			Assert.Contains("NullText: No friend requests.", last);
			// Declining drops the request without adding a friend.
			Assert.Empty(hero.MemFriendRequests);
			Assert.Empty(hero.MemFriends);
		}
	}

	[Fact]
	public void The_info_button_shows_the_friend_in_the_lobby()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter carol, buddy, dave;
			CServerCharacter hero = Seed(run.MemServer, out carol, out buddy, out dave);
			hero.MemFriends.Add(carol.MemCharPk);
			carol.MemFriends.Add(hero.MemCharPk);

			// Row 0 holds Carol, Hero's only friend here.
			List<string> screens = run.Run(Script("click " + Item0 + "bar0/InfoBtn", Reply));
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("FriendLobbyWin]"), run.MemLog);
			Assert.Contains("Lobby/myinfo/name: Carol", last);
			Assert.Contains("Panel/Title: Friend info", last);
		}
	}

	// Buddy's second soldier has a code the mercenary table lacks. After Carol's soldiers, the
	// lobby shows Buddy with Carol as the rival: that slot stays blank, and Buddy's soldiers' list
	// leaves it out.
	[Fact]
	public void A_soldier_missing_from_the_table_leaves_its_slot_blank()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter carol, buddy, dave;
			CServerCharacter hero = Seed(run.MemServer, out carol, out buddy, out dave);
			hero.MemFriends.Add(carol.MemCharPk);
			carol.MemFriends.Add(hero.MemCharPk);
			hero.MemFriends.Add(buddy.MemCharPk);
			buddy.MemFriends.Add(hero.MemCharPk);
			// MemSlot places each card in a numbered team slot; Buddy's 3999 card takes slot 2.
			carol.AddCard(3001).MemSlot = 1;
			buddy.AddCard(3002).MemSlot = 1;
			buddy.AddCard(3999).MemSlot = 2;

			// Carol's lobby is viewed first, then two Escapes go back to the box. Item1 is Buddy,
			// the friend added second.
			List<string> screens = run.Run(Script(
				"click " + Item0 + "bar0/InfoBtn",
				Reply,
				"click FriendLobbyWin/Lobby/FriendSolInfo_Btn",
				Reply,
				"key Escape",
				"key Escape",
				"click " + Box + "scroll/Friend_Scroll/Item1/bar0/InfoBtn",
				Reply,
				"click FriendLobbyWin/Lobby/FriendSolInfo_Btn",
				Reply));
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("Lobby/myinfo/name: Buddy"), run.MemLog);
			Assert.Contains("Lobby/soldierinfo0/name: Hunter", last);
			// Buddy's second soldier slot has no level line, because its code is missing from the
			// table.
			Assert.DoesNotContain("Lobby/soldierinfo1/level", last);
			Assert.Contains("SoldierScroll/Scroll View/Grid/Item0/Slot0/ptext: In team", last);
			// The soldier list shows only Buddy's first soldier, in Slot0.
			Assert.DoesNotContain("Grid/Item0/Slot1/", last);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}
}
