using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Posts forms over HTTP from an object of its own and hands each answer, with the id it was
	/// posted under, to OnHttpRequest.
	/// </summary>
	public class CHttpGameObjetManager : MonoBehaviour
	{
		public delegate void FucHttpRequest(int id_, WWW www_);

		public event FucHttpRequest OnHttpRequest;

		private static CHttpGameObjetManager MemInstance;

		public static CHttpGameObjetManager Instance
		{
			get
			{
				if (null == MemInstance)
				{
					GameObject obj = new GameObject("CHttpGameObjetManager");
					DontDestroyOnLoad(obj);
					MemInstance = obj.AddComponent<CHttpGameObjetManager>();
				}
				return MemInstance;
			}
		}

		public void post(int id_, string url_, Dictionary<string, string> param_)
		{
			WWWForm form = new WWWForm();
			foreach (KeyValuePair<string, string> pair in param_)
			{
				form.AddField(pair.Key, pair.Value);
			}
			StartCoroutine(Post(id_, new WWW(url_, form)));
		}

		private IEnumerator Post(int id_, WWW www_)
		{
			yield return www_;

			if (null != OnHttpRequest)
			{
				OnHttpRequest(id_, www_);
			}
		}
	}
}
