using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Row of the login's server list: the server name, a mark on servers played before, and the
	/// button that picks it (the row is the button's data).
	/// </summary>
	public class CChanelChoice_Bar : cUIScrollListBase
	{
		/// <summary>
		/// Address of the chosen game server.
		/// </summary>
		public struct stConnection
		{
			public string ip_;
			public ushort port_;
			public int worldnumber;
		}

		public stConnection MemConnection;
		public string MemServerName = string.Empty;

		private GameObject MemRoot;
		private UILabel MemName;
		private GameObject MemVisited;

		private void FindObject()
		{
			MemRoot = gameObject;
			MemName = transform.FindChild("Name").GetComponent<UILabel>();
			MemVisited = transform.FindChild("Visited").gameObject;
		}

		public void SetData(int index_, CUI_ConnectManager.IpPortMport connect_, List<string> visited_, UIEventListener.VoidDelegate click_)
		{
			if (null == MemRoot)
			{
				FindObject();
			}

			MemConnection.ip_ = connect_.MemIP;
			MemConnection.port_ = connect_.MemPort;
			MemConnection.worldnumber = connect_.MemWorldNumber;
			MemServerName = connect_.MemName;

			MemName.text = MemServerName;
			MemVisited.SetActive(null != visited_ && visited_.Contains(MemServerName));

			UIEventListener.Get(gameObject).parameter = this;
			UIEventListener.Get(gameObject).onClick = click_;
		}
	}
}
