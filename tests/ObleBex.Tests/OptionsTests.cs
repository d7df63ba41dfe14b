/*
 * Checks windows reached from the town's options: a coupon entered there, the language list, the
 * cheat window, and the help popup of the soldier enchant. Run gives LogIn only the wait, so each
 * test's commands follow the login directly and screens are read back from the end through n =
 * s.Count. AddLanguage rewrites the patch's text table on disk before the run. It adds a second
 * language whose texts are the first's with one string swapped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GameServer;
using Xunit;

public class OptionsTests
{
	const string Setting = "GUI_SettingWin/GUI_Setting/";
	const string Coupon = "CouPonPopupWin/";
	const string Cheat = "CCheatKeyWin/CheatKey/";

	/// <summary>
	/// The caller's commands follow the login, and their screens are the last ones of the list.
	/// </summary>
	static List<string> Run(CHostRun run_, params string[] commands_)
	{
		List<string> all = CHostRun.LogIn(300);
		all.AddRange(commands_);
		return run_.Run(all.ToArray());
	}

	[Fact]
	public void A_coupon_from_the_options_gives_its_mail_once_and_an_unknown_one_is_refused()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = run.AddHero("Veteran");
			// Entering WELCOME sends the hero this mail; entering the same code a second time is
			// refused as used.
			run.MemServer.MemCoupons["WELCOME"] = new CServerMail { MemValue = 500, MemComment = "Welcome" };
			List<string> s = Run(run, "click MainStatusWin/TopMenu/Option", "click " + Setting + "GUI_Setting_Group/CouponBtn",
				"type " + Coupon + "Input NOPE", "click " + Coupon + "OkBtn", "wait 15",
				"type " + Coupon + "Input WELCOME", "click " + Coupon + "OkBtn", "wait 15",
				"click " + Coupon + "OkBtn", "wait 15");
			// n - 6 is the wait after NOPE and n - 3 the wait after WELCOME. n - 1 is the wait
			// after OK is pressed again with WELCOME still in the input.
			int n = s.Count;
			Assert.True(s[n - 6].Contains("  Result: This coupon is not valid."), run.MemLog);
			Assert.DoesNotContain("Mail/New_Count/Count", s[n - 6]);
			Assert.Contains("MainMenu/Mail/New_Count/Count: 1", s[n - 3]);
			Assert.DoesNotContain("  Result: ", s[n - 3]);
			Assert.Contains("Result: This coupon has been used already.", s[n - 1]);
			Assert.DoesNotContain("Exception", run.MemLog);
			// Only the first WELCOME gives a mail, holding the coupon's 500.
			CServerMail mail = Assert.Single(hero.MemMails);
			Assert.Equal(500u, mail.MemValue);
		}
	}

	[Fact]
	public void A_language_chosen_in_the_options_changes_the_texts_and_is_saved_on_the_server()
	{
		using (CHostRun run = new CHostRun())
		{
			run.AddHero("Veteran");
			// "Options" becomes "OPTIONS": both have seven characters, 14 bytes in UTF-16, so the
			// length prefixes stay valid.
			AddLanguage(run.PatchDir, "FR", "French", "Options", "OPTIONS");
			List<string> s = Run(run, "click MainStatusWin/TopMenu/Option", "click " + Setting + "GUI_Setting_Group/LanguageBtn",
				"click LanguagePopupWin/List/FR", "wait 15", "click MainStatusWin/TopMenu/Option");
			// n - 4 is the language list, n - 2 the town after choosing FR and waiting, and n - 1
			// the options reopened in the new language.
			int n = s.Count;
			Assert.True(s[n - 4].Contains("List/EN/Label: English"), run.MemLog);
			Assert.Contains("List/FR/Label: French", s[n - 4]);
			Assert.DoesNotContain("LanguagePopupWin", s[n - 2]);
			Assert.Contains("GUI_Setting/Title/text: OPTIONS", s[n - 1]);
			Assert.DoesNotContain("Exception", run.MemLog);
			Assert.Equal("FR", run.MemServer.MemAccounts[0].MemLanguage);
		}
	}

	[Fact]
	public void The_cheat_window_of_the_options_sets_the_gold_and_gives_an_item_and_refuses_an_empty_value()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = run.AddHero("Veteran");
			List<string> s = Run(run, "click MainStatusWin/TopMenu/Option", "click " + Setting + "CheatkeyBtn",
				"click " + Cheat + "Group1/Sub2/OkBtn",
				"type " + Cheat + "Group1/Sub2/Input 5000", "click " + Cheat + "Group1/Sub2/OkBtn", "wait 15",
				"click " + Cheat + "Category_Main/4_Btn",
				"type " + Cheat + "Group4/Sub2/Input 5001", "click " + Cheat + "Group4/Sub2/OkBtn", "wait 15");
			// n - 9 is the cheat window, opened with the options window closed, and n - 8 the
			// refusal of the empty input. n - 5 is the gold after 5000 is sent, and n - 4 the
			// items group.
			int n = s.Count;
			Assert.True(s[n - 9].Contains("CheatKey/Back/Titlie/ItemName: Money"), run.MemLog);
			Assert.DoesNotContain("GUI_SettingWin", s[n - 9]);
			Assert.Contains("Notice/Label: Enter a value above zero.", s[n - 8]);
			Assert.Contains("TopMenu/Gold/Value: 5,000", s[n - 5]);
			Assert.Contains("CheatKey/Back/Titlie/ItemName: Items", s[n - 4]);
			Assert.DoesNotContain("Exception", run.MemLog);
			Assert.Equal(5000, hero.MemMoney);
			Assert.NotNull(hero.FindItemByCode(5001));
		}
	}

	[Fact]
	public void The_help_popup_opens_at_the_first_soldier_enchant_only_and_closes_with_its_button()
	{
		const string Inven = "InventoryWin/Inventory/";
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter hero = run.AddHero("Veteran");
			hero.AddCard(3001);
			hero.AddCard(3002);
			List<string> s = Run(run, "click MainBottomRightWin/MainMenu_Clipping/MainMenu/Inventory", "click Grid/Item0/Slot1",
				"click " + Inven + "Center/Btn_4", "click HelpPopupWinJW/CloseBtn",
				"click " + Inven + "Soldier_PopUps/SoulBuildup_PopUp/CloseBtn", "click " + Inven + "Center/Btn_4");
			// n - 4 follows the first Btn_4, where the help popup opens over the enchant popup.
			// After both are closed, the second Btn_4 at n - 1 opens the enchant alone.
			int n = s.Count;
			Assert.True(s[n - 4].Contains("HelpPopupWinJW]"), run.MemLog);
			Assert.Contains("SoulBuildup_PopUp/Titile/text: Enchant", s[n - 4]);
			Assert.DoesNotContain("HelpPopupWinJW", s[n - 3]);
			Assert.DoesNotContain("SoulBuildup_PopUp/Titile", s[n - 2]);
			Assert.Contains("SoulBuildup_PopUp/Titile/text: Enchant", s[n - 1]);
			Assert.DoesNotContain("HelpPopupWinJW", s[n - 1]);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	/// <summary>
	/// True when part_ matches bytes_ byte for byte from at_ on; the caller keeps at_ +
	/// part_.Length within bytes_.
	/// </summary>
	static bool Same(byte[] bytes_, int at_, byte[] part_)
	{
		for (int i = 0; i < part_.Length; ++i)
		{
			if (bytes_[at_ + i] != part_[i])
				return false;
		}
		return true;
	}

	// Gives the patch's text table a second language: the first one's texts with from_ written as
	// to_ (of the same length, so that every string keeps its length prefix).
	static void AddLanguage(string patch_, string code_, string name_, string from_, string to_)
	{
		// Reads the table as an int32, a language count, each language's code and name as
		// BinaryReader strings, then the texts.
		string path = Path.Combine(patch_, "GameTextData/TextData.assetbundle");
		byte[] old = File.ReadAllBytes(path);
		MemoryStream text = new MemoryStream();
		using (BinaryReader reader = new BinaryReader(new MemoryStream(old), Encoding.Unicode))
		using (BinaryWriter writer = new BinaryWriter(text, Encoding.Unicode))
		{
			// The leading int32 is copied as it is.
			writer.Write(reader.ReadInt32());
			// Only a table with one language can be extended: its count must be 1 and is written
			// as 2.
			Assert.Equal(1, reader.ReadInt32());
			writer.Write(2);
			writer.Write(reader.ReadString());
			writer.Write(reader.ReadString());
			// The new language's code and name follow the first language's.
			writer.Write(code_);
			writer.Write(name_);
			// Asking for as many bytes as the whole file returns everything left after the header.
			byte[] block = reader.ReadBytes(old.Length);
			// The untouched texts are written first, for the first language, before the loop below
			// changes the same array in place.
			writer.Write(block);
			// The string whole: its length prefix, then its UTF-16 bytes.
			byte[] from = Encoding.Unicode.GetBytes(from_), to = Encoding.Unicode.GetBytes(to_);
			// Starting at 1 keeps block[i - 1] in range. A match must follow a length byte equal
			// to from_'s byte count, so "Options" (14 bytes) is replaced only where it follows a
			// prefix of 14.
			for (int i = 1; i + from.Length <= block.Length; ++i)
			{
				if (block[i - 1] == from.Length && from.Length == to.Length && Same(block, i, from))
					Array.Copy(to, 0, block, i, to.Length);
			}
			// The changed copy becomes the second language's texts.
			writer.Write(block);
			writer.Flush();
			File.WriteAllBytes(path, text.ToArray());
		}
	}
}
