/*
 * Checks the shop against the in-memory server: buying and selling back, refusals by the client
 * and by the server, the shipped world, and the cash tab. Seed gives the account a set amount of
 * gold and puts item 1220 on sale at 300. InShop logs in, opens the shop and returns the screens
 * from the shop on, trimmed the same way as in the request tests. Every purchase uses row 0 of the
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using Xunit;

public class ShopTests
{
	// The first row of the shop's list, as printed (from the window) and as clicked.
	const string Row0 = "Shop_Normal/ScrollGroup/scroll/Item0/";
	const string BuyRow0 = "click Shop_NormalWin/" + Row0 + "Botton";
	const string PopupOk = "click PopupWin/PopUp/Type_1/btn_ok";

	// Account tester with a warrior in the town holding money_ gold and no item, its attendance taken
	// today (the attendance window would hold the town's menu), and the sword on sale at 300 gold.
	static CServerCharacter Seed(CHostRun run_, int money_)
	{
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Hero", 1);
		c.MemMoney = money_;
		c.MemLastAttendance = DateTime.Now;
		run_.MemServer.MemShop.AddItem(101, 1220, 300);
		return c;
	}

	// Logs in, opens the shop from the main menu and runs commands_; the screens from the shop on.
	static List<string> InShop(CHostRun run_, params string[] commands_)
	{
		// Nothing waits after opening the shop, so screens[0] is the shop as first drawn.
		List<string> all = CHostRun.LogIn(400, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Shop");
		all.AddRange(commands_);
		List<string> screens = run_.Run(all.ToArray());
		// Returns the screen before the first command plus one screen per command.
		return screens.GetRange(screens.Count - 1 - commands_.Length, commands_.Length + 1);
	}

	[Fact]
	public void An_item_bought_in_the_shop_lands_in_the_inventory_and_sells_back()
	{
		using (CHostRun run = new CHostRun())
		{
			// Buying drops 1000 gold to 700. The sale popup offers 150 for the sword, so selling
			// it back brings the total to 850.
			CServerCharacter c = Seed(run, 1000);
			List<string> screens = InShop(run, BuyRow0, PopupOk, "wait 10",
				"click MainStatusWin/Panel/BackBtn",
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Inventory",
				"click InventoryWin/Inventory/ItemScroll/Item_Scroll_View/Item_Grid/Item0/Slot0",
				"click InventoryWin/Inventory/ItemPopUp/SaleBtn",
				"click Item_PopUps/Item_sale_PopUp/OkBtn",
				"wait 10");

			Assert.True(screens[0].Contains(Row0 + "NameTex_text: Iron sword"), run.MemLog);
			Assert.Contains(Row0 + "Botton/text: 300", screens[0]);
			Assert.Contains("detail: Buy [D7FFCC]Iron sword[FFFFFF]?", screens[1]);
			Assert.Contains("TopMenu/Gold/Value: 700", screens[3]);
			Assert.Contains("Notice/Label: Iron sword bought.", screens[3]);
			// The bought sword fills one of 30 inventory slots. After the sale the count is back
			// to 0 / 30.
			Assert.Contains("Inventory/ItemScroll/SoldierCount/text: 1 / 30", screens[5]);
			Assert.Contains("Item_sale_PopUp/Name: [FFFFFF][Normal]Iron sword", screens[7]);
			Assert.Contains("Item_sale_PopUp/Money/text: 150", screens[7]);
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("TopMenu/Gold/Value: 850"), run.MemLog);
			Assert.Contains("detail: The item was sold.", last);
			Assert.Contains("Inventory/ItemScroll/SoldierCount/text: 0 / 30", last);
			Assert.Equal(850, c.MemMoney);
			Assert.Empty(c.MemItems);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	// The stand-in as README starts it, with its shipped world: a new account's warrior buys the
	// sword of the client's shop rows.
	[Fact]
	public void A_new_account_buys_from_the_shop_of_the_shipped_world()
	{
		using (CHostRun run = new CHostRun())
		{
			// The world file is read from the test binaries' folder, so it must be copied there
			// with the build.
			run.MemServer.LoadWorld(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "World.txt"));
			// NewHero creates the account through the client. The attendance window has to be
			// clicked away before the town's menu can open the shop.
			List<string> screens = run.Run(CHostRun.NewHero("Hero", 300, "click AttendanceWin/Attendance/Btn", "wait 20",
				"click MainBottomRightWin/MainMenu_Clipping/MainMenu/Shop", BuyRow0, PopupOk, "wait 10").ToArray());

			// screens[13] the town's first entry, [16] the shop.
			Assert.True(screens[13].Contains("Attendance/Account/TopText: Days attended: 1"), run.MemLog);
			Assert.Contains(Row0 + "NameTex_text: Iron sword", screens[16]);
			// A new account in this world starts with 1,000 gold, printed with a thousands
			// separator. The purchase leaves 700.
			Assert.Contains("TopMenu/Gold/Value: 1,000", screens[16]);
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("TopMenu/Gold/Value: 700"), run.MemLog);
			Assert.Contains("Notice/Label: Iron sword bought.", last);
			// The only account is the one the client created, so it is read back by position.
			CServerCharacter c = run.MemServer.MemAccounts[0].MemCharacters[0];
			Assert.Equal(700, c.MemMoney);
			Assert.Equal(1220, Assert.Single(c.MemItems).MemItemCode);
		}
	}

	[Fact]
	public void A_purchase_the_player_cannot_pay_is_refused_without_asking_the_server()
	{
		using (CHostRun run = new CHostRun())
		{
			// 100 gold is below the 300 price, so the client refuses before sending anything.
			CServerCharacter c = Seed(run, 100);
			List<string> screens = InShop(run, BuyRow0, PopupOk, "wait 10");

			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("detail: Not enough gold."), run.MemLog);
			Assert.Contains("TopMenu/Gold/Value: 100", last);
			Assert.Equal(100, c.MemMoney);
			Assert.Empty(c.MemItems);
			// No buy request in the server log shows the refusal came from the client.
			Assert.DoesNotContain(run.MemServer.MemLog, p => p.Contains("X2G_IT_BUY_ITEMORCARD_REQ"));
		}
	}

	[Fact]
	public void A_purchase_the_server_refuses_for_a_full_bag_shows_its_popup()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = Seed(run, 1000);
			c.AddItem(5001, 1);
			// One item in a bag of size 1 leaves no room, so the server, not the client, refuses
			// the purchase.
			c.MemInventorySize = 1;
			List<string> screens = InShop(run, BuyRow0, PopupOk, "wait 10");

			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("detail: Your bag is full."), run.MemLog);
			Assert.Contains("TopMenu/Gold/Value: 1,000", last);
			// Unlike the gold refusal, here the buy request must reach the server. The gold and
			// the single existing item stay unchanged.
			Assert.Contains(run.MemServer.MemLog, p => p.Contains("X2G_IT_BUY_ITEMORCARD_REQ"));
			Assert.Equal(1000, c.MemMoney);
			Assert.Single(c.MemItems);
		}
	}

	[Fact]
	public void Cash_is_not_sold_outside_the_store_app()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = Seed(run, 1000);
			// Tab4 lists the cash pack. No confirmation click follows the buy click; the notice is
			// expected directly.
			List<string> screens = InShop(run, "click Shop_NormalWin/Shop_Normal/ScrollGroup/Tab4", BuyRow0, "wait 10");

			Assert.True(screens[1].Contains(Row0 + "NameTex_text: Cash pack"), run.MemLog);
			string last = screens[screens.Count - 1];
			Assert.Contains("Notice/Label: Cash can only be bought in the mobile app.", last);
			Assert.Contains("TopMenu/Cash/Value: 0", last);
			// No loading window may be left open, and the cash stays at 0 on the screen and on the
			// server.
			Assert.DoesNotContain("GUI_SmallLoadWin", last);
			Assert.Equal(0, c.MemCash);
		}
	}
}
