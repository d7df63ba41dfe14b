using System.Collections.Generic;
using System.Threading;
using GameServer;
using Xunit;

public class ReconnectTests
{
	const string Reconnect = "click PopupWin/PopUp/Type_1/btn_ok";

	// Logs the seeded character in; drop_ cuts the connection from the server's side as soon as the
	// character is in the town, while the commands run. entered_ gets each session the character
	// entered the world on, the dropped one first.
	static List<string> Run(CHostRun run_, CServerCharacter c_, System.Action<CServerSession> drop_, List<CServerSession> entered_, params string[] commands_)
	{
		bool done = false;
		Thread watch = new Thread(() => {
			while (false == done && entered_.Count < 2)
			{
				CServerSession s = run_.MemServer.FindSession(c_);
				if (null != s && s.MemInWorld && false == entered_.Contains(s))
				{
					lock (entered_) entered_.Add(s);
					if (1 == entered_.Count)
						drop_(s);
				}
				Thread.Sleep(20);
			}
		});
		watch.IsBackground = true;
		watch.Start();
		List<string> screens = run_.Run(CHostRun.LogIn(300, commands_).ToArray());
		done = true;
		return screens;
	}

	[Fact]
	public void A_dropped_connection_prompts_and_OK_logs_in_again_into_the_town()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Veteran");
			List<CServerSession> entered = new List<CServerSession>();
			List<string> screens = Run(run, c, s => s.Close(), entered, Reconnect, "wait 100");
			string prompt = screens[4], last = screens[6];
			Assert.True(prompt.Contains("PopUp/Type_1/name: Connection lost"), run.MemLog);
			Assert.Contains("PopUp/Type_1/detail: The connection to the server was lost. Reconnect?", prompt);
			Assert.Contains("PopUp/Type_1/btn_cancle/text: Cancel", prompt);
			Assert.True(last.Contains("MyInfo/Name: Veteran"), run.MemLog);
			Assert.DoesNotContain("PopupWin", last);
			Assert.DoesNotContain("ReConnectWin", last);
			Assert.DoesNotContain("GUI_SmallLoadWin", last);
			// A new session logged in again with the kept id and entered the world.
			lock (entered) Assert.Equal(2, entered.Count);
			Assert.Equal("tester", entered[1].MemAccount.MemId);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void A_reconnect_that_finds_no_server_keeps_the_reconnect_window_and_prompts_again()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.AddHero("Veteran");
			List<CServerSession> entered = new List<CServerSession>();
			List<string> screens = Run(run, c, s => run.MemServer.Stop(), entered, Reconnect, "wait 30");
			string last = screens[screens.Count - 1];
			Assert.True(screens[4].Contains("PopUp/Type_1/name: Connection lost"), run.MemLog);
			Assert.True(last.Contains("ReConnectWin"), run.MemLog);
			Assert.Contains("PopUp/Type_1/name: Connection lost", last);
			lock (entered) Assert.Single(entered);
		}
	}
}
