/*
 * Holds one achievement message string; SetText stores it and callers read MemText directly.
 */
namespace ObleBex
{
using UnityEngine;
	public class CAchievementText
	{
		public string MemText;
		public void SetText(string text_)
		{
			MemText=text_;
		}
		
	}
}
