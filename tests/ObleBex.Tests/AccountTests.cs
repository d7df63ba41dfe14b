/*
 * Checks the options window two ways. First it runs the whole client, logging in and clicking
 * through the host's command script. Then it drives the window object directly in this process to
 * see that chosen options survive a save and a reload of the settings.
 */
using System.Collections.Generic;
using GameServer;
using ObleBex;
using UnityEngine;
using Xunit;

public class AccountTests
{
	const string Option = "click MainStatusWin/TopMenu/Option";
	const string Bars = "GUI_SettingWin/GUI_Setting/GUI_Setting_Group/GUI_Setting_Group_setGame/Grid/";

	[Fact]
	public void The_options_window_opens_from_the_town_and_closes()
	{
		using (CHostRun run = new CHostRun())
		{
			// Attendance is stamped as today, so no attendance window covers the town menu that
			// Option clicks.
			run.MemServer.AddCharacter(run.MemServer.AddAccount("tester"), "Veteran", 1).MemLastAttendance = System.DateTime.Now;
			List<string> screens = run.Run(CHostRun.LogIn(300, Option, "click " + Bars + "setGame_BGM_Bar/bgmOff",
				"click GUI_SettingWin/GUI_Setting/GUI_Setting_Close", Option).ToArray());
			// LogIn adds four commands to the four here, so there are nine screens: start-up plus
			// one a command. 9 - 4 = 5 is the screen after the first Option click, options + 2 the
			// one after Close, and options + 3 the one after the second Option.
			int options = screens.Count - 4;
			Assert.True(screens[options].Contains("GUI_Setting/Title/text: Options"), run.MemLog);
			Assert.Contains("Grid/setGame_BGM_Bar/Label1: Music", screens[options]);
			Assert.DoesNotContain("GUI_SettingWin", screens[options + 2]);
			Assert.Contains("GUI_Setting/Title/text: Options", screens[options + 3]);
			Assert.DoesNotContain("Exception", run.MemLog);
		}
	}

	[Fact]
	public void Options_chosen_in_the_window_are_saved_on_closing_and_shown_after_the_next_login()
	{
		CNGUI_Setting win = new CNGUI_Setting();
		win.MemWin = new GameObject("GUI_SettingWin");
		win.Init();
		win.Open();
		Transform bars = win.MemWin.transform.FindChild("GUI_Setting/GUI_Setting_Group/GUI_Setting_Group_setGame/Grid");
		UICamera.Click(bars.FindChild("setGame_BGM_Bar/bgmOff").gameObject);
		UICamera.Click(bars.FindChild("setGame_quality_Bar/qualityOff").gameObject);
		win.Close();

		// A new run starts with every option on; the login screen reads the saved ones back.
		CSettingManager settings = CSettingManager.GetInstance;
		// Both are set back to true, so the assertions below can only pass if LoadFile reads back
		// the off values that Close saved.
		settings.MemBgmState = settings.MemQuality = true;
		settings.LoadFile();
		win.Open();
		Assert.False(settings.MemBgmState);
		Assert.False(settings.MemQuality);
		Assert.True(settings.MemEfcSoundState);
		Assert.True(bars.FindChild("setGame_BGM_Bar/bgmOff").GetComponent<UIToggle>().value);
		Assert.False(bars.FindChild("setGame_BGM_Bar/bgmOn").GetComponent<UIToggle>().value);
		Assert.True(bars.FindChild("setGame_quality_Bar/qualityOff").GetComponent<UIToggle>().value);
		Assert.True(bars.FindChild("setGame_EFM_Bar/efmOn").GetComponent<UIToggle>().value);
		win.Close();
	}
}
