using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class CollectionTests
{
	const string Count = "CollectionList/Category_Main/Main_Count_Text: ";
	const string Kit = "Item_Scroll/Item0/Collection_Bar_Title/";
	const string Titles = "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Title";
	const string Back = "click MainStatusWin/Panel/BackBtn";

	static List<string> Run(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(300);
		all.AddRange(commands_);
		return run_.Run(all.ToArray());
	}

	// The book counts what the hero holds (a sword, a Squire) and what it held before (the leather
	// armour); the Warrior's kit reward is taken. Then a reached title gives its honor and, chosen,
	// is worn when the title window closes.
	[Fact]
	public void The_book_shows_what_was_collected_its_reward_is_taken_and_a_title_is_worn()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = run.AddHero("Hero");
			hero.AddItem(1200);
			hero.MemItemCollection.Add(1210);
			hero.AddCard(3001);
			hero.MemSpecialRewards.Add(new _stSpesialReward { pk = 77, code = 4001, state = 1 });
			hero.AddTitle(9001, 2, 50).MemValue = 10;
			hero.AddTitle(9002, 1, 20).MemValue = 5;
			List<string> s = Run(run,
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Collection",
				"click Category_Main/Btn_Group/Hounds_Btn",
				"click SoldierCollectionWin2/SoldierCollection/Tab_Group/Tab_My",
				"click Item_Scroll/Item1/Row_0/Slot2",
				"click SoldierCollection_LobbyWin/Type_2/btn_ok",
				"click " + Kit + "OK_Reward",
				"wait 5",
				Back,
				Titles,
				"click TitleInfoWin/Scroll/Grid/Item0",
				"wait 5",
				"click AchievementPopupWin/Popup/Popup1/OK_Btn",
				"click TitleInfoWin/Scroll/Grid/Item0",
				Back,
				"wait 5",
				Titles);
			// s[5] the soldiers: one of three, the Squire of the fire group.
			Assert.True(s[5].Contains(Count + "[9AFF40]1[FFFFFF] / 3"), run.MemLog);
			Assert.Contains("Soldier_Scroll/Item0/Collection_Bar_Title/Title/Title_Text: Fire soldiers", s[5]);
			Assert.Contains("Soldier_Scroll/Item0/Collection_Bar_Title/Bar_Count_Text: [9AFF40]1[FFFFFF] / 1", s[5]);
			// The nature category shows its group only.
			Assert.Contains("Soldier_Scroll/Item0/Collection_Bar_Title/Title/Title_Text: Nature soldiers", s[6]);
			Assert.DoesNotContain("Fire soldiers", s[6]);
			// The equipment: the sword and the armour of the kit's three, the helm not yet.
			Assert.Contains(Count + "[9AFF40]2[FFFFFF] / 3", s[7]);
			Assert.Contains(Kit + "Title/text: Warrior's kit", s[7]);
			Assert.Contains(Kit + "Title/Cnt: [9AFF40]2[FFFFFF] / 3", s[7]);
			Assert.DoesNotContain(Kit + "Edge", s[7]);
			Assert.Contains("Type_2/ItemName: Item: Iron helm", s[8]);
			Assert.Contains("Type_2/Info/Attack/Value: 3", s[8]);
			Assert.Contains(Kit + "Edge: Received", s[11]);
			Assert.Contains("PopUp/Type_1/detail: The reward was received.", s[11]);
			Assert.Equal(2, hero.MemSpecialRewards[0].state);
			// The titles: the Collector's reward waits (a badge), then its honor is taken.
			Assert.Contains("Title_Tab/New/Count: 1", s[13]);
			Assert.Contains("Info/Name: No title", s[13]);
			Assert.Contains("Scroll/Grid/Item0/Name: Collector", s[13]);
			Assert.Contains("Scroll/Grid/Item1/Progress: 10 / 10", s[13]);
			Assert.Contains("Popup/Popup1/Text: 20 honor gained.", s[15]);
			Assert.Contains("Info/Fame: 20", s[15]);
			Assert.DoesNotContain("Title_Tab/New", s[15]);
			Assert.Contains("Info/Name: Collector", s[17]);
			Assert.Contains("Info/Ability: Defense +1", s[17]);
			// Worn on closing: the window opens on it again.
			Assert.Contains("Info/Name: Collector", s[20]);
			Assert.Equal(9002u, hero.MemTitleCode);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	// Clicking a title not reached leaves no title chosen: closing the window takes the worn one
	// off (the request's pk 0).
	[Fact]
	public void Leaving_no_title_chosen_takes_the_worn_one_off()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = run.AddHero("Hero");
			hero.MemTitleCode = 9001;
			hero.AddTitle(9001, 2, 50);
			hero.AddTitle(9002, 0, 20);
			List<string> s = Run(run, Titles, "click TitleInfoWin/Scroll/Grid/Item0", Back, "wait 5", Titles);
			Assert.True(s[5].Contains("Info/Name: Slime hunter"), run.MemLog);
			Assert.Contains("Scroll/Grid/Item0/Name: Collector", s[5]);
			Assert.Contains("Info/Name: No title", s[6]);
			Assert.Contains("Info/Name: No title", s[9]);
			Assert.Equal(0u, hero.MemTitleCode);
		}
	}

	// A soldier and a helm of the book received by mail are announced as collected: new on the
	// book's tabs until seen (the soldier) or until the book closes (the helm).
	[Fact]
	public void What_is_collected_in_the_town_is_new_until_the_book_closes()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = run.AddHero("Hero");
			hero.AddCard(3001);
			hero.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MERCENARY, 3002, 1, "A hunter");
			hero.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_ITEM, 1290, 1, "A helm");
			run.MemServer.MemCollectionItemCodes.AddRange(new ushort[] { 1200, 1210, 1290 });
			List<string> s = Run(run,
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Mail",
				"wait 10",
				"click MailBoxWin/MailBox/AllReciveBtn",
				"wait 20",
				"click PopupWin/PopUp/Type_0/btn_ok",
				Back,
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Collection",
				"click Soldier_Scroll/Item3/Row_0/Slot0",
				"wait 20",
				"key Escape",
				"key Escape",
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Collection");
			Assert.True(s[11].Contains("Tab_Group/Tab_Buy/New_Count/Count: 1"), run.MemLog);
			Assert.Contains("Tab_Group/Tab_My/New_Count/Count: 1", s[11]);
			Assert.Contains(Count + "[9AFF40]2[FFFFFF] / 3", s[11]);
			Assert.Contains("Soldier_Scroll/Item2/Collection_Bar_Title/Bar_Count_Text: [9AFF40]1[FFFFFF] / 1", s[11]);
			// The Hunter seen: its tab's badge goes, the helm's stays.
			Assert.Contains("Collection_Info/Name: Hunter", s[12]);
			Assert.DoesNotContain("Tab_Buy/New_Count", s[12]);
			Assert.Contains("Tab_My/New_Count/Count: 1", s[12]);
			Assert.DoesNotContain("New_Count", s[16]);
			Assert.Contains(Count + "[9AFF40]2[FFFFFF] / 3", s[16]);
		}
	}
}
