using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

public class WorldBossTests
{
	const string Channel = "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0";
	const string TypeId = "type GUI_LoginWin/GUI_Login/Login/Login_ID tester";
	const string Ok = "click GUI_LoginWin/GUI_Login/Login/OK";

	// An account whose character goes straight to the town, with a boss room of its own.
	static CServerBossRoom Seed(CHostRun run_, int hp_)
	{
		CServerCharacter c = run_.MemServer.AddCharacter(run_.MemServer.AddAccount("tester"), "Veteran", 1);
		c.MemLastAttendance = DateTime.Now;
		CServerBossRoom room = new CServerBossRoom();
		room.MemSerial = CGameServer.NextBossSerial();
		room.MemOwner = c;
		room.MemHp = hp_;
		room.MemMaxHp = hp_;
		room.MemEndTime = DateTime.Now.AddMinutes(30).Ticks;
		run_.MemServer.MemBossRooms.Add(room);
		return room;
	}

	[Fact]
	public void Explore()
	{
		using (CHostRun run = new CHostRun())
		{
			CServerBossRoom room = Seed(run, 200);
			List<string> screens = run.Run(Channel, TypeId, Ok, "wait 300",
				"click MainTopRightWin/WorldBoss", "wait 10",
				"click WorldBossWin/WorldBoss/Scroll/Item0/OkBtn", "wait 10",
				"click DungeonEnterWin/DungeonEnter/Dungeon", "wait 10",
				"click WorldBossSoldierRentalWin/WorldBossSoldierRental/Botton_In", "wait 300", "wait 300", "wait 300");
			System.IO.File.WriteAllText("/tmp/wb-log.txt", run.MemLog);
		}
	}
}
