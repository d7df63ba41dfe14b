/*
 * Walks the town guide at several of its stages. Each test seeds either a character with a saved
 * tutorial state or, for a new hero, the server's setting for new characters. It then clicks
 * through the guide's texts and targets and checks the guide window's lines and the state saved on
 * the character. The login steps type "tester", the account that the seeded tests create, so the
 * login reaches the seeded character.
 */
using System.Collections.Generic;
using GameServer;
using ObleBex;
using Xunit;

public class TutorialTests
{
	const string Channel = "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0";
	/// <summary>
	/// The typed id has to match the account name passed to AddAccount in the tests that use it.
	/// </summary>
	const string TypeId = "type GUI_LoginWin/GUI_Login/Login/Login_ID tester";
	const string Ok = "click GUI_LoginWin/GUI_Login/Login/OK";
	/// <summary>
	/// This is the guide window's header in a dump; its lines follow the header indented by two
	/// spaces, which is why the asserts join them with a newline.
	/// </summary>
	const string Guide = "[UI Root/Camera_5/Anchor-Center/TutorialWin]";

	[Fact]
	public void A_new_character_plays_the_opening_and_meets_the_guide_in_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			// This is set before the hero is made, and with it this run shows the opening scenario
			// before the town.
			run.MemServer.MemNewCharTutorial = (byte)TUTORIAL_STATUS.TUTORIAL_NONE;
			List<string> screens = run.Run(CHostRun.NewHero("Hero", 300,
				// The opening's text, then its skip button.
				"click TutorialScenario/BG00",
				"click TutorialScenario/Btn",
				"wait 250",
				// The first day's attendance, then the guide.
				"click AttendanceWin/Attendance/Btn",
				"wait 20",
				"key Escape",
				"key Escape").ToArray());

			// Each of the two Escapes advances the guide's text, so the town with the welcome text
			// is the third dump from the end.
			string town = screens[screens.Count - 3];
			Assert.True(town.Contains("MyInfo/Name: Hero"), run.MemLog);
			Assert.Contains(Guide + "\n  MainText/Info_Text: Welcome to the town, hero.", town);
			Assert.Contains("MainText/Info_Text: I will show you around. Follow my finger.", screens[screens.Count - 2]);
			// The last text read, the guide points at the quest button.
			Assert.Contains(Guide + "\n--", screens[screens.Count - 1] + "--");
			Assert.DoesNotContain("no such object", run.MemLog);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void The_guide_points_at_the_inventory_and_the_gear_to_wear()
	{
		using (CHostRun run = new CHostRun())
		{
			// The character is made straight on the server instead of through AddHero. Attendance
			// is set to now, and this script has no attendance click, unlike the first test's.
			CServerCharacter c = run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Veteran", 1);
			// The guide resumes at this saved state, so the first guide text after login is the
			// one for the quest reward.
			c.MemTutorial = (byte)eTutorialState.FIRST_QUEST_REWARD;
			c.MemLastAttendance = System.DateTime.Now;
			CServerItem armour = c.AddItem(1210);
			CServerItem sword = c.AddItem(1200);
			// The asserted indices are fixed by this list: 7 follows the inventory's wait, 8 the
			// first slot, 10 the wait after the first equip, 11 the second slot and 13 the last
			// wait. Adding a step here shifts every one of them.
			List<string> screens = run.Run(Channel, TypeId, Ok, "wait 250",
				"key Escape",
				// The finger's target is lifted onto the guide's cover.
				"click TutorialWin/Tutorial/Inventory",
				"wait 20",
				"click TutorialWin/Tutorial/Slot1",
				"click InventoryWin/Inventory/ItemPopUp/EquipBtn",
				"wait 20",
				"click TutorialWin/Tutorial/Slot0",
				"click InventoryWin/Inventory/ItemPopUp/EquipBtn",
				"wait 20");

			Assert.True(screens[4].Contains("MainText/Info_Text: You got your first quest reward."), run.MemLog);
			// The two items added above fill 2 of the 30 inventory places.
			Assert.True(screens[7].Contains("Inventory/ItemScroll/SoldierCount/text: 2 / 30"), run.MemLog);
			Assert.Contains("Tutorial/Sub_Text: Pick an item to wear.", screens[7]);
			Assert.Contains("Tutorial/Sub_Text: Wear it.", screens[8]);
			Assert.Contains("Tutorial/Sub_Text: Pick another item.", screens[10]);
			Assert.Contains("Tutorial/Sub_Text: Wear this one too.", screens[11]);
			Assert.Contains("MainText/Info_Text: Good. Gear makes you stronger.", screens[13]);
			Assert.True(armour.IsEquipped);
			Assert.True(sword.IsEquipped);
		}
	}

	[Fact]
	public void The_guide_puts_a_soldier_in_the_team_enchants_it_and_leaves_the_inventory()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Veteran");
			c.MemTutorial = (byte)eTutorialState.FIRST_QUEST_REWARD;
			// Two items for the equip steps and two soldiers: the Hunter goes into the team and
			// the Squire is used up as the enchant's material.
			c.AddItem(1210);
			c.AddItem(1200);
			CServerCard squire = c.AddCard(3001);
			CServerCard hunter = c.AddCard(3002);
			// Clicking the guide's text box advances it; the script uses this wherever the guide
			// waits on its text rather than on a target.
			const string Text = "click TutorialWin/MainText/BackGround";
			List<string> screens = run.Run(CHostRun.LogIn(250, Text,
				// The equip steps, as above.
				"click TutorialWin/Tutorial/Inventory", "wait 20",
				"click TutorialWin/Tutorial/Slot1", "click InventoryWin/Inventory/ItemPopUp/EquipBtn", "wait 20",
				"click TutorialWin/Tutorial/Slot0", "click InventoryWin/Inventory/ItemPopUp/EquipBtn", "wait 20", Text,
				// The soldier (the Hunter, listed first), its team slot, the team buffs' help.
				"click TutorialWin/Tutorial/Slot0",
				"click InventoryWin/Inventory/Center/ParticipateBtn",
				"click InventoryWin/Inventory/Participate/SoldierInfo/Slot0", Text,
				"click InventoryWin/Inventory/Participate/BuffBg/HelpBtn",
				"click TeamBuffWin/TeamBuff/OkBtn", Text,
				// The enchant, the Squire (the first soldier out of the team) as its material.
				"click InventoryWin/Inventory/Center/Btn_4", Text,
				"click TutorialWin/Tutorial/Slot1",
				"click InventoryWin/Inventory/Soldier_PopUps/SoulBuildup_PopUp/StartBtn", "wait 140",
				"click SoldierEftPopUpWin/SoldierEftPopUp/Images/ModelRotation",
				"click SoldierEftPopUpWin/SoldierEftPopUp/resultPopUp/OkBtn", "wait 10", Text,
				"click MainStatusWin/Panel/BackBtn").ToArray());

			// Counted from the end, this is the dump after the wait that follows the enchant
			// result's OK, before the last text click and the back button.
			string done = screens[screens.Count - 3];
			Assert.True(done.Contains("MainText/Info_Text: The enchant is done."), run.MemLog);
			string last = screens[screens.Count - 1];
			Assert.Contains("MainText/Info_Text: Now let us go to battle.", last);
			Assert.DoesNotContain("InventoryWin", last);
			// Slot 1 is where the team click put the Hunter, and its enchant level is 1 after one
			// enchant.
			Assert.Equal(1, hunter.MemSlot);
			Assert.Equal(1, hunter.MemEnchant);
			// The Squire was spent as material, so looking it up by its key finds nothing.
			Assert.Null(c.FindCard(squire.MemPk));
			// The save point after the team steps.
			Assert.Equal((byte)eTutorialState.INVENTORY_END, c.MemTutorial);
		}
	}

	[Fact]
	public void The_guide_ends_the_tutorial_on_the_server()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Veteran", 1);
			// With SHOP_GACHA_END saved, the login resumes at the guide's last texts. The two
			// Escapes read them, and the final wait comes before the window and state checks.
			c.MemTutorial = (byte)eTutorialState.SHOP_GACHA_END;
			c.MemLastAttendance = System.DateTime.Now;
			List<string> screens = run.Run(Channel, TypeId, Ok, "wait 250", "key Escape", "key Escape", "wait 10");

			Assert.True(screens[4].Contains("MainText/Info_Text: That is all I can teach you."), run.MemLog);
			Assert.Contains("MainText/Info_Text: Good luck, hero.", screens[5]);
			Assert.DoesNotContain("TutorialWin", screens[screens.Count - 1]);
			Assert.Equal((byte)TUTORIAL_STATUS.TUTORIAL_COMPLETE, c.MemTutorial);
		}
	}
}
