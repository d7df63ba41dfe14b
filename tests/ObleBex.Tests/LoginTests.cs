/*
 * Drives the client from its start to the town through CHostRun: the login window with its server
 * list, a new account that must create a character, and an account whose character already exists.
 * Each test runs text commands and checks the screen dumps they return, passing the run's log as
 * the failure message when the first check fails.
 */
using System.Collections.Generic;
using Xunit;

public class LoginTests
{
	/// <summary>
	/// Chooses the first channel, types the account name tester and confirms; a seeded account must
	/// carry that same name for the login to find it.
	/// </summary>
	const string Channel = "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0";
	const string TypeId = "type GUI_LoginWin/GUI_Login/Login/Login_ID tester";
	const string Ok = "click GUI_LoginWin/GUI_Login/Login/OK";

	[Fact]
	public void The_start_reaches_the_login_window_with_the_server_list()
	{
		using (CHostRun run = new CHostRun())
		{
			List<string> screens = run.Run("wait 10");
			string last = screens[screens.Count - 1];
			Assert.True(last.Contains("[UI Root/Camera_1/Anchor-Center/GUI_LoginWin]"), run.MemLog);
			Assert.Contains("ChanelChoice/Scroll/Grid/Item0/Name: Local", last);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void A_new_account_creates_a_character_and_reaches_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			List<string> screens = run.Run(CHostRun.NewHero("Hero", 200).ToArray());
			string town = screens[screens.Count - 1];
			Assert.True(town.Contains("MyInfo/Name: Hero"), run.MemLog);
			Assert.Contains("TopMenu/Gold/Value: 1,000", town);
			// The character made through the client is stored on the server's first account under
			// the name typed.
			Assert.Equal("Hero", run.MemServer.MemAccounts[0].MemCharacters[0].MemNickName);
		}
	}

	[Fact]
	public void An_account_with_a_character_goes_straight_to_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			// The account already has a character when the client starts, so the login skips
			// character creation.
			run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Veteran", 1);
			List<string> screens = run.Run(Channel, TypeId, Ok, "wait 200");
			Assert.True(screens[screens.Count - 1].Contains("MyInfo/Name: Veteran"), run.MemLog);
		}
	}
}
