// The start of the client: plays the engine's part for the first scene and no more. It makes the
// scene's objects, runs the frames, reads input lines and prints the open windows with their labels.
//   click <object path>        type <object path> <text>        key <KeyCode>        wait <frames>
//   submit <object path> (the Return key on an input)
using System;
using System.Threading;
using UnityEngine;
using ObleBex;

static class Program
{
	const float FrameTime = 1f / 30f;

	static int Main(string[] args_)
	{
		// The patch server's folder, and the folder the client saves into. The views (Resources) sit
		// beside the patch folder.
		string patch = args_.Length > 0 ? args_[0] : "data/Patch";
		PlayerPrefs.SetString(CAssetbundleUtil.PATCH_PATH_KEY, patch);
		Application.dataPath = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(patch));
		if (args_.Length > 1)
			Application.persistentDataPath = args_[1];

		new GameObject("PING_Test").AddComponent<GUIText>();
		new GameObject("SoundManager").AddComponent<Soundmanager>();
		new GameObject("LoadPathWin");
		new GameObject("Main Camera").AddComponent<Camera>().tag = "MainCamera";
		new GameObject("Main").AddComponent<global::Main>();

		Run(60);
		PrintWindows();

		string line;
		while (false == EngineLoop.QuitRequested && null != (line = Console.ReadLine()))
		{
			string[] words = line.Trim().Split(new char[] { ' ' }, 3);
			switch (words[0])
			{
				case "click":
					// The rest of the line is the path: an object's name may hold a space.
					UICamera.Click(Find(line.Trim().Split(new char[] { ' ' }, 2)));
					Run(10);
					break;
				case "type":
					UICamera.Type(Find(words), words.Length > 2 ? words[2] : string.Empty);
					Run(1);
					break;
				case "submit":
					UICamera.Submit(Find(words));
					Run(10);
					break;
				case "key":
					Input.PressKey(words[1]);
					Run(2);
					break;
				case "wait":
					Run(int.Parse(words[1]));
					break;
				default:
					Console.WriteLine("? click <path> | type <path> <text> | submit <path> | key <KeyCode> | wait <frames>");
					continue;
			}
			PrintWindows();
		}

		Application.Quit();
		return 0;
	}

	static GameObject Find(string[] words_)
	{
		GameObject obj = words_.Length > 1 ? EngineLoop.FindGameObject(words_[1], false) : null;
		if (null == obj)
			Console.WriteLine("no such object");
		return obj;
	}

	// Frames take their time, so that the server's replies arrive between them.
	static void Run(int frames_)
	{
		for (int i = 0; i < frames_ && false == EngineLoop.QuitRequested; i++)
		{
			EngineLoop.RunFrame(FrameTime);
			Thread.Sleep(10);
		}
	}

	static void PrintWindows()
	{
		foreach (string name in CNGUIMngr.GetInstance.GetOpenWinNames())
		{
			string winPath = EngineLoop.GetPath(CNGUIMngr.GetInstance.MemGUIList[name].MemWin);
			Console.WriteLine("[" + winPath + "]");
			foreach (UILabel label in CNGUIMngr.GetInstance.MemGUIList[name].MemWin.GetComponentsInChildren<UILabel>(false))
			{
				if (string.Empty != label.text)
					Console.WriteLine("  " + EngineLoop.GetPath(label.gameObject).Substring(winPath.Length).TrimStart('/') + ": " + label.text);
			}
		}
		Console.WriteLine("--");
	}
}
