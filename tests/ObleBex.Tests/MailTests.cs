/*
 * Checks the mailbox end to end. A server character gets mails, the client logs in, opens the
 * mailbox from the town menu and receives mails one at a time or all at once. The screen dumps and
 * the server-side character are both checked afterwards. OpenMailBox puts the login and the menu
 * click before each test's own commands, so screen indexes count from the start of the run. The
 * last test needs no client: it checks how CMailData turns the fields of the server's mail record
 * into the client's include type, mail type and new flag.
 */
using System.Collections.Generic;
using GameServer;
using ObleBex;
using Xunit;

public class MailTests
{
	/// <summary>
	/// The bar of the first mail in the list; a click receives that mail alone, and the client
	/// checks the bag before asking the server.
	/// </summary>
	const string Bar = "click Mail_Scroll/Item0/Botton";
	/// <summary>
	/// Asks the server for every mail at once; the server chooses what is taken and can refuse.
	/// </summary>
	const string ReceiveAll = "click MailBoxWin/MailBox/AllReciveBtn";

	// Logs in, waits for the town to take touches and opens the mailbox, then runs commands_.
	static List<string> OpenMailBox(CHostRun run_, params string[] commands_)
	{
		// The wait lets the mailbox window open, so the caller's first command finds it.
		List<string> commands = CHostRun.LogIn(300, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Mail", "wait 10");
		commands.AddRange(commands_);
		return run_.Run(commands.ToArray());
	}

	[Fact]
	public void Mail_is_counted_on_the_menu_received_one_by_one_and_read_on_closing()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Veteran");
			// The list shows the newest mail first: Item0 is the 500 gold and Item1 the sword.
			// Both clicks on the first bar take those two, so this mail of 100 gold is never
			// received.
			CServerMail kept = c.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY, 100, 1, "Kept");
			c.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_ITEM, 1200, 1, "A sword");
			c.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY, 500, 1, "Gold");
			List<string> screens = OpenMailBox(run, Bar, "click MailBoxWin/MailBox/ReceivePopup/OK_Btn", Bar, "click MainStatusWin/Panel/BackBtn");
			// The town, then the mailbox, then one screen a command.
			Assert.True(screens[4].Contains("Mail/New_Count/Count: 3"), run.MemLog);
			int box = 6;
			Assert.Contains("Item0/text_1: [FFE098][500 gold]", screens[box]);
			Assert.Contains("Item1/text_1: [FFE098][Sword 1 pcs]", screens[box]);
			// 1,500 is the hero's gold with the 500 of the first bar; the kept mail's 100 is not
			// in it.
			Assert.Contains("TopMenu/Gold/Value: 1,500", screens[box + 1]);
			Assert.Contains("ReceivePopup/Text: +500 gold", screens[box + 1]);
			Assert.Contains("ReceivePopup/Text: Sword 1 pcs", screens[box + 3]);
			// With two of the three mails taken, the count reads one mail out of a box of 200.
			Assert.Contains("MailCntBG/Value: 1/ 200", screens[box + 3]);
			Assert.DoesNotContain("New_Count", screens[box + 4]);
			Assert.Equal(1500, c.MemMoney);
			Assert.Contains(c.MemItems, p => 1200 == p.MemItemCode);
			// Closing the mailbox leaves the kept mail on the server but marks it as read, which
			// also clears the menu's new-mail count.
			Assert.Equal(new List<CServerMail> { kept }, c.MemMails);
			Assert.Equal(1, kept.MemViewCheck);
		}
	}

	[Fact]
	public void Receive_all_takes_the_mail_without_a_letter_and_sums_it_up()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Veteran");
			CServerMail letter = c.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY, 200, 1, "Letter");
			// A mail with a detail text is a letter, which receive all leaves in the box to be
			// opened on its own.
			letter.MemDetailText = "Thanks for playing.";
			c.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY, 300, 1, "Gold");
			c.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_ITEM, 1200, 1, "A sword");
			c.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY, 500, 1, "Gold");
			List<string> screens = OpenMailBox(run, ReceiveAll, "wait 20");
			string last = screens[screens.Count - 1];
			// The popup adds up the two money mails, 300 + 500 = 800, and lists the sword on the
			// next line. The letter's 200 is left out, so the gold ends at 1,000 + 800 = 1,800.
			Assert.True(last.Contains("PopUp/Type_0/detail: +800 gold\nSword 1"), run.MemLog);
			Assert.Contains("MailCntBG/Value: 1/ 200", last);
			Assert.Equal(1800, c.MemMoney);
			Assert.Equal(new List<CServerMail> { letter }, c.MemMails);
		}
	}

	[Fact]
	public void A_full_bag_refuses_an_item_mail_on_the_client_and_on_the_server()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Veteran");
			// Fills every slot of the bag, so an item mail has no room.
			for (int i = 0; i < c.MemInventorySize; i++)
				c.AddItem(1200, 1);
			c.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_ITEM, 1200, 1, "A sword");
			// The bar checks the bag and asks nothing; receive all asks and the server refuses.
			List<string> screens = OpenMailBox(run, Bar, "click PopupWin/PopUp/Type_1/btn_cancle", ReceiveAll, "wait 10");
			// The bar's own refusal is four screens from the end, followed by cancel, receive all
			// and the wait; the server's longer message shows on the last screen.
			Assert.True(screens[screens.Count - 4].Contains("PopUp/Type_1/detail: Your bag is full."), run.MemLog);
			Assert.Contains("PopUp/Type_1/detail: Your bag is full. Make room and try again.", screens[screens.Count - 1]);
			Assert.Contains("MailCntBG/Value: 1/ 200", screens[screens.Count - 1]);
			// Neither refusal changes anything: the mail stays and the bag still holds exactly its
			// size in items.
			Assert.Single(c.MemMails);
			Assert.Equal(c.MemInventorySize, c.MemItems.Count);
		}
	}

	[Fact]
	public void A_mail_reads_the_servers_include_and_mail_types_and_its_view_check()
	{
		// Each server include type with the client type CMailData must give for it; only the type
		// field is set in each record.
		Dictionary<eMAILBOX_INCLUDE_TYPE, eMailIncludeItemType> pairs = new Dictionary<eMAILBOX_INCLUDE_TYPE, eMailIncludeItemType>
		{
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY, eMailIncludeItemType.MONEY },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_HONORPOINT, eMailIncludeItemType.SOULJAM },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_ITEM, eMailIncludeItemType.ITEM },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MERCENARY, eMailIncludeItemType.CARD },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_SATIATION, eMailIncludeItemType.D_KEY },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_CASH, eMailIncludeItemType.CASH },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_GACHA_ITEM, eMailIncludeItemType.ITEMGATCHA },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_GACHA_MERCENARY, eMailIncludeItemType.SOLDIERGATCHA },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_BATTLE_SATIATION, eMailIncludeItemType.P_KEY },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_GACHA_HONOR, eMailIncludeItemType.MAILBOX_INCLUDE_GACHA_HONOR },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_POTION_A, eMailIncludeItemType.COMSUMEONE },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_POTION_D, eMailIncludeItemType.COMSUMEFOUR },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_PAY_MONEY, eMailIncludeItemType.OPERATIONMONEY },
			{ eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_PAY_CASH, eMailIncludeItemType.OPERATIONCASH },
		};
		foreach (KeyValuePair<eMAILBOX_INCLUDE_TYPE, eMailIncludeItemType> pair in pairs)
			Assert.Equal(pair.Value, new CMailData(new _stMailBoxInfo { type = (byte)pair.Key }).MemIncludeType);

		// An admin mail shows as a system mail. viewcheck 0 makes a mail new, and 1 marks it as
		// seen.
		CMailData fresh = new CMailData(new _stMailBoxInfo { mailtype = (byte)eMAIL_TYPE.MAIL_TYPE_ADMIN, viewcheck = 0 });
		Assert.Equal(eMailSendType.SYSTEM, fresh.MemMailtype);
		Assert.True(fresh.MemIsNew);
		CMailData seen = new CMailData(new _stMailBoxInfo { mailtype = (byte)eMAIL_TYPE.MAIL_TYPE_RANK_BATTLE_REWARD, viewcheck = 1 });
		Assert.Equal(eMailSendType.MAIL_TYPE_RANK_BATTLE_REWARD, seen.MemMailtype);
		Assert.False(seen.MemIsNew);
	}
}
