/*
 * Exercises the friend request window: carrying out a friend's request, collecting rewards from
 * the player's own panel, and refusing when no requests are left today. Seed links two characters
 * as mutual friends and gives the ally a request level. InRequests logs in, opens the window and
 * returns only the screens from the window on. The constants hold widget paths used both to match
 * printed text and to build click commands.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class RequestsTests
{
	/// <summary>
	/// Path prefixes for the two halves of the player's own request panel: the reward side and the
	/// hidden request side.
	/// </summary>
	const string Mine = "Request/MyRequest/MyRequest_Left/BG_Right/";
	const string Hidden = "Request/MyRequest/MyRequest_Right/BG_Left/";
	// The first row of the friends' requests, as printed and as clicked.
	const string Row0 = "Request/ScrollGroup/Scroll/Item0/Slot1/";
	const string FriendTab = "click RequestWin/Request/Tab_Group/Nomar_Request_Tab";
	/// <summary>
	/// The space before Carryout_Btn belongs to the widget path as the client prints it and must be
	/// kept.
	/// </summary>
	const string CarryOut = "click RequestWin/" + Row0 + "Btn_Group/ Carryout_Btn";

	// Account tester with a warrior in the town, its attendance taken today (the attendance window
	// would hold the town's menu), and its friend Ally, whose request of level 2 it sees.
	static CServerCharacter Seed(CHostRun run_, out CServerCharacter ally_)
	{
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Hero", 1);
		c.MemLastAttendance = DateTime.Now;
		ally_ = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("ally"), "Ally", 2);
		// This level is what the friend row prints as "Supply request Lv.2".
		ally_.MemRequestLevel = 2;
		// Both friend lists are filled, so each character holds the other's MemCharPk.
		c.MemFriends.Add(ally_.MemCharPk);
		ally_.MemFriends.Add(c.MemCharPk);
		return c;
	}

	// Logs in, opens the request window from the main menu, gives its replies 20 frames and runs
	// commands_; the screens from the window on.
	static List<string> InRequests(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(400, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Request", "wait 20");
		all.AddRange(commands_);
		List<string> screens = run_.Run(all.ToArray());
		// Keeps the screen before the first command plus one per command. With 5 commands and 20
		// screens, it returns indices 14 to 19, so screens[i] follows command i. This assumes each
		// command adds exactly one screen.
		return screens.GetRange(screens.Count - 1 - commands_.Length, commands_.Length + 1);
	}

	[Fact]
	public void A_friends_request_carried_out_counts_down_and_its_reward_is_received()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter ally;
			CServerCharacter c = Seed(run, out ally);
			CServerRequest request = c.AddRequest(ally, 1);
			// A two-second request time lets the following "wait 250" outlast the timer, so the
			// Complete button is shown when it is clicked.
			run.MemServer.MemRequestSeconds = 2;
			List<string> screens = InRequests(run, FriendTab, CarryOut, "wait 250",
				"click RequestWin/" + Row0 + "Btn_Group/Complete_Btn", "wait 5");

			Assert.True(screens[0].Contains("Request/MyRequest/MyRequest_Left/BG_Left/Left_Title: LV.1"), run.MemLog);
			// The daily count starts at 50 / 50. Carrying out one request drops it to 49 / 50,
			// which is also checked on the server side below.
			Assert.Contains("Request/Day_Count_Normal_Text/Day_Count_Text: 50 / 50", screens[0]);
			Assert.Contains(Row0 + "Info/ID: Ally", screens[1]);
			Assert.Contains(Row0 + "Info/Title: Supply request Lv.2", screens[1]);
			Assert.Contains(Row0 + "Btn_Group/ Carryout_Btn/Label: Carry out", screens[1]);
			Assert.Contains(Row0 + "Btn_Group/Timer/Title: Time left", screens[2]);
			Assert.Contains(Row0 + "Btn_Group/Timer/Timer_Text: 00 : 00 : 0", screens[2]);
			Assert.DoesNotContain("Carryout_Btn", screens[2]);
			Assert.Contains("Request/Day_Count_Normal_Text/Day_Count_Text: 49 / 50", screens[2]);
			Assert.Contains(Row0 + "Btn_Group/Complete_Btn/Label", screens[3]);
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("RewardTwo_PopUp/TitleBG/Title_Text: Request complete"), run.MemLog);
			Assert.Contains("RewardTwo_PopUp/Slot/Slot2/Count2: 5", last);
			Assert.Contains(Row0 + "Btn_Group/NoOne/NoOne_Text: Reward taken", last);
			Assert.Contains("Request/MyRequest_perform_Info/MyRequest_perform_Text: 0 / 3", last);
			// After the reward is taken, the accept state reads 4, the running request count is
			// back to 0, and the ally gets one entry in its reward list.
			Assert.Equal(4, (int)request.MemAccept);
			Assert.Equal(49, (int)c.MemNormalRequestCount);
			Assert.Equal(0, (int)c.MemRequestNowCount);
			// The single reward item is code 7001 with a count of 5, the same 5 the reward popup
			// shows.
			CServerItem reward = Assert.Single(c.MemItems);
			Assert.Equal(7001, (int)reward.MemItemCode);
			Assert.Equal(5, (int)reward.MemCount);
			Assert.Single(ally.MemRequestRewards);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void The_rewards_of_the_players_own_requests_are_received_from_its_panel()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter ally;
			CServerCharacter c = Seed(run, out ally);
			// A waiting reward from the ally puts the "1" mark on the Compensation button. Taking
			// it empties MemRequestRewards.
			c.MemRequestRewards.Add(new CServerRequest { MemPk = 77, MemFriendPk = ally.MemCharPk });
			c.MemHiddenRequestCode = 7101;
			// The same ally is listed three times to fill "Helpers (3/3)".
			c.MemHiddenRequestHelpers.AddRange(new[] { ally, ally, ally });
			// An end time one second in the past marks the hidden request as finished, so its
			// button reads Reward instead of a timer.
			c.MemHiddenRequestEndTime = DateTime.Now.AddSeconds(-1).Ticks;
			List<string> screens = InRequests(run, "click RequestWin/" + Mine + "Compensation_Btn",
				"click RequestPopupWin/Reward_PopUp/Scroll/Item0/OK_Btn",
				"click RequestWin/" + Hidden + "HiddenRequest_Btn");

			Assert.True(screens[0].Contains(Mine + "Compensation_Btn/New/Label: 1"), run.MemLog);
			Assert.Contains(Hidden + "Left_Title: Secret supply order", screens[0]);
			Assert.Contains(Hidden + "HiddenRequest_Info/Title: Helpers (3/3)", screens[0]);
			Assert.Contains(Hidden + "HiddenRequest_Btn/Label: Reward", screens[0]);
			Assert.Contains("Reward_PopUp/Scroll/Item0/Friend_info_Text: [Ally] carried out your request.", screens[1]);
			Assert.DoesNotContain("Friend_info_Text", screens[2]);
			Assert.DoesNotContain("Compensation_Btn/New", screens[2]);
			Assert.Contains(Hidden + "Left_Title: Hidden request", screens[3]);
			Assert.DoesNotContain("HiddenRequest_Btn", screens[3]);
			Assert.Empty(c.MemRequestRewards);
			Assert.Equal(0, (int)c.MemHiddenRequestCode);
			// Two items are expected once both the request reward and the hidden request reward
			// are taken.
			Assert.Equal(2, c.MemItems.Count);
		}
	}

	[Fact]
	public void A_request_is_not_carried_out_when_none_is_left_today()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter ally;
			CServerCharacter c = Seed(run, out ally);
			CServerRequest request = c.AddRequest(ally, 1);
			// With today's count at zero, the client shows its own popup and leaves the Carry out
			// button in place.
			c.MemNormalRequestCount = 0;
			List<string> screens = InRequests(run, FriendTab, CarryOut);

			Assert.True(screens[0].Contains("Request/Day_Count_Normal_Text/Day_Count_Text: 0 / 50"), run.MemLog);
			string last = screens[screens.Count - 1];
			Assert.Contains("HiddenRequestCancel_PopUp/popup_Text: You have no requests left today.", last);
			Assert.Contains(Row0 + "Btn_Group/ Carryout_Btn/Label: Carry out", last);
			Assert.Equal(0, (int)request.MemAccept);
			// The server log must not contain the carry-out request, which shows the refusal
			// happened in the client alone.
			Assert.DoesNotContain(run.MemServer.MemLog, p => p.Contains("MS2_RE_NORMAL_REQUEST_CALL_REQ"));
		}
	}
}
