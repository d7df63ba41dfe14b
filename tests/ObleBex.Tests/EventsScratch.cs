using System;
using System.IO;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class EventsScratch
{
	[Fact]
	public void Explore()
	{
		string[] lines = File.ReadAllLines("/tmp/ev/script.txt");
		using (CHostRun run = new CHostRun())
		{
			CServerCharacter c = run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Hero", 1);
			c.MemLastAttendance = DateTime.Now; c.AddItem(10904, 3); run.MemServer.MemBillingEvents.Add(eEVENT_TYPE.EVENT_FIRST_PAY);
			List<string> all = new List<string> {
				"click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0",
				"type GUI_LoginWin/GUI_Login/Login/Login_ID tester",
				"click GUI_LoginWin/GUI_Login/Login/OK",
				"wait 400" };
			all.AddRange(lines);
			List<string> screens = run.Run(all.ToArray());
			File.WriteAllText("/tmp/ev/out.txt", string.Join("--\n", screens.GetRange(screens.Count - 1 - lines.Length, lines.Length + 1)));
			File.WriteAllText("/tmp/ev/log.txt", run.MemLog);
			File.WriteAllText("/tmp/ev/server.txt", string.Join("\n", run.MemServer.MemLog));
		}
	}
}
