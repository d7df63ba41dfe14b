/*
 * Single lazily created holder for connection settings: server entries, store selection, login
 * flags and world number. A market table keyed by store is supplied through SetMarketAddressList.
 * The URL lookup and the bundle-version check both read the entry for MemStoreState and give empty
 * or false until that entry exists.
 */
using System.Collections.Generic;


namespace ObleBex
{
	public class CUI_ConnectManager
	{
		#region instance
		static CUI_ConnectManager instance;
		/// <summary>
		/// Set by reference in SetMarketAddressList and null until then.
		/// </summary>
		Dictionary<eStoreState,stMarketInfo> MemMarketAddressList;
		#endregion
		public List<IpPortMport >			    MemConnet			= new List<IpPortMport>();
		public eStoreState   				    MemStoreState		= eStoreState.GOOGLE;
		public bool							    MemStageServer		= false;
		public bool							    MemPassLoginOne		= false;
		public bool							    MemPassLoginTwo		= false;
		public bool							    MemPassLoginCheck	= false;
		public bool							    MemPassLogOutPCCheck= false;
		public int							    MemWorldNumber		= 0;

        public static CUI_ConnectManager Getinstance
		{
			get
			{
				if (instance == null)
					instance = new CUI_ConnectManager();
				return instance;
			}
		}

		public bool		IsCheckChangeBundleVersion()
		{
			if( null == MemMarketAddressList)
				return false;
			if( false == MemMarketAddressList.ContainsKey(MemStoreState) )
				return false;

			short[] seradaVersion=new short[3];
			seradaVersion[0] = 1;
			seradaVersion[1] = 0;
			seradaVersion[2] = 100;

			// Each component of the fixed local version 1.0.100 is compared in turn: market
			// 1.0.101 returns true at the third component, while 1.0.100 returns false.
			if( seradaVersion[0] < MemMarketAddressList[MemStoreState].MemBundleVersion[0] )
				return true;
			else if( seradaVersion[1] < MemMarketAddressList[MemStoreState].MemBundleVersion[1] )
				return true;
			else if( seradaVersion[2] < MemMarketAddressList[MemStoreState].MemBundleVersion[2] )
				return true;

			return false;
		}

		public void SetMarketAddressList(Dictionary<eStoreState,stMarketInfo> addresslist_)
		{
			MemMarketAddressList = addresslist_;
		}
		public string GetMarketAddressListValue()
		{
			if( null == MemMarketAddressList)
				return string.Empty;
			if( false== MemMarketAddressList.ContainsKey( MemStoreState ))
				return string.Empty;


			return MemMarketAddressList[ MemStoreState ].MemURL;
		}

		public struct stMarketInfo
		{
			public string MemURL;
			public short[] MemBundleVersion;
			
			public stMarketInfo(string url_ , string verString )
			{
				MemURL = url_;
				// verString needs at least three dot-separated integers in short range. Fewer
				// parts or non-numeric text make the indexing or parse throw, and extra parts are
				// ignored; "1.2.3" gives {1,2,3}.
				string[] strAr = verString.Split('.');
				MemBundleVersion = new short[3];
				MemBundleVersion[0] = short.Parse(strAr[0]) ;
				MemBundleVersion[1] = short.Parse(strAr[1]) ;
				MemBundleVersion[2] = short.Parse(strAr[2]) ;
			}
		}

		public struct IpPortMport
		{
			public string MemName;
			public string MemIP;
			public ushort MemPort;
			public short  MemWorldNumber;
			public string MemMessangeIP;
			public short  MemMessangePort;
			public string MemRankURL;
			public IpPortMport(string[] datalist_)
			{
				// Reads name, IP, port and world number in that order, so datalist_ needs four
				// entries; the messenger and rank fields start empty.
				int arIndex = 0;
				MemName				= datalist_[arIndex++] ;
				MemIP				= datalist_[arIndex++] ;
				MemPort				= ushort.Parse(datalist_[arIndex++]) ;
				MemWorldNumber		= short.Parse (datalist_[arIndex++] );
				MemMessangeIP		= string.Empty;
				MemMessangePort		= 0;
				MemRankURL			= string.Empty;
			}
		}
	}
}
