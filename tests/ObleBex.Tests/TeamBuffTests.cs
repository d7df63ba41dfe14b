using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class TeamBuffTests
{
	const string Inven = "InventoryWin/Inventory/";
	const string Choice = "SkillChoice_PopUp/";

	// An account whose Warrior goes straight to the town, already checked in today, with the
	// soldier cards of codes_ in battle slots 1, 2 ...
	static CServerCharacter Seed(CHostRun run_, params ushort[] codes_)
	{
		CServerCharacter hero = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Hero", 1);
		hero.MemLastAttendance = DateTime.Now;
		for (int i = 0; i < codes_.Length; ++i)
			hero.AddCard(codes_[i]).MemSlot = (byte)(i + 1);
		return hero;
	}

	static List<string> Run(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(300, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Inventory");
		all.AddRange(commands_);
		return run_.Run(all.ToArray());
	}

	// The Warrior with the Squire (job 1, group 1) and the Hunter (job 3, group 2) meets the three
	// team buffs, which raise the team's totals; the Hunter's popup lists the buff it shares with
	// the Squire. Then two main skills are chosen: one alone is refused, the second and third go to
	// the server.
	[Fact]
	public void The_team_buffs_show_and_two_main_skills_are_chosen()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = Seed(run, 3001, 3002);
			List<string> s = Run(run,
				"click Grid/Item0/Slot1",
				"click " + Inven + "Center/ParticipateBtn",
				"click " + Inven + "Participate/BuffBg/HelpBtn",
				"click TeamBuffWin/TeamBuff/OkBtn",
				"click " + Inven + "Participate/CloseBtn",
				"click " + Inven + "Center/Btn_5",
				"click SoldierTeamBuffPopUp/Ok_Btn",
				"click " + Inven + "Center/PopUpBtn",
				"click " + Inven + "MyPlayerPopUp/SkillOne/ChangeBtn",
				"click " + Choice + "Skill0/checkBtn",
				"click " + Choice + "OkBtn",
				"click " + Choice + "Skill2/checkBtn",
				"click " + Choice + "OkBtn",
				"wait 20");
			// s[5] the inventory: the soldier list's and the team panel's marks.
			Assert.True(s[5].Contains("SoldierScroll/MyInfo/ButtA/text: [55ff35]Team HP +5%"), run.MemLog);
			Assert.Contains("Participate/BuffBg/ButtC/text: [55ff35]Team attack +5%", s[5]);
			// Each buff adds 5% to the team's total: attack 10 + 10 + 14, defense 10 + 5 + 3, HP
			// 100 + 100 + 80.
			Assert.Contains("Participate/Info2/Attack/HpValue: 36", s[7]);
			Assert.Contains("Participate/Info2/defend/HpValue: 19", s[7]);
			Assert.Contains("Participate/Info2/Hp/HpValue: 294", s[7]);
			Assert.Contains("TeamBuff/BuffA/text: [55ff35]Team HP +5%", s[8]);
			Assert.Contains("TeamBuff/BuffB/text: [55ff35]Team defense +5%", s[8]);
			Assert.Contains("TeamBuff/BuffC/text: [55ff35]Team attack +5%", s[8]);
			Assert.DoesNotContain("TeamBuffWin", s[9]);
			Assert.Contains("Scroll/Grid/Item0/Title: Squire and Hunter", s[11]);
			Assert.Contains("Scroll/Grid/Item0/Member: [ffffff]Squire[-], [55ff35]Hunter[-]", s[11]);
			Assert.DoesNotContain("Scroll/Grid/Item1", s[11]);
			Assert.DoesNotContain("SoldierTeamBuffPopUp", s[12]);
			Assert.Contains("SkillTitle: Main skills", s[14]);
			Assert.Contains("Skill2/skillname: Warrior skill 3", s[14]);
			Assert.Contains("Notice/Label: Pick two skills.", s[16]);
			Assert.Contains("SkillChoice_PopUp", s[16]);
			Assert.DoesNotContain("SkillChoice_PopUp", s[18]);
			Assert.DoesNotContain("SkillOne/Skill_0/checktext", s[19]);
			Assert.Contains("SkillOne/Skill_1/checktext: In use", s[19]);
			Assert.Contains("SkillOne/Skill_2/checktext: In use", s[19]);
			Assert.DoesNotContain("Exception", run.MemLog);
			Assert.Equal(2, hero.MemJobs[0].skillslot1);
			Assert.Equal(3, hero.MemJobs[0].skillslot2);
			Assert.Equal(1, hero.MemJobs[0].skillslot3);
		}
	}

	// With the Hunter alone only the buff of two attribute groups is on; the buffs whose values
	// the team does not all meet stay grey. The support skills take their own slots.
	[Fact]
	public void Only_the_buffs_the_team_meets_are_on_and_the_support_skills_are_chosen()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = Seed(run, 3002);
			List<string> s = Run(run,
				"click " + Inven + "SoldierScroll/MyInfo/HelpBtn",
				"click " + Inven + "Center/PopUpBtn",
				"click " + Inven + "MyPlayerPopUp/SkillTwo/ChangeBtn",
				"click " + Choice + "Skill0/checkBtn",
				"click " + Choice + "Skill3/checkBtn",
				"click " + Choice + "OkBtn",
				"wait 20");
			Assert.True(s[6].Contains("TeamBuff/BuffA/text: [969696]No bonus"), run.MemLog);
			Assert.Contains("TeamBuff/BuffB/text: [55ff35]Team defense +5%", s[6]);
			Assert.Contains("TeamBuff/BuffC/text: [969696]No bonus", s[6]);
			Assert.Contains("SkillTitle: Support skills", s[8]);
			Assert.Contains("Skill3/skillname: [FFF2AB]Warrior passive 4", s[8]);
			Assert.Contains("SkillTwo/Skill_3/checktext: In use", s[12]);
			Assert.DoesNotContain("SkillTwo/Skill_0/checktext", s[12]);
			Assert.Contains("SkillOne/Skill_0/checktext: In use", s[12]);
			Assert.DoesNotContain("Exception", run.MemLog);
			Assert.Equal(1, hero.MemJobs[0].skillslot1);
			Assert.Equal(2, hero.MemJobs[0].skillslot3);
			Assert.Equal(4, hero.MemJobs[0].skillslot4);
		}
	}
}
