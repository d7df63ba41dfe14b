/*
 * Drives a logged-in client through the rank battle against an in-memory server, then checks both
 * the printed screens and the server's character records. Seed makes an account with a set score
 * that goes straight to the town. FindRival runs a fixed login-and-match prefix before each test's
 * own commands. The tests read screens by position in the run, so changing the prefix or adding a
 * command shifts every index they use.
 */
using System.Collections.Generic;
using GameServer;
using Xunit;

public class RankBattleTests
{
	// An account whose character goes straight to the town, without the attendance window.
	static CServerCharacter Seed(CHostRun run_, string id_, string nick_, int score_)
	{
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount(id_), nick_, 1);
		c.MemLastAttendance = System.DateTime.Now;
		c.MemRankScore = score_;
		return c;
	}

	// Logs in, opens the rank battle window from the town, gets ready and asks for a rival, then
	// runs commands_.
	static List<string> FindRival(CHostRun run_, params string[] commands_)
	{
		// These five commands after login are the shared prefix. The indices in every test below
		// count from them, so changing them moves all the expected screens.
		List<string> commands = CHostRun.LogIn(300, "click MainTopRightWin/PvP", "wait 10", "click RankBattleWin/Ready_Btn",
			"click DungeonEnterWin/DungeonEnter/RankBattle_Info/ReadtBtn", "wait 10");
		commands.AddRange(commands_);
		return run_.Run(commands.ToArray());
	}

	[Fact]
	public void A_rank_battle_given_up_counts_as_a_loss_and_goes_back_to_the_ranking()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = Seed(run, "tester", "Veteran", 100);
			// With 3 wins and 1 loss, the ranking shows ( 3W  1L ) and 75% (3 of 4). The given-up
			// battle then raises losses to 2.
			c.MemRankWin = 3;
			c.MemRankLose = 1;
			// Rival's 120 points beat Veteran's 100, so Rival is Item0 and Veteran ranks 2nd on
			// the ranking screen.
			CServerCharacter rival = Seed(run, "rival", "Rival", 120);
			// The battle runs on its own; its pause window gives it up.
			List<string> screens = FindRival(run, "wait 300", "click BattleTopRightWin/Panel/Stop",
				"click Battle_Stop/Btn_X", "wait 100", "click ClearWin/Clear/RankBattleGroup/Button/OkBtn", "wait 300",
				"click RankBattleWin/RanKingInfo/LoseBtn");
			// Each name is the screen at that position in the run: 6 is the ranking, 9 the ready
			// window, 13 the result, 15 the town and 16 the lose list.
			string ranking = screens[6], ready = screens[9], result = screens[13], back = screens[15], beaten = screens[16];
			// The first check is Assert.True with the host's log as its message, so a failure
			// prints the log. The later checks assume this one passed.
			Assert.True(ranking.Contains("Grid/Item0/Name: Rival\n  RanKingInfo/HighRankGroup/Scroll/Grid/Item0/Score: 120 pts"), run.MemLog);
			Assert.Contains("Grid/Item1/Name: Veteran\n  RanKingInfo/HighRankGroup/Scroll/Grid/Item1/Score: 100 pts", ranking);
			Assert.Contains("MyRankInfo/MyRankText: 2.", ranking);
			Assert.Contains("MyRankInfo/MyTotalCountText: ( 3W  1L )", ranking);
			Assert.Contains("MyRankInfo/MyVictoryPercentText: 75%", ranking);
			Assert.Contains("RightGroup/NameText: Lv.1 Rival", ready);
			Assert.Contains("RightGroup/ScoreText: 120 pts", ready);
			Assert.Contains("BattleCenterWin", screens[10]);
			// Giving up costs 10 points (100 - 10 = 90), while the rival's 120 stays unchanged.
			Assert.Contains("ScoreGroup/ScoreText: 90 pts", result);
			Assert.Contains("lose/ResultScoreText1: -10", result);
			Assert.Contains("lose/ResultText2: 1 losses in a row", result);
			Assert.Contains("MainTopRightWin", back);
			Assert.Contains("MyRankInfo/MyScoreText: 90 pts", back);
			Assert.Contains("MyRankInfo/MyTotalCountText: ( 3W  2L )", back);
			Assert.Contains("LoseList/Scroll/Grid/Item0/Nick: Rival", beaten);
			Assert.Equal(90, c.MemRankScore);
			Assert.Equal(2, c.MemRankLose);
			// The rival who won is stored as the first revenge entry. That entry is what fills
			// Item0 of the lose list.
			Assert.Equal("Rival", c.MemRevenges[0].revengecharnick_);
			Assert.Equal(120, rival.MemRankScore);
			Assert.Equal(run.MemServer.MemTownZoneCode, c.MemZoneCode);
		}
	}

	// A rival with only one support skill set still gets matched; the empty slot is not read.
	[Fact]
	public void A_rival_with_one_support_skill_is_matched()
	{
		using (CHostRun run = new CHostRun())
		{
			Seed(run, "tester", "Veteran", 100);
			CServerCharacter rival = Seed(run, "rival", "Rival", 120);
			_stCharCode job = rival.MemJobs[0];
			// Clearing the fourth skill slot and writing the entry back into MemJobs leaves the
			// rival with a single support skill.
			job.skillslot4 = 0;
			rival.MemJobs[0] = job;
			List<string> screens = FindRival(run);
			string ready = screens[screens.Count - 1];
			Assert.True(ready.Contains("RightGroup/NameText: Lv.1 Rival"), run.MemLog);
			// A log free of exceptions is how this test shows the empty slot was not read.
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void A_second_rank_battle_starts_like_the_first()
	{
		using (CHostRun run = new CHostRun())
		{
			Seed(run, "tester", "Veteran", 100);
			Seed(run, "rival", "Rival", 120);
			// Runs a full given-up battle, returns to the ranking, readies again and asks for a
			// second rival.
			List<string> screens = FindRival(run, "wait 300", "click BattleTopRightWin/Panel/Stop",
				"click Battle_Stop/Btn_X", "wait 100", "click ClearWin/Clear/RankBattleGroup/Button/OkBtn", "wait 300",
				"click RankBattleWin/Ready_Btn", "click DungeonEnterWin/DungeonEnter/RankBattle_Info/ReadtBtn", "wait 10",
				"wait 300");
			Assert.True(screens[10].Contains("BattleCenterWin"), run.MemLog);
			// Screens 18 and 19 are the second ready window and battle. They should match screens
			// 9 and 10 of the first run.
			Assert.Contains("RightGroup/NameText: Lv.1 Rival", screens[18]);
			Assert.Contains("BattleCenterWin", screens[19]);
		}
	}

	[Fact]
	public void With_nobody_to_fight_the_match_fails_with_its_own_popup()
	{
		using (CHostRun run = new CHostRun())
		{
			// Only one account exists, so matchmaking has no candidate to offer.
			CServerCharacter c = Seed(run, "tester", "Veteran", 100);
			List<string> screens = FindRival(run);
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("PopUp/Type_1/detail: No rival was found. Try again later."), run.MemLog);
			// The ready window must not open, and the character must still be in the town zone.
			Assert.DoesNotContain("RankBattleReadyWin", last);
			Assert.Equal(run.MemServer.MemTownZoneCode, c.MemZoneCode);
		}
	}
}
