/*
 * Drives the dungeon map: turning its pages, choosing a difficulty and going back to the town. In
 * a two-client run, two players enter the same field zone and one's chat reaches the other. Map
 * spells out the login with an explicit id, so a second client can log in on another account.
 * IntoField moves to the map's second page and enters its first cell alone. The second client runs
 * on its own thread and is joined before its screens are read.
 */
using System.Collections.Generic;
using System.Threading;
using GameServer;
using Xunit;

public class FieldTests
{
	/// <summary>
	/// Zone code registered as a field on the server; both characters are expected to end up there.
	/// </summary>
	const uint FIELD = 2000;

	// Logs in as id_, opens the dungeon map from the town, then runs commands_.
	static string[] Map(string id_, params string[] commands_)
	{
		// Screen 0 is the start and screen k follows the k-th command, so the map opened by this
		// prefix is screens[6].
		List<string> commands = new List<string> { "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0",
			"type GUI_LoginWin/GUI_Login/Login/Login_ID " + id_, "click GUI_LoginWin/GUI_Login/Login/OK", "wait 300",
			"click MainTopRightWin/Dungeon", "wait 10" };
		commands.AddRange(commands_);
		return commands.ToArray();
	}

	// From the map into the field, the first cell of the second page, entered alone.
	static readonly string[] IntoField = { "click FieldBackWin/Field_1/MoveRight", "click FieldFrontWin/FieldFront/DG_Gruop/DG0_0/DG_Btn", "wait 10",
		"click DungeonEnterWin/DungeonEnter/Dungeon", "click DungeonSoldierRentalPopUpWin/DungeonSoldierRentalPopUp/Botton_In", "wait 300" };

	[Fact]
	public void The_map_turns_its_pages_picks_a_difficulty_and_goes_back_to_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			run.AddHero("Hero");
			List<string> screens = run.Run(Map("tester", "click FieldBackWin/Field_1/MoveRight", "click FieldBackWin/Field_1/MoveRight",
				"click FieldFrontWin/FieldFront/SortClass", "click FieldSortWin/MultiDrop/Select2", "click MainStatusWin/Panel/BackBtn", "wait 5"));
			// A second MoveRight brings the first page back, and town is the screen after the
			// final wait.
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
	public void The_field_on_the_map_leads_into_the_field_where_two_players_are_placed_around_each_other()
	{
		using (CHostRun run = new CHostRun())
		using (CHostRun buddy = CHostRun.Beside(run))
		{
			CServerCharacter c = run.AddHero("Hero");
			CServerCharacter b = run.MemServer.AddCharacter(run.MemServer.AddAccount("other"), "Buddy", 2);
			b.MemLastAttendance = System.DateTime.Now;
			run.MemServer.MemFieldZoneCodes.Add(FIELD);
			List<string> heard = null;
			List<string> commands = new List<string>(IntoField);
			// The buddy stays in the field long enough for the hero's chat, sent after a shorter
			// wait, to arrive on its screens.
			commands.Add("wait 600");
			string[] others = Map("other", commands.ToArray());
			// The buddy's client runs concurrently; heard is assigned on that thread and read only
			// after Join.
			Thread other = new Thread(() => heard = buddy.Run(others));
			other.Start();
			commands = new List<string>(IntoField);
			commands.AddRange(new string[] { "wait 200", "click MainTopLeftWin/Chatting", "type ChattingWin/Chat_InputText_WisperText Hello field",
				"submit ChattingWin/Chat_InputText_WisperText" });
			List<string> screens = run.Run(Map("tester", commands.ToArray()));
			other.Join();
			// With IntoField's extra page turn, screens[7] is the second page, screens[9] the
			// entry window and screens[12] the field.
			string map = screens[7], entry = screens[9], field = screens[12];
			Assert.True(map.Contains("FieldFront/DG_Gruop/DG0_0/DG_Btn/Text_Group/Normal_text: Green meadow"), run.MemLog);
			Assert.Contains("DungeonEnter/Dungeon_Info/Dungeon_Title: Green meadow", entry);
			Assert.Contains("MyInfo/Name: Hero", field);
			Assert.DoesNotContain("FieldBackWin", field);
			Assert.DoesNotContain("DungeonEnterWin", field);
			Assert.Equal(FIELD, c.MemZoneCode);
			Assert.Equal(FIELD, b.MemZoneCode);
			// The buddy's last screen carries the hero's line, so the chat crossed between the two
			// players in the field.
			Assert.True(heard[heard.Count - 1].Contains("Chat_OneLine/Chat_InputText/UI_ChatInput_Text: Hero : Hello field"), buddy.MemLog);
			Assert.DoesNotContain("Exception", run.MemLog);
			Assert.DoesNotContain("Exception", buddy.MemLog);
		}
	}
}
