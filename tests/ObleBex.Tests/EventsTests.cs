/*
 * Exercises town-side shop and event windows: lucky boxes paid in gold keys, the bonus card bought
 * with cash or counted at login, a billing event's notices with the rank battle reward list, and
 * dismantling an item in the bag. Each test seeds the hero on the server, then InTown logs in,
 * runs the test's clicks and returns only the screens from the town on. Assertions cover both UI
 * text and server-side state. Some also search the server's log to show that a refusal happened in
 * the client, with no buy request sent.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class EventsTests
{
	/// <summary>
	/// Confirms the Type_1 popup, used here for purchase confirmations and for the bonus card's
	/// login notice.
	/// </summary>
	const string PopupOk = "click PopupWin/PopUp/Type_1/btn_ok";
	const string LuckyBoxRow = "click Shop_NormalWin/Shop_Normal/ScrollGroup/scroll/Item0/Botton";
	/// <summary>
	/// Item code of the gold key, the currency the lucky box is bought with.
	/// </summary>
	const ushort GoldKey = 10904;

	// Logs in and runs commands_ in the town; the screens from the town on.
	static List<string> InTown(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(400);
		all.AddRange(commands_);
		List<string> screens = run_.Run(all.ToArray());
		// Takes the last commands_.Length + 1 screens: with 9 commands and 30 screens the range is
		// 20 to 29, so index 0 is the town before the first command and index i follows the i-th
		// command.
		return screens.GetRange(screens.Count - 1 - commands_.Length, commands_.Length + 1);
	}

	[Fact]
	public void A_lucky_box_bought_with_a_gold_key_reveals_its_gold_and_the_server_tells_it_on_the_LED()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			// One key buys exactly one box, so the key is used up (asserted null at the end).
			c.AddItem(GoldKey, 1);
			List<string> screens = InTown(run, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Shop",
				"click Shop_NormalWin/Shop_Normal/ScrollGroup/Tab1", LuckyBoxRow, "click GlitteringBoxWin/BtnOk", PopupOk,
				"wait 60", "click GlitteringBoxEffectWin/OKBtn", "wait 60", "click GlitteringBoxEffectWin/OKBtn");

			Assert.True(screens[2].Contains("scroll/Item0/NameTex_text: Lucky box"), run.MemLog);
			Assert.Contains("GlitteringBoxWin]\n  Text: How many lucky boxes?\n  Count: 1\n  CostTitle: Gold keys\n  Cost: 1", screens[3]);
			Assert.Contains("detail: Open 1 boxes for 1 gold keys?", screens[4]);
			Assert.Contains("LED_Win]\n  LED/Label: Hero won 100 gold!", screens[6]);
			Assert.Contains("GlitteringBoxEffectWin]\n  OKBtn/Text: Open all", screens[6]);
			// The gold reads 1,000 while the effect window first shows and 1,100 only after its
			// OK, so the 100 won is shown once the box is opened.
			Assert.Contains("TopMenu/Gold/Value: 1,000", screens[6]);
			Assert.Contains("Item/Count: 100\n  OKBtn/Text: OK", screens[8]);
			Assert.Contains("TopMenu/Gold/Value: 1,100", screens[8]);
			Assert.DoesNotContain("GlitteringBoxEffectWin", screens[9]);
			Assert.Equal(1100, c.MemMoney);
			Assert.Null(c.FindItemByCode(GoldKey));
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void Lucky_boxes_beyond_the_gold_keys_held_are_refused_without_asking_the_server()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			// Three keys; BtnPlus5 below raises the count from 1 to 6, more than are held.
			c.AddItem(GoldKey, 3);
			List<string> screens = InTown(run, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Shop",
				"click Shop_NormalWin/Shop_Normal/ScrollGroup/Tab1", LuckyBoxRow, "click GlitteringBoxWin/BtnPlus5",
				"click GlitteringBoxWin/BtnOk", "wait 10");

			Assert.True(screens[4].Contains("Count: 6\n  CostTitle: Gold keys\n  Cost: 6"), run.MemLog);
			string last = screens[screens.Count - 1];
			Assert.Contains("detail: You have no gold keys.", last);
			Assert.DoesNotContain("GlitteringBoxWin", last);
			// No buy request reached the server, so the refusal came from the client's own key
			// count.
			Assert.DoesNotContain(run.MemServer.MemLog, p => p.Contains("X2G_IT_BUY_ITEMORCARD_REQ"));
			Assert.Equal(3, c.FindItemByCode(GoldKey).MemCount);
		}
	}

	[Fact]
	public void The_bonus_card_of_a_player_without_cash_sends_to_the_shop_instead_of_buying()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			// The hero holds no cash, as the final assertion confirms, while the card costs 300.
			List<string> screens = InTown(run, "click MainTopRightWin/30BonusCard", "click 30BonusCardWin/OKBtn", PopupOk, "wait 10");

			// No billing event runs: the event button stays hidden.
			Assert.DoesNotContain("AccrueCashEvent", screens[0]);
			Assert.True(screens[1].Contains("30BonusCardWin]\n  Titlie: Bonus card\n  OKBtn/Text00: 300\n  OKBtn/Text01: Buy"), run.MemLog);
			Assert.Contains("NormalGroup/Rwd00/Count: 50", screens[1]);
			Assert.Contains("BonusGroup/Rwd00/Day: First day", screens[1]);
			Assert.Contains("BonusGroup/Rwd01/Day: Day 7", screens[1]);
			// Confirming this popup opens the shop, whose first row is the cash pack, instead of
			// buying.
			Assert.Contains("detail: Not enough cash. Go to the shop?", screens[2]);
			string last = screens[screens.Count - 1];
			Assert.DoesNotContain("30BonusCardWin", last);
			Assert.Contains("scroll/Item0/NameTex_text: Cash pack", last);
			Assert.Contains("TopMenu/Cash/Value: 0", last);
			Assert.DoesNotContain(run.MemServer.MemLog, p => p.Contains("X2G_IT_BUY_ITEMORCARD_REQ"));
			Assert.Equal(0, c.MemCash);
		}
	}

	[Fact]
	public void A_bonus_card_bought_with_cash_counts_its_first_day_and_the_time_left()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			// Exactly the card's price of 300, so the purchase leaves 0.
			c.MemCash = 300;
			List<string> screens = InTown(run, "click MainTopRightWin/30BonusCard", "click 30BonusCardWin/OKBtn", PopupOk, "wait 10");

			Assert.True(screens[2].Contains("detail: Buy the bonus card?"), run.MemLog);
			string last = screens[screens.Count - 1];
			Assert.Contains("30BonusCardWin]\n  Titlie: Bonus card\n  ReceiveDay: Day 1", last);
			// Buying counts day 1 at once, with 29 days left.
			Assert.Contains("OKBtn/Text02: 29 days left", last);
			Assert.Contains("30BonusCard/Day: 29 days left", last);
			Assert.Contains("TopMenu/Cash/Value: 0", last);
			Assert.Equal(0, c.MemCash);
			Assert.Equal(1, c.MemBonusCardCount);
		}
	}

	[Fact]
	public void A_running_bonus_card_counts_the_days_first_login_in_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			// The extra hour keeps the time left above ten whole days, and the card window shows
			// 10 days left.
			c.MemBonusCardExpire = DateTime.Now.AddDays(10).AddHours(1);
			c.MemBonusCardCount = 3;
			// The last counted day is yesterday, so today's login counts the next one: the count
			// goes from 3 to 4.
			c.MemBonusCardDay = DateTime.Today.AddDays(-1);
			// The login notice shows first, so PopupOk closes it; screens[0] is the town with that
			// notice open.
			List<string> screens = InTown(run, PopupOk, "wait 10", "click MainTopRightWin/30BonusCard");

			Assert.True(screens[0].Contains("detail: Bonus card: day 4 collected."), run.MemLog);
			Assert.Contains("30BonusCard/Day: 10 days left", screens[1]);
			Assert.Contains("ReceiveDay: Day 4", screens[3]);
			Assert.Equal(4, c.MemBonusCardCount);
		}
	}

	[Fact]
	public void The_servers_first_purchase_event_shows_its_notice_and_the_rank_battle_its_reward_list()
	{
		using (CHostRun run = new CHostRun())
		{
			run.AddHero("Hero");
			// This billing event makes the AccrueCashEvent button appear; the no-cash test checks
			// it stays hidden without one.
			run.MemServer.MemBillingEvents.Add(eEVENT_TYPE.EVENT_FIRST_PAY);
			List<string> screens = InTown(run, "click MainTopRightWin/AccrueCashEvent", "click CashEventWin/CashEvent/btn_cancle", "key 7", "wait 2",
				"click CashEventWin/CashEvent/btn_cancle",
				"click MainTopRightWin/PvP", "wait 10", "click RankBattleWin/MyRankInfo/RewardList_Btn",
				"click RankBattle_BattleReward/BattleReward/BattleReward_Toggle/Right");

			Assert.True(screens[1].Contains("CashEventWin]\n  CashEvent/Title: First purchase bonus\n  CashEvent/SubTitle: Double cash on your first purchase."), run.MemLog);
			Assert.Contains("CashEvent/EventDetail/Item0/Item_Explain: 100 bonus cash", screens[1]);
			Assert.DoesNotContain("CashEventWin", screens[2]);
			// The town's key 7 opens the first package's notice.
			Assert.Contains("CashEvent/Title: Starter package", screens[4]);
			Assert.Contains("CashEvent/EventDetail/Item2/Item_Explain: A sword", screens[4]);
			Assert.DoesNotContain("CashEventWin", screens[5]);
			// screens[8] follows RewardList_Btn and shows the rank reward list only; the toggle's
			// Right click switches to the grade list and hides the rank one.
			Assert.Contains("BattleReward_Bar_02/Title_Text: Rank 2 to 10", screens[8]);
			Assert.Contains("BattleReward_Bar_02/Reward_Text2: 6 gold keys, 100 honor", screens[8]);
			Assert.Contains("BattleReward_Bar_05/Title_Text: Top 0% to 1%", screens[8]);
			Assert.DoesNotContain("GradeScroll", screens[8]);
			string last = screens[screens.Count - 1];
			Assert.Contains("GradeScroll/Grid/BattleReward_Bar_03/Reward_Text3: Up to 3999 pts", last);
			Assert.DoesNotContain("RankRewardScroll", last);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}
	[Fact]
	public void An_item_broken_in_the_bag_is_swapped_for_its_material()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Hero");
			c.AddItem(1200, 1);
			// The material the server hands back for a dismantled item; the sword 1200 is replaced
			// by 7001.
			run.MemServer.MemDecompositionMaterialCode = 7001;
			const string Slot0 = "click InventoryWin/Inventory/ItemScroll/Item_Scroll_View/Item_Grid/Item0/Slot0";
			const string Inventory = "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Inventory";
			List<string> screens = InTown(run, Inventory, Slot0, "click InventoryWin/Inventory/ItemPopUp/DissolveBtn",
				"click Item_PopUps/Item_dismantle_PopUp/OkBtn", "wait 60", "click MainStatusWin/Panel/BackBtn", Inventory, Slot0);

			Assert.True(screens[3].Contains("Item_dismantle_PopUp/name: [FFFFFF][Normal]Sword\n  Item_dismantle_PopUp/CancelBtn/Label: Cancel\n  Item_dismantle_PopUp/OkBtn/Label: Dismantle"), run.MemLog);
			Assert.DoesNotContain("Item_dismantle_PopUp", screens[5]);
			string last = screens[screens.Count - 1];
			Assert.Contains("Item_material_PopUp/name: Iron ore", last);
			// After the swap the bag holds one item of 30.
			Assert.Contains("Inventory/ItemScroll/SoldierCount/text: 1 / 30", last);
			Assert.Single(c.MemItems);
			Assert.Equal(7001, c.MemItems[0].MemItemCode);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}
}
