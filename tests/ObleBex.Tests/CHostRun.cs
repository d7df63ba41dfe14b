using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using GameServer;
using Xunit;

// Each test runs a host whose frames wait on the clock: run side by side, the hosts' loads outlast
// the tests' waits, so the test classes run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the client the way the host does: the game server stand-in in this process on a free
/// loopback port, a copy of the patch folder whose server list names that port, and Host.exe fed a
/// command script. Each command's screen (the open windows and their labels) comes back in order.
/// </summary>
public sealed class CHostRun : IDisposable
{
	public readonly CGameServer MemServer = new CGameServer();
	private readonly string MemDir = Path.Combine(Path.GetTempPath(), "oblebex-" + Guid.NewGuid().ToString("N"));

	public CHostRun()
	{
		int port = MemServer.Start("127.0.0.1", 0);
		CopyFolder(Path.Combine(RepoRoot(), "data"), Path.Combine(MemDir, "data"));
		// The shipped list names the server stand-in's default port.
		PointServerList(7000, port);
	}

	/// <summary>
	/// A second client on run_'s server: its own folders, its server list naming run_'s port.
	/// </summary>
	public static CHostRun Beside(CHostRun run_)
	{
		CHostRun other = new CHostRun();
		other.PointServerList(other.MemServer.MemPort, run_.MemServer.MemPort);
		return other;
	}

	private void PointServerList(int from_, int to_)
	{
		string verDir = Path.Combine(PatchDir, "VerDir.dat");
		Encoding utf16 = new UnicodeEncoding(false, false);
		File.WriteAllText(verDir, File.ReadAllText(verDir, utf16).Replace(",127.0.0.1," + from_ + ",", ",127.0.0.1," + to_ + ","), utf16);
	}

	public string PatchDir { get { return Path.Combine(MemDir, "data/Patch"); } }
	public string SaveDir { get { return Path.Combine(MemDir, "Save"); } }

	/// <summary>
	/// Account tester's warrior name_, already checked in today (the attendance window would hold the
	/// town's menu).
	/// </summary>
	public CServerCharacter AddHero(string name_)
	{
		CServerCharacter hero = MemServer.AddCharacter(MemServer.AddAccount("tester"), name_, 1);
		hero.MemLastAttendance = DateTime.Now;
		return hero;
	}

	/// <summary>
	/// The commands that log account tester in from the login window and give the town wait_ frames,
	/// followed by commands_.
	/// </summary>
	public static List<string> LogIn(int wait_, params string[] commands_)
	{
		List<string> all = new List<string> { "click GUI_LoginWin/ChanelChoice/Scroll/Grid/Item0",
			"type GUI_LoginWin/GUI_Login/Login/Login_ID tester", "click GUI_LoginWin/GUI_Login/Login/OK", "wait " + wait_ };
		all.AddRange(commands_);
		return all;
	}

	/// <summary>
	/// The commands that make account tester's first character, the warrior name_, from the login
	/// window (no referrer) and give the town wait_ frames, followed by commands_.
	/// </summary>
	public static List<string> NewHero(string name_, int wait_, params string[] commands_)
	{
		const string Name = "GUI_InputNamePopupWin/GUI_InputNamePopup/UI_InputName_Panel/UI_InputName_bg/";
		List<string> all = LogIn(60, "click GUI_CharMakeWin/GUI_CharMake/Char_Sellect/Char0",
			"click GUI_CharMakeWin/GUI_CharMake/Char_Info/Button_Group/Char_Enter", "type " + Name + "UI_InputName " + name_,
			"click " + Name + "UI_InputName_Ok", "click " + Name + "UI_InputName_Ok", "wait 20", "click " + Name + "UI_InputName_Cancle",
			"click PopupWin/PopUp/Type_1/btn_ok", "wait " + wait_);
		all.AddRange(commands_);
		return all;
	}

	/// <summary>
	/// The screens the host printed: the first after start-up, then one a command.
	/// </summary>
	public List<string> Run(params string[] commands_)
	{
		ProcessStartInfo info = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe") + "\" \"" + PatchDir + "\" \"" + SaveDir + "\"");
		info.UseShellExecute = false;
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		info.WorkingDirectory = MemDir;
		StringBuilder log = new StringBuilder();
		StringBuilder printed = new StringBuilder();
		using (Process host = Process.Start(info))
		{
			host.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
			host.OutputDataReceived += (s, e) => { lock (printed) printed.Append(e.Data).Append('\n'); };
			host.BeginErrorReadLine();
			host.BeginOutputReadLine();
			foreach (string command in commands_)
				host.StandardInput.WriteLine(command);
			host.StandardInput.Close();
			// A host that does not end is stopped, so that its test fails instead of hanging.
			if (false == host.WaitForExit(120000))
				host.Kill();
			host.WaitForExit();
			string output = printed.ToString();
			MemLog = output + log;
			List<string> screens = new List<string>();
			foreach (string screen in output.Split(new string[] { "--\n" }, StringSplitOptions.None))
				screens.Add(screen);
			screens.RemoveAt(screens.Count - 1);
			return screens;
		}
	}

	/// <summary>
	/// Everything the last run wrote, for a failing test's message.
	/// </summary>
	public string MemLog = string.Empty;

	public void Dispose()
	{
		MemServer.Stop();
		try { Directory.Delete(MemDir, true); } catch (IOException) { }
	}

	private static string RepoRoot()
	{
		DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
		while (false == Directory.Exists(Path.Combine(dir.FullName, "data/Patch")))
			dir = dir.Parent;
		return dir.FullName;
	}

	private static void CopyFolder(string from_, string to_)
	{
		Directory.CreateDirectory(to_);
		foreach (string file in Directory.GetFiles(from_))
			File.Copy(file, Path.Combine(to_, Path.GetFileName(file)));
		foreach (string dir in Directory.GetDirectories(from_))
			CopyFolder(dir, Path.Combine(to_, Path.GetFileName(dir)));
	}
}
