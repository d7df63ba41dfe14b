using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class InventoryTests
{
	const string Inven = "InventoryWin/Inventory/";
	const string Smelt = "Item_PopUps/Item_buildup_PopUp/";

	// An account whose hero goes straight to the town, already checked in today (so no attendance
	// window holds the town's start), with a sword and an armour in the bag.
	static CServerCharacter Seed(CHostRun run_, int money_)
	{
		CServerCharacter hero = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Hero", 1);
		hero.MemMoney = money_;
		hero.MemLastAttendance = DateTime.Now;
		hero.AddItem(1200);
		hero.AddItem(1210);
		return hero;
	}

	static List<string> Run(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(300, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Inventory",
			"click " + Inven + "ItemScroll/Item_Scroll_View/Item_Grid/Item0/Slot0");
		all.AddRange(commands_);
		return run_.Run(all.ToArray());
	}

	[Fact]
	public void The_hero_equips_enchants_and_takes_off_a_sword_and_the_stats_follow()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = Seed(run, 5000);
			List<string> s = Run(run,
				"click " + Inven + "ItemPopUp/EquipBtn",
				"click " + Inven + "Center/PopUpBtn",
				"click " + Inven + "MyPlayerPopUp/CloseBtn",
				"click " + Inven + "Center/Info/Item0",
				"click " + Inven + "ItemPopUp_Left/Durability/UpGradeBtn",
				"click " + Smelt + "buildupBtn",
				"wait 140",
				"click " + Smelt + "ClaseBtn",
				"click " + Inven + "ItemPopUp_Left/EquipBtn",
				"click " + Inven + "Center/PopUpBtn");
			// s[0] is the start, then one screen a command: s[5] the inventory, s[6] the sword.
			Assert.True(s[5].Contains("ItemScroll/SoldierCount/text: 2 / 30"), run.MemLog);
			Assert.Contains("ItemPopUp/Titile/text: [FFFFFF][Normal]Sword", s[6]);
			Assert.Contains("ItemScroll/SoldierCount/text: 1 / 30", s[7]);
			Assert.Contains("MyPlayerPopUp/Info2/Attack/Value: 20", s[8]);
			Assert.Contains("buildupBtn/moneytext: 300", s[11]);
			Assert.Contains("Item_buildup_PopUp/name: [FFFFFF][Normal]Sword +1", s[13]);
			Assert.Contains("TopMenu/Gold/Value: 4,700", s[13]);
			Assert.Contains("Item_Grid/Item0/Slot0/enchant: +1", s[15]);
			Assert.Contains("MyPlayerPopUp/Info2/Attack/Value: 10", s[16]);
			Assert.DoesNotContain("Exception", run.MemLog);
			CServerItem sword = hero.FindItemByCode(1200);
			Assert.Equal(1, sword.MemEnchant);
			Assert.Equal(4700, hero.MemMoney);
		}
	}

	// A failed enchant still costs its gold and takes a point of durability; with too little gold
	// left the popup offers the gold shop and sends nothing.
	[Fact]
	public void A_failed_enchant_costs_durability_and_the_next_one_is_refused_without_the_gold()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = Seed(run, 300);
			run.MemServer.MemEnchantSuccessPercent = 0;
			List<string> s = Run(run,
				"click " + Inven + "ItemPopUp/Durability/UpGradeBtn",
				"click " + Smelt + "buildupBtn",
				"wait 140",
				"click " + Smelt + "buildupBtn");
			Assert.True(s[9].Contains("DurabilityBar/Durability: 4 / 5"), run.MemLog);
			Assert.DoesNotContain("Sword +1", s[9]);
			Assert.Contains("TopMenu/Gold/Value: 0", s[9]);
			Assert.Contains("PopUp/Type_1/detail: Not enough gold.", s[10]);
			Assert.Equal(4, hero.FindItemByCode(1200).MemDurability);
			Assert.Equal(0, hero.FindItemByCode(1200).MemEnchant);
			Assert.Equal(0, hero.MemMoney);
			Assert.DoesNotContain(run.MemServer.MemLog, l_ => l_.Contains("X2G_IT_ENCHANT_TRY_REQ"));
		}
	}
}
