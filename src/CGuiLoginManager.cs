/*
 * Keeps the remembered login id and its remember flag in a singleton, saves and restores them
 * through PlayerPrefs, and writes text logs of the server list and the chosen server to a folder
 * that depends on the platform. Callers set the values with SetLoginID and then call CreateFile to
 * persist them, and LoadFile reads them back on a later start.
 */
using System;
using UnityEngine;
using System.Text;
using System.IO;

public class CGUILoginManager  {
	private static CGUILoginManager instance;

	/// <summary>
	/// The instance is created on first access, and every later call returns that same object.
	/// </summary>
	public static CGUILoginManager	Getinstance{
		get{
			if( instance == null ){
				instance = new CGUILoginManager();
			}
			return instance;
		}
	}

	private string MemLoginId;
	private int MemIsCheck;
	private bool MemLoginConnect;
	public String[] ReadText = new String[5];
	public CGUILoginManager (){
	}
	public void CreateFile(){
		// Saves whatever is held at the moment, so SetLoginID or LoadFile should run first; an id
		// that SetLoginID cleared is saved as an empty string.
		PlayerPrefs.SetString( "userLoginID" , MemLoginId );
		PlayerPrefs.SetInt ( "IsLoginCheck" , MemIsCheck );
		PlayerPrefs.Save();
	}
	public void LoadFile(){
		// PlayerPrefs returns an empty string and 0 for keys that were never saved, so a first run
		// yields no id and a zero flag.
		MemLoginId = PlayerPrefs.GetString("userLoginID");
		MemIsCheck = PlayerPrefs.GetInt ( "IsLoginCheck" );
	}
	/// <summary>
	/// Only a flag of 1 keeps the name, and any other value clears it; the connect flag is raised
	/// in both cases.
	/// </summary>
	public void SetLoginID( string name_ , byte ischeck_ ){
		if (ischeck_ == 1) {
			MemLoginId = name_;
			MemIsCheck = ischeck_;
		} else {
			MemLoginId = string.Empty;
			MemIsCheck = ischeck_;
		}
		
		MemLoginConnect = true;
	}
	public string GetLoginID(){
		if (MemLoginId == null) {
			return string.Empty;
		}
		
		return MemLoginId;
	}
	public int GetCheck() {
		return MemIsCheck;
	}
	public bool GetIsLoginConnect(){
		return MemLoginConnect;
	}
	public void ConnectServerList( string str_ ) {
		ServerListCheck ("ConnectServerList", str_ );
	}
	void ServerListCheck( string name_ , string str_ ) {
		// iOS and Android write under persistentDataPath, the Windows player and editor use
		// relative folders, and any other platform falls back to a relative LogDirectory.
		string tFilepath = "LogDirectory";
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			tFilepath = Application.persistentDataPath;
		} else if (Application.platform == RuntimePlatform.Android) {
			tFilepath = Application.persistentDataPath;
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			tFilepath = "WindowsPlayer";
		} else if (Application.platform == RuntimePlatform.WindowsEditor) {
			tFilepath = "WindowsEditor";
		}
		
		if(!Directory.Exists(tFilepath)) {
			Directory.CreateDirectory(tFilepath);
		}
		
		// For example, the name ConnectServerList gives ConnectServerList.txt, and each call adds
		// str_ to it as one new line.
		string tFilename = tFilepath + "/"+ name_ + ".txt";
		
		
		if(!File.Exists(tFilename)) {
			using(StreamWriter sw = new StreamWriter(tFilename)) {
				sw.Write(str_);
				sw.WriteLine();
				sw.Close();
			}
		} else {
			using(StreamWriter sw = File.AppendText(tFilename)) {
				sw.Write(str_);
				sw.WriteLine();
				sw.Close();
			}
		}
	}
	public void ConnectMyServer( string ip_ , string prot_ , string worldNo_ ) {
		MyServerCheck ( ip_ , prot_ , worldNo_ );
	}
	void MyServerCheck( string ip_ , string prot_ , string worldNo_ ) {
		string tFilepath = "LogDirectory";
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			tFilepath = Application.persistentDataPath;
		} else if (Application.platform == RuntimePlatform.Android) {
			tFilepath = Application.persistentDataPath;
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			tFilepath = "WindowsPlayer";
		} else if (Application.platform == RuntimePlatform.WindowsEditor) {
			tFilepath = "WindowsEditor";
		}
		
		if(!Directory.Exists(tFilepath)) {
			Directory.CreateDirectory(tFilepath);
		}
		
		// Both branches replace the whole file, so it only ever holds the latest ip, port and
		// world number, one per line.
		string tFilename = tFilepath + "/MyServerCheck.txt" ;
		
		if(!File.Exists(tFilename)) {
			using(StreamWriter sw = new StreamWriter(tFilename)) {
				sw.Write(ip_);
				sw.WriteLine();
				sw.Write(prot_);
				sw.WriteLine();
				sw.Write(worldNo_);
				sw.WriteLine();
				sw.Close();
			}
		} else {
			
			using(StreamWriter sw = new StreamWriter(tFilename,false,System.Text.Encoding.UTF8)) {
				sw.Write(ip_);
				sw.WriteLine();
				sw.Write(prot_);
				sw.WriteLine();
				sw.Write(worldNo_);
				sw.WriteLine();
				sw.Close();
			}
		}
	}

}
