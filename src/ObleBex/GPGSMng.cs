// Stand-in for the platform games sign-in service (a sign-in service is not rebuilt here; see README):
// sign-in never succeeds, so Social.localUser stays unauthenticated and the typed-ID login is used.
using UnityEngine;

namespace ObleBex
{
	public class GPGSMng : Singleton<GPGSMng>
	{
		public void LoginGPGS()
		{
			Debug.Log("GPGSMng: sign-in is not available");
		}

		public void LogoutGPGS()
		{
		}

		public void ReportProgress(string id_, double progress_)
		{
		}

		public void test()
		{
		}
	}
}
