// Stand-in for the game engine's WWW (headless; see README).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// Reads local files, given as a path or a file:// URL, at once (isDone is true when the constructor
	// returns); other URLs end with an error.
	public class WWW : IDisposable
	{
		readonly string m_Url;
		byte[] m_Bytes;
		readonly string m_Error;
		AssetBundle m_AssetBundle;

		// A form posts to a web server, which only answers when the URL names a local file.
		public WWW(string url, WWWForm form) : this(url)
		{
		}

		public WWW(string url)
		{
			m_Url = url;
			string path = LocalPath(url);
			if (path == null)
			{
				m_Error = "Cannot connect to destination host: " + url;
			}
			else if (!File.Exists(path))
			{
				m_Error = "Couldn't open file " + path;
			}
			else
			{
				try
				{
					m_Bytes = File.ReadAllBytes(path);
				}
				catch (IOException e)
				{
					m_Error = e.Message;
				}
				catch (UnauthorizedAccessException e)
				{
					m_Error = e.Message;
				}
			}
			if (m_Bytes == null) m_Bytes = new byte[0];
		}

		// The file behind the URL, or null for a URL that is not local.
		static string LocalPath(string url)
		{
			if (string.IsNullOrEmpty(url)) return null;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = Uri.UnescapeDataString(url.Substring(7));
				// file:///C:/x -> C:/x
				if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
				return path;
			}
			if (url.Contains("://")) return null;
			return url;
		}

		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return m_Error; } }
		public byte[] bytes { get { return m_Bytes; } }
		public ThreadPriority threadPriority { get; set; }

		public string text
		{
			get
			{
				if (m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF)
				{
					return Encoding.UTF8.GetString(m_Bytes, 3, m_Bytes.Length - 3);
				}
				return Encoding.UTF8.GetString(m_Bytes);
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_AssetBundle == null && m_Error == null)
				{
					m_AssetBundle = new AssetBundle(Path.GetFileNameWithoutExtension(LocalPath(m_Url)), m_Bytes);
				}
				return m_AssetBundle;
			}
		}

		public void Dispose() { m_Bytes = new byte[0]; }
	}
}
