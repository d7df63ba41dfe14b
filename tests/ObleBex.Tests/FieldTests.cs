using System.Collections.Generic;
using GameServer;
using Xunit;

public class FieldTests
{
	const uint FIELD = 2000;

	// An account whose character goes straight to the town, without the attendance window.
	static CServerCharacter Seed(CHostRun run_)
	{
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Hero", 1);
		c.MemLastAttendance = System.DateTime.Now;
		return c;
	}

	// Logs in, opens the dungeon map from the town, then runs commands_.
	static List<string> OpenMap(CHostRun run_, params string[] commands_)
	{
		List<string> commands = new List<string> { "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0",
			"type GUI_LoginWin/GUI_Login/Login/Login_ID tester", "click GUI_LoginWin/GUI_Login/Login/OK", "wait 300",
			"click MainTopRightWin/Dungeon", "wait 10" };
		commands.AddRange(commands_);
		return run_.Run(commands.ToArray());
	}

	[Fact]
	public void The_map_turns_its_pages_picks_a_difficulty_and_goes_back_to_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			Seed(run);
			List<string> screens = OpenMap(run, "click FieldBackWin/Field_1/MoveRight", "click FieldBackWin/Field_1/MoveRight",
				"click FieldFrontWin/FieldFront/SortClass", "click FieldSortWin/MultiDrop/Select2", "click MainStatusWin/Panel/BackBtn", "wait 5");
			string map = screens[6], second = screens[7], first = screens[8], sort = screens[9], picked = screens[10], town = screens[12];
			Assert.True(map.Contains("Field_1/Title/text: 1. Green hills"), run.MemLog);
			Assert.Contains("Field_1/BottomMenu/Shop/Label: Shop", map);
			Assert.Contains("Panel/Title: Dungeon map", map);
			Assert.Contains("FieldFront/SortClass/Label: Easy", map);
			Assert.Contains("FieldFront/DG_Gruop/DG0_0/DG_Btn/Text_Group/Normal_text: Slime cave", map);
			Assert.Contains("Field_1/Title/text: 2. Misty marsh", second);
			Assert.Contains("Field_1/Title/text: 1. Green hills", first);
			Assert.Contains("MultiDrop/Select2/Label: Normal", sort);
			Assert.Contains("FieldFront/SortClass/Label: Normal", picked);
			Assert.DoesNotContain("FieldSortWin", picked);
			Assert.DoesNotContain("FieldBackWin", town);
			Assert.DoesNotContain("FieldFrontWin", town);
			Assert.Contains("MainTopRightWin", town);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void The_field_on_the_map_leads_into_the_field_frame_where_the_server_keeps_the_hero()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = Seed(run);
			List<string> screens = OpenMap(run, "click FieldBackWin/Field_1/MoveRight", "click FieldFrontWin/FieldFront/DG_Gruop/DG0_0/DG_Btn", "wait 10",
				"click DungeonEnterWin/DungeonEnter/Dungeon", "click DungeonSoldierRentalPopUpWin/DungeonSoldierRentalPopUp/Botton_In", "wait 300");
			string map = screens[7], entry = screens[9], field = screens[screens.Count - 1];
			Assert.True(map.Contains("FieldFront/DG_Gruop/DG0_0/DG_Btn/Text_Group/Normal_text: Green meadow"), run.MemLog);
			Assert.Contains("DungeonEnter/Dungeon_Info/Dungeon_Title: Green meadow", entry);
			Assert.Equal(FIELD, c.MemZoneCode);
			Assert.Contains("MyInfo/Name: Hero", field);
			Assert.DoesNotContain("FieldBackWin", field);
			Assert.DoesNotContain("DungeonEnterWin", field);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}
}
