/*
 * Polls a server notice page with Unity's WWW on a timer and parses three consecutive "<b>" fields
 * from the response. It passes the middle field's text to the chat manager when the third field's
 * timestamp is no more than two minutes after the first's. OutputTime drives the polling through
 * the shared MemOutputTime counter, and Output does the parsing and comparison.
 */
using UnityEngine;
using System.Text;

public class CNoticeData
{
	public int MemYear = 0;
	public int MemMonth = 0;
	public int MemDay = 0; 

	public int MemHour = 0;
	public int MemMinute = 0;
	public int MemSec = 0;

	public string MemData = string.Empty;
	public int MemDayLimit = 1;
	public int MemTimeLimit = 6000;

	/// <summary>
	/// Reads the text between the first "&lt;b&gt;" and the following "&lt;/b&gt;", then removes
	/// everything through that "&lt;/b&gt;" from the caller's string. Each further construction
	/// therefore reads the next field: "&lt;b&gt;A&lt;/b&gt;&lt;b&gt;B&lt;/b&gt;" gives MemData "A"
	/// and leaves "&lt;b&gt;B&lt;/b&gt;".
	/// </summary>
	public CNoticeData(ref string str_)
	{
		int index = str_.IndexOf("<b>") + 3;	// <b>
		int data_out = str_.IndexOf("</b>");
		MemData = str_.Substring (index , data_out - index);
		str_ = str_.Remove (0,data_out + 4);
	}

	/// <summary>
	/// Must run before ComputeTime, which reads the date and time fields this fills.
	/// </summary>
	public void Calculate()
	{
		DayCalculate (MemData);
		TimeCalculate (MemData);
	}
	/// <summary>
	/// Splits on '-', keeps two characters of the last piece, and parses the first three pieces as
	/// year, month and day. Calculate ignores the returned string.
	/// </summary>
	string DayCalculate(string str_)
	{
		string[] sub = str_.Split (new char[]{'-'});
		sub[sub.Length - 1] = sub[sub.Length - 1].Substring(0,2);
		string strln = sub[0] + sub[1] + sub[2];

		MemYear = int.Parse(sub[0]);
		MemMonth = int.Parse(sub[1]);
		MemDay = int.Parse(sub[2]); 
		return strln;
	}
	/// <summary>
	/// Takes the two characters at the first match of game text 1777 as the meridiem and splits
	/// what follows that meridiem on ':'. The hour is then converted only if the meridiem equals
	/// game text 1730 or 1729.
	/// </summary>
	public void TimeCalculate(string data_)
	{

		int index = data_.IndexOf( COtherGameTextXml.GetInstance.GetGameTextData(1777));
		string meridiem = data_.Substring (index, 2);
		index = data_.IndexOf(meridiem) + 2;
		string clock = data_.Substring(index, data_.Length - index);
		string[] time = clock.Split(new char[] {':'});
		time[time.Length - 1] = time[time.Length - 1].Substring(0,2);
		
		MemHour = int.Parse(time[0]);
		if(COtherGameTextXml.GetInstance.GetGameTextData(1730) == meridiem)
			AmTime(MemHour);
		else if(COtherGameTextXml.GetInstance.GetGameTextData(1729) == meridiem)
			PmTime(MemHour);

		MemMinute = int.Parse(time[1]);
		// Minutes 0 and 1 both end as 0.
		if(MemMinute > 0) MemMinute-=1;
		MemSec = int.Parse(time[2]); 

	}
	/// <summary>
	/// Only 12 changes; it becomes 0.
	/// </summary>
	void AmTime(int time_)
	{
		switch(time_)
		{
		case 12:
			MemHour = 0;
			break;
		}
	}
	/// <summary>
	/// Hours 1 to 11 become 13 to 23, and 12 stays 12.
	/// </summary>
	void PmTime(int time_)
	{
		switch(time_)
		{
		case 1:
			MemHour = 13;
			break;
		case 2:
			MemHour = 14;
			break;
		case 3:
			MemHour = 15;
			break;
		case 4:
			MemHour = 16;
			break;
		case 5:
			MemHour = 17;
			break;
		case 6:
			MemHour = 18;
			break;
		case 7:
			MemHour = 19;
			break;
		case 8:
			MemHour = 20;
			break;
		case 9:
			MemHour = 21;
			break;
		case 10:
			MemHour = 22;
			break;
		case 11:
			MemHour = 23;
			break;
		case 12:
			MemHour = 12;
			break;
		}
	}

	/// <summary>
	/// The target's seconds are dropped. This returns true only when this time is strictly later
	/// and at most keeptime minutes later: 10:01:30 against 10:00 is 1.5 minutes, so keeptime 2
	/// gives true, while equal times give false.
	/// </summary>
	public bool ComputeTime(CNoticeData target , int keeptime)
	{
		System.DateTime dtLast = new System.DateTime (target.MemYear, target.MemMonth, target.MemDay ,
		                                              target.MemHour, target.MemMinute, 0);
		System.DateTime dtNow = new System.DateTime (MemYear,MemMonth, MemDay ,MemHour,
		                                             MemMinute, MemSec);
		System.TimeSpan diff = (dtNow - dtLast);
		if (keeptime >= diff.TotalMinutes && diff.TotalMinutes > 0)
						return true;
		        else
						return false;
	}
}

public class CServerNotice  {

	private static CServerNotice MemMyInstance = null;
	
	public static  CServerNotice GetInstance
	{
		get
		{
			if(MemMyInstance == null)
			{
				MemMyInstance = new CServerNotice();
			}
			return MemMyInstance;
		}
	}

	private CServerNotice()
	{
	}

	WWW MemWwwFile;
	/// <summary>
	/// MemOutputTime starts at the interval, so the first frame after start is already past it.
	/// </summary>
	float MemCheckTime = 30.0f;
	float MemOutputTime = 30.0f;
	public string MemServerNotice = string.Empty;
	
	public void start()
	{
		MemOutputTime = 30.0f;
		MemWwwFile = new WWW("http://203.0.113.10/notice.asp");


	}
	
	/// <summary>
	/// Meant to be called every frame. Below the interval it drops the request. Past it, it creates
	/// a request if there is none and retries Output until that returns true, which resets the
	/// timer.
	/// </summary>
	public void OutputTime()
	{
		MemOutputTime += Time.deltaTime;
		if(MemOutputTime <= MemCheckTime)
		{
			MemWwwFile = null;
			return;
		}
		
		if(MemWwwFile == null)
		{
			MemWwwFile = new WWW("http://203.0.113.10/notice.asp");
		}

		if (Output())
						MemOutputTime = 0.0f;
	}
	/// <summary>
	/// Returns false while the request is pending. On error it also resets the timer, so a retry
	/// waits a full interval.
	/// </summary>
	public bool Output()
	{
		if (!MemWwwFile.isDone)
						return false;
		
		if (!string.IsNullOrEmpty(MemWwwFile.error))
		{
						MemOutputTime = 0.0f;
						return false;
		}
		
		string str_ = Encoding.UTF8.GetString(MemWwwFile.bytes);
		CNoticeData LastDate = new CNoticeData(ref str_);
		
		CNoticeData Notice = new CNoticeData(ref str_);
		CNoticeData DayTime = new CNoticeData(ref str_);

		MemServerNotice = COtherGameTextXml.GetInstance.GetGameTextData(1338);

		LastDate.Calculate ();
		DayTime.Calculate ();

		if(DayTime.ComputeTime(LastDate,2))
			ObleBex.CChatManager.GetInstance.AddNotice (Notice.MemData);
		return true;
	}

	/// <summary>
	/// Drops each '&lt;', each '&gt;' and every character between them: "a&lt;b&gt;c" gives "ac".
	/// </summary>
	public string ScripXML(string source)
	{

		char[] array = new char [source.Length];
		int arrayIndex = 0; bool inside = false;
		for (int i = 0; i < source.Length; i ++)
		{
			char let = source[i]; 
			if (let == '<') 
			{ 
				inside = true; 
				continue; 
			} 
			if (let == '>') 
			{ 
				inside = false; 
				continue; 
			} 
			if (! inside) 
			{ array[arrayIndex] = let; arrayIndex ++; }

		}
		return new string (array, 0, arrayIndex);
	}

	/// <summary>
	/// Decodes the five entities by plain replacement: "&amp;lt;b&amp;gt;" gives "&lt;b&gt;".
	/// </summary>
	private string GetEscapedBody(string responseBody)
	{
		string result = responseBody;
		
		result = result.Replace("&amp;","&");
		result = result.Replace("&lt;","<");
		result = result.Replace("&gt;",">");
		result = result.Replace("&apos;","'");
		result = result.Replace("&quot;","\"");
		
		return result;
	}
}
