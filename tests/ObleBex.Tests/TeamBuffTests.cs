using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class TeamBuffTests
{
	const string Inven = "InventoryWin/Inventory/";

	static List<string> Run(CHostRun run_, params string[] commands_)
	{
		List<string> all = new List<string> {
			"click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0",
			"type GUI_LoginWin/GUI_Login/Login/Login_ID tester",
			"click GUI_LoginWin/GUI_Login/Login/OK",
			"wait 300",
			"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Inventory" };
		all.AddRange(commands_);
		return run_.Run(all.ToArray());
	}

	[Fact]
	public void Explore()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Hero", 1);
			hero.MemLastAttendance = DateTime.Now;
			hero.AddCard(3001).MemSlot = 1;
			hero.AddCard(3002).MemSlot = 2;
			List<string> s = Run(run,
				"click " + Inven + "SoldierScroll/MyInfo/HelpBtn",
				"click TeamBuffWin/TeamBuff/OkBtn",
				"click Grid/Item0/Slot1",
				"click " + Inven + "Center/Btn_5",
				"click SoldierTeamBuffPopUp/Ok_Btn",
				"click " + Inven + "Center/PopUpBtn",
				"click " + Inven + "MyPlayerPopUp/SkillOne/ChangeBtn",
				"click SkillChoice_PopUp/Skill0/checkBtn",
				"click SkillChoice_PopUp/OkBtn",
				"click SkillChoice_PopUp/Skill2/checkBtn",
				"click SkillChoice_PopUp/OkBtn",
				"wait 5");
			System.IO.File.WriteAllText("/tmp/teambuff-explore.txt", string.Join("\n=====\n", s) + "\n#####LOG\n" + run.MemLog);
		}
	}
}
