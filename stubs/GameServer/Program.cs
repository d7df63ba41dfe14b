// Stand-in for the game server: the console program. `mono GameServer.exe <bind address> <port>`,
// for instance `mono GameServer.exe 127.0.0.1 7000`; port 0 takes a free one. It runs until Ctrl+C
// or until its standard input ends with a line "quit". Its world is World.txt beside it.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args_)
		{
			int port;
			if (2 != args_.Length || false == int.TryParse(args_[1], out port))
			{
				Console.Error.WriteLine("usage: GameServer.exe <bind address> <port>");
				return 2;
			}

			CGameServer server = new CGameServer();
			server.LoadWorld(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "World.txt"));
			try
			{
				port = server.Start(args_[0], port);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("can't listen on " + args_[0] + ":" + args_[1] + ": " + e.Message);
				return 1;
			}

			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender_, e_) => { e_.Cancel = true; stop.Set(); };
			Thread input = new Thread(() =>
			{
				string line;
				while (null != (line = Console.ReadLine()))
				{
					if ("quit" == line.Trim())
					{
						stop.Set();
						return;
					}
				}
			});
			input.IsBackground = true;
			input.Start();

			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
