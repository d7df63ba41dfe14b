/*
 * Checks the daily attendance flow against the in-process server. A character not yet counted
 * today gets the window and a mailed gold reward on login. One already counted gets neither,
 * though the window can still be opened by hand.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class AttendanceTests
{
	const string Win = "AttendanceWin]";
	const string Slots = "Attendance/SlotGroup/";

	/// <summary>
	/// Puts the four login commands and a 300-frame wait first, so s[4] is always the town just
	/// after login and the caller's commands start at s[5].
	/// </summary>
	static List<string> Login(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(300);
		all.AddRange(commands_);
		return run_.Run(all.ToArray());
	}

	[Fact]
	public void The_first_login_of_a_day_shows_the_days_and_mails_the_reward_and_the_town_goes_on_after_OK()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Hero", 1);
			List<string> s = Login(run, "click AttendanceWin/Attendance/Btn", "wait 20",
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Mail", "wait 10",
				"click Mail_Scroll/Item0/Botton", "click MailBoxWin/MailBox/ReceivePopup/OK_Btn");
			// s[4] the town with the window, s[5] the window closed, s[7] the mailbox, s[9] the mail received.
			Assert.True(s[4].Contains(Win), run.MemLog);
			Assert.Contains("Attendance/BackGroup/Titlie/Text: Newbie attendance", s[4]);
			Assert.Contains("Attendance/Account/TopText: Days attended: 1", s[4]);
			Assert.Contains(Slots + "Slot1/Count: 500\n  " + Slots + "Slot1/Success: Checked\n  " + Slots + "Slot2/Count: 3\n", s[4]);
			Assert.DoesNotContain("Error", s[4]);
			Assert.DoesNotContain(Win, s[5]);
			Assert.Contains("Mail_Scroll/Item0/text_0: Attendance reward", s[7]);
			Assert.Contains("Mail_Scroll/Item0/text_1: [FFE098][500 gold]", s[7]);
			// The 500-gold reward, taken from the mail, brings the gold label to 1,500 and
			// MemMoney to 1500, and leaves the mail list empty.
			Assert.Contains("TopMenu/Gold/Value: 1,500", s[9]);
			Assert.Equal(1u, c.MemAttendanceCount);
			Assert.Equal(1500, c.MemMoney);
			Assert.Empty(c.MemMails);
		}
	}

	[Fact]
	public void A_login_already_counted_today_opens_no_window_and_the_button_shows_the_days_checked()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Hero", 1);
			c.MemAttendanceCount = 3;
			c.MemLastAttendance = DateTime.Now;
			List<string> s = Login(run, "click MainTopRightWin/Attendance");
			Assert.True(s[4].Contains("MainBottomRightWin"), run.MemLog);
			Assert.DoesNotContain(Win, s[4]);
			Assert.Contains("Attendance/Account/TopText: Days attended: 3", s[5]);
			// Slot4 has no Success line between its Count and Slot5, so only the three attended
			// days show as checked.
			Assert.Contains(Slots + "Slot3/Success: Checked\n  " + Slots + "Slot4/Count: 1000\n  " + Slots + "Slot5/Count", s[5]);
			Assert.Equal(3u, c.MemAttendanceCount);
			// No mail means no second reward for a day already counted.
			Assert.Empty(c.MemMails);
		}
	}
}
