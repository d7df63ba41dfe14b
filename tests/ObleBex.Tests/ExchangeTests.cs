/*
 * Exercises the player exchange: buying another seller's item, collecting the gold of a sale that
 * sold, putting an item on sale for a fee, taking it back, refusals made by the client or by the
 * server, and paging. Seed, AddCharacter and AddSale build server state directly. AddSale takes
 * the item out of the seller's bag and wraps it in a sale with a new pk and a one-day end time.
 * InExchange gives every command a wait and keeps only the screens after those waits. Tests then
 * check the screens, the character's gold and bag, and the sale records on the server.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class ExchangeTests
{
	const string BuyRow0 = "click ExChangeWin/ExChange/BuyList/Scroll/Item0/Btn";
	const string Buy = "click ExChange_PopupWin/Item_Register_PopUp/BuyBtn";
	const string MyTab = "click ExChangeWin/ExChange/Tab_Group/Tab_My";
	/// <summary>
	/// Path prefix of the first row of the player's own sales; "ExChangeWin/" is prepended when it
	/// is clicked.
	/// </summary>
	const string Sale0 = "ExChange/MyRegister/SaleList/SaleScroll/Item0/";
	const string Register = "ExChange_PopupWin/Item_Register_PopUp/";

	// Account tester in the town with money_ gold and a +5 sword, and a +6 armour that "other" has
	// put on sale for 400.
	static CServerCharacter Seed(CHostRun run_, int money_, out CServerExchangeItem sale_)
	{
		CServerCharacter c = AddCharacter(run_, "tester", "Hero");
		c.MemMoney = money_;
		c.AddItem(1200).MemEnchant = 5;
		sale_ = AddSale(run_, AddCharacter(run_, "other", "Other"), 1210, 6, 400);
		return c;
	}

	static CServerCharacter AddCharacter(CHostRun run_, string id_, string nick_)
	{
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount(id_), nick_, 1);
		c.MemLastAttendance = DateTime.Now;
		return c;
	}

	static CServerExchangeItem AddSale(CHostRun run_, CServerCharacter seller_, ushort itemcode_, byte enchant_, uint price_)
	{
		CServerItem item = seller_.AddItem(itemcode_);
		item.MemEnchant = enchant_;
		// The item leaves the bag while on sale; taking the sale back or buying it puts it in a
		// bag.
		seller_.MemItems.Remove(item);
		CServerExchangeItem sale = new CServerExchangeItem { MemExchangePk = CGameServer.NextExchangePk(), MemSeller = seller_,
			MemItem = item, MemPrice = price_, MemEndTime = DateTime.Now.AddDays(1).Ticks };
		run_.MemServer.MemExchange.Add(sale);
		return sale;
	}

	// Logs in, opens the exchange from the main menu and runs commands_, each given time for the
	// server's replies; the screens from the exchange on, one a command.
	static List<string> InExchange(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(300, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/ExChange", "wait 15");
		foreach (string command in commands_)
			all.AddRange(new string[] { command, "wait 15" });
		List<string> screens = run_.Run(all.ToArray());
		List<string> waited = new List<string>();
		// Starts at the screen that follows the wait after the exchange opens and steps over each
		// command's own screen: with 2 commands and 20 screens it keeps 15, 17 and 19.
		for (int i = screens.Count - 1 - 2 * commands_.Length; i < screens.Count; i += 2)
			waited.Add(screens[i]);
		return waited;
	}

	[Fact]
	public void An_item_is_bought_a_sale_received_registered_and_taken_back()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerExchangeItem bought;
			CServerCharacter c = Seed(run, 1000, out bought);
			CServerExchangeItem sold = AddSale(run, c, 1210, 7, 300);
			// State 2, the state a bought sale ends in (as the assertion on bought shows),
			// together with MemKnow 0 gives the My tab its badge of 1.
			sold.MemState = 2;
			sold.MemKnow = 0;
			List<string> screens = InExchange(run, BuyRow0, Buy, "click ExChange_PopupWin/Type_2/ok_btn",
				MyTab, "click ExChangeWin/" + Sale0 + "Btn",
				"click ExChangeWin/ExChange/MyRegister/ItemList/Scroll/Item0/Slot2",
				"click " + Register + "MoneyText3Cover",
				"type " + Register + "MoneyText3 1000",
				"click " + Register + "RegisterBtn",
				"click ExChangeWin/" + Sale0 + "Btn",
				"click PopupWin/PopUp/Type_1/btn_ok");

			// The buy list, and the badge of the sale that ended unseen
			Assert.True(screens[0].Contains("BuyList/Scroll/Item0/ItemName: Leather armour"), run.MemLog);
			Assert.Contains("BuyList/Scroll/Item0/Gold_Text: 400", screens[0]);
			Assert.Contains("Tab_My/New_Count/Count: 1", screens[0]);
			Assert.Contains("Item_Register_PopUp/MoneyText3: 400", screens[1]);
			Assert.Contains("Type_2/ItemName: [Normal]Leather armour", screens[2]);
			// Gold traced: 1,000 less the armour's 400 is 600, plus the 300 received is 900, less
			// the 50 fee is 850; taking the sword back returns no fee.
			Assert.Contains("TopMenu/Gold/Value: 600", screens[2]);
			Assert.DoesNotContain("BuyList/Scroll/Item0", screens[3]);
			// My sales: the sold one is received
			Assert.Contains(Sale0 + "Time_Text: [75FF0F]Sold", screens[4]);
			Assert.Contains(Sale0 + "Btn/Label: Receive", screens[4]);
			Assert.Contains("TopMenu/Gold/Value: 900", screens[5]);
			Assert.DoesNotContain(Sale0, screens[5]);
			// The sword (after the bought armour in the bag's list) goes on sale for 1,000, fee 50
			Assert.Contains("Titlie/ItemName: [Normal]Sword", screens[6]);
			Assert.Contains("Item_Register_PopUp/MoneyText2: 100,000", screens[6]);
			Assert.Contains("RegisterBtn/moneytext: 50", screens[8]);
			Assert.Contains(Sale0 + "ItemName: [Normal]Sword", screens[9]);
			Assert.Contains(Sale0 + "Gold_Text: 1,000", screens[9]);
			Assert.Contains(Sale0 + "Btn/Label: Cancel", screens[9]);
			Assert.Contains("TopMenu/Gold/Value: 850", screens[9]);
			Assert.DoesNotContain("Slot2/enchant", screens[9]);
			Assert.Contains("detail: Take this item off sale?", screens[10]);
			// Taken back: the sword is in the bag again
			string last = screens[screens.Count - 1];
			Assert.DoesNotContain(Sale0, last);
			Assert.Contains("ItemList/Scroll/Item0/Slot2/enchant: +5", last);

			Assert.Equal(850, c.MemMoney);
			// AddSale removed the hero's own 1210, so the bag holds the bought armour and the
			// sword that came back.
			Assert.Equal(new ushort[] { 1210, 1200 }, c.MemItems.ConvertAll(p => p.MemItemCode));
			Assert.Empty(run.MemServer.MemExchange.FindAll(p => p.MemSeller == c));
			Assert.Equal(2, bought.MemState);
			Assert.Same(c, bought.MemBuyer);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void A_purchase_the_player_cannot_pay_is_refused_without_asking_the_server()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerExchangeItem sale;
			// 100 gold against a price of 400: the client refuses, and the sale stays listed in
			// state 1.
			CServerCharacter c = Seed(run, 100, out sale);
			List<string> screens = InExchange(run, BuyRow0, Buy);

			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("detail: Not enough gold."), run.MemLog);
			Assert.Contains("TopMenu/Gold/Value: 100", last);
			Assert.Equal(1, sale.MemState);
			Assert.Single(c.MemItems);
		}
	}

	[Fact]
	public void A_sale_bought_already_shows_the_servers_refusal()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerExchangeItem sale;
			CServerCharacter c = Seed(run, 1000, out sale);
			// The row stays listed until the purchase's result is closed: bought a second time.
			List<string> screens = InExchange(run, BuyRow0, Buy, BuyRow0, Buy);

			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("detail: That sale is no longer on offer."), run.MemLog);
			Assert.Contains("TopMenu/Gold/Value: 600", last);
			Assert.Contains(run.MemServer.MemLog, p => p.Contains("X2G_IT_EXCHANGE_BUY_ITEM_REQ"));
			Assert.Equal(600, c.MemMoney);
			Assert.Equal(2, c.MemItems.Count);
		}
	}

	[Fact]
	public void A_search_of_more_than_a_page_is_paged_by_twenty()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerExchangeItem sale;
			Seed(run, 1000, out sale);
			// Twenty more sales priced 401 to 420 besides the seeded 400: 21 rows, so the first
			// page shows 420 down to 401 and the second only the 400 sale.
			for (uint i = 1; i <= 20; i++)
				AddSale(run, sale.MemSeller, 1210, 6, 400 + i);
			List<string> screens = InExchange(run, "click ExChange_PopupWin/Page/PageUp");

			Assert.True(screens[0].Contains("Page/PageValue: 1 / 2"), run.MemLog);
			Assert.Contains("BuyList/Scroll/Item0/Gold_Text: 420", screens[0]);
			Assert.Contains("BuyList/Scroll/Item19/Gold_Text: 401", screens[0]);
			Assert.Contains("Page/PageValue: 2 / 2", screens[1]);
			Assert.Contains("BuyList/Scroll/Item0/Gold_Text: 400", screens[1]);
			Assert.DoesNotContain("BuyList/Scroll/Item1/", screens[1]);
		}
	}
}
