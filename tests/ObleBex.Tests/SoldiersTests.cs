using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class SoldiersTests
{
	const string Inven = "InventoryWin/Inventory/";
	const string Enchant = Inven + "Soldier_PopUps/SoulBuildup_PopUp/";
	// The soldier list's first row ("Scroll View" holds a space, so the path starts at its grid).
	const string Row = "Grid/Item0/";

	// An account whose hero goes straight to the town, already checked in today, with three
	// soldier cards: a Squire in battle slot 1, then (as the list sorts them) a Hunter of a higher
	// rank and a third card of code third_.
	static CServerCharacter Seed(CHostRun run_, int money_, ushort third_, out CServerCard squire_, out CServerCard hunter_)
	{
		CServerCharacter hero = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Hero", 1);
		hero.MemMoney = money_;
		hero.MemLastAttendance = DateTime.Now;
		squire_ = hero.AddCard(3001);
		squire_.MemSlot = 1;
		hunter_ = hero.AddCard(3002);
		hero.AddCard(third_);
		return hero;
	}

	static List<string> Run(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(300, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Inventory");
		all.AddRange(commands_);
		return run_.Run(all.ToArray());
	}

	[Fact]
	public void The_hunter_takes_the_squires_battle_slot_and_is_enchanted_with_a_card()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCard squire, hunter;
			CServerCharacter hero = Seed(run, 5000, 3003, out squire, out hunter);
			List<string> s = Run(run,
				"click " + Row + "Slot1",
				"click " + Inven + "Center/ParticipateBtn",
				"click " + Inven + "Participate/SoldierInfo/Slot0",
				"click " + Inven + "Center/Btn_4",
				"click " + Row + "Slot2",
				"click " + Enchant + "StartBtn",
				"wait 140",
				"click SoldierEftPopUpWin/SoldierEftPopUp/Images/ModelRotation");
			// s[5] the inventory with the cards of the world enter; the Squire (slot 1) first.
			Assert.True(s[5].Contains("SoldierScroll/SoldierCount/text: 3 / 30"), run.MemLog);
			Assert.Contains(Row + "Slot0/ptext: In team", s[5]);
			Assert.DoesNotContain(Row + "Slot1/ptext", s[5]);
			Assert.Contains("Center/Info/name: Hunter", s[6]);
			Assert.Contains("Center/ParticipateBtn/text: Join team", s[6]);
			// The hero (10 attack, 10 defense, 100 HP) with the Squire, then with the Hunter.
			Assert.Contains("Participate/Info2/Attack/HpValue: 20", s[7]);
			Assert.Contains("Participate/Info2/Attack/HpValue: 24", s[8]);
			Assert.Contains("Participate/Info2/Hp/HpValue: 180", s[8]);
			// The Squire as material: one rank lower, 80%, 100 gold.
			Assert.Contains("StartBtn/moneytext: 100", s[10]);
			Assert.Contains("SuccessText: [5BFE5F]80%", s[10]);
			Assert.Contains("Center/Info/name: Hunter +1", s[12]);
			Assert.Contains("SoldierScroll/SoldierCount/text: 2 / 30", s[12]);
			Assert.Contains(Row + "Slot0/enchant: +1", s[12]);
			Assert.Contains("TopMenu/Gold/Value: 4,900", s[12]);
			Assert.Contains("SoldierEftPopUp/EmptyText_4: +1", s[12]);
			// The result: attack 14 -> 17 (+3), HP 80 -> 100 (+20).
			Assert.Contains("resultPopUp/SoulBuildup/attack/value2: 17", s[13]);
			Assert.Contains("resultPopUp/SoulBuildup/hp/value1: 80", s[13]);
			Assert.Contains("resultPopUp/SoulBuildup/hp/value2: 100", s[13]);
			Assert.DoesNotContain("Exception", run.MemLog);
			Assert.Equal(1, hunter.MemSlot);
			Assert.Equal(1, hunter.MemEnchant);
			Assert.Equal(0, squire.MemSlot);
			Assert.Null(hero.FindCard(squire.MemPk));
			Assert.Equal(4900, hero.MemMoney);
		}
	}

	// The server refuses an enchant the hero can't pay: its reply opens the gold shop popup and
	// both cards stay.
	[Fact]
	public void An_enchant_without_the_gold_shows_the_servers_refusal()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCard squire, hunter;
			CServerCharacter hero = Seed(run, 50, 3003, out squire, out hunter);
			List<string> s = Run(run,
				"click " + Row + "Slot1",
				"click " + Inven + "Center/Btn_4",
				"click " + Row + "Slot2",
				"click " + Enchant + "StartBtn",
				"wait 5");
			Assert.True(s[10].Contains("PopUp/Type_1/detail: Not enough gold."), run.MemLog);
			Assert.Contains("PopUp/Type_1/btn_ok/text: Go\n", s[10]);
			Assert.Contains("SoldierScroll/SoldierCount/text: 3 / 30", s[10]);
			Assert.Equal(0, hunter.MemEnchant);
			Assert.Equal(3, hero.MemCards.Count);
			Assert.Equal(50, hero.MemMoney);
		}
	}

	// A second Squire can't join the team beside the first: a notice, and nothing is sent.
	[Fact]
	public void A_soldier_of_a_kind_already_in_the_team_is_refused()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCard squire, hunter;
			CServerCharacter hero = Seed(run, 0, 3001, out squire, out hunter);
			List<string> s = Run(run,
				"click " + Row + "Slot2",
				"click " + Inven + "Center/ParticipateBtn",
				"click " + Inven + "Participate/SoldierInfo/Slot1");
			Assert.True(s[8].Contains("Notice/Label: That soldier or one of its kind is already in the team."), run.MemLog);
			Assert.Contains("Participate/Info2/Attack/HpValue: 20", s[8]);
			Assert.DoesNotContain(Row + "Slot1/ptext", s[8]);
			Assert.DoesNotContain(Row + "Slot2/ptext", s[8]);
			Assert.Equal(1, hero.MemCards.FindAll(p_ => 0 != p_.MemSlot).Count);
		}
	}
}
