using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class GachaTests
{
	// The shop's tickets tab: the item box (shop code 111, 500 gold), then the soldier call (112,
	// 800 gold); a soldier drawn again is bought as the call's next item (113, 720 gold).
	const string BuyBox = "click Shop_NormalWin/Shop_Normal/ScrollGroup/scroll/Item0/Botton";
	const string BuyCall = "click Shop_NormalWin/Shop_Normal/ScrollGroup/scroll/Item1/Botton";
	const string PopupOk = "click PopupWin/PopUp/Type_1/btn_ok";

	// Account tester with a warrior in the town holding money_ gold, its attendance taken today, and
	// the server's boxes: the item box gives the Lucky blade (1230) for boxPrice_, the soldier call a
	// Hunter (3002), the call again a Squire (3001).
	static CServerCharacter Seed(CHostRun run_, int money_, int boxPrice_)
	{
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Hero", 1);
		c.MemMoney = money_;
		c.MemLastAttendance = DateTime.Now;
		run_.MemServer.MemShop.AddGacha(111, boxPrice_).MemItemCodes.Add(1230);
		run_.MemServer.MemShop.AddGacha(112, 800).MemCardCodes.Add(3002);
		run_.MemServer.MemShop.AddGacha(113, 720).MemCardCodes.Add(3001);
		return c;
	}

	// Logs in, opens the shop's tickets tab and runs commands_; the screens of commands_.
	static List<string> InTickets(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(400, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Shop",
			"click Shop_NormalWin/Shop_Normal/ScrollGroup/Tab2");
		all.AddRange(commands_);
		List<string> screens = run_.Run(all.ToArray());
		return screens.GetRange(screens.Count - commands_.Length, commands_.Length);
	}

	[Fact]
	public void An_item_and_two_soldiers_drawn_in_the_shop_are_shown_paid_and_kept()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = Seed(run, 3000, 500);
			List<string> s = InTickets(run, BuyBox, PopupOk, "wait 160",
				"click Gacha_ItemWin/Gacha_Item/Btn0",
				BuyCall, PopupOk, "wait 170",
				"click Gacha_SoldierWin/Gacha_Soldier/Btn1", "wait 170",
				"click Gacha_SoldierWin/Gacha_Soldier/Btn0");

			Assert.True(s[1].Contains("Gacha_Item/Item_tex/name: Lucky blade"), run.MemLog);
			Assert.Contains("TopMenu/Gold/Value: 2,500", s[1]);
			Assert.DoesNotContain("Gacha_ItemWin", s[3]);
			Assert.Contains("detail: Buy [D7FFCC]Soldier call[FFFFFF]?", s[4]);
			Assert.Contains("TopMenu/Gold/Value: 1,700", s[5]);
			Assert.Contains("Gacha_Soldier/Btn1/price: 720", s[5]);
			Assert.True(s[6].Contains("SoldierEftPopUp/EmptyText_2: Hunter"), run.MemLog);
			Assert.Contains("TopMenu/Gold/Value: 980", s[7]);
			Assert.Contains("SoldierEftPopUp/EmptyText_2: Squire", s[8]);
			Assert.DoesNotContain("Gacha_SoldierWin", s[9]);
			Assert.DoesNotContain("Exception", run.MemLog);
			Assert.Equal(980, c.MemMoney);
			Assert.Equal(new ushort[] { 1230 }, c.MemItems.ConvertAll(i => i.MemItemCode));
			Assert.Equal(new ushort[] { 3002, 3001 }, c.MemCards.ConvertAll(k => k.MemCode));
		}
	}

	[Fact]
	public void A_draw_the_server_refuses_shows_its_error_and_takes_nothing()
	{
		using (CHostRun run = new CHostRun())
		{
			// The client knows the box at 500, the server asks 900.
			CServerCharacter c = Seed(run, 600, 900);
			List<string> s = InTickets(run, BuyBox, PopupOk, "wait 10");

			string last = s[s.Count - 1];
			Assert.True(last.Contains("detail: Not enough gold."), run.MemLog);
			Assert.Contains("name: Error", last);
			Assert.DoesNotContain("Gacha_ItemWin", last);
			Assert.Contains("TopMenu/Gold/Value: 600", last);
			Assert.Equal(600, c.MemMoney);
			Assert.Empty(c.MemItems);
		}
	}

	[Fact]
	public void A_soldier_call_with_a_full_soldier_list_is_refused_before_the_server()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = Seed(run, 3000, 500);
			c.MemCardInventorySize = 1;
			c.AddCard(3001);
			List<string> s = InTickets(run, BuyCall, PopupOk, "wait 10");

			string last = s[s.Count - 1];
			Assert.True(last.Contains("detail: Your soldier list is full."), run.MemLog);
			Assert.DoesNotContain("Gacha_SoldierWin", last);
			Assert.Equal(3000, c.MemMoney);
			Assert.Single(c.MemCards);
		}
	}
}
