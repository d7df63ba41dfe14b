// Stand-in for the game engine's AssetBundle (headless; see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	// The stand-in's bundle file is a ZIP archive whose entries are the assets, named by their file name
	// without extension (data entries come back as TextAsset with their bytes); a file that is not a ZIP
	// is one asset under any name. Art that the bundle does not hold comes back as a blank placeholder.
	public class AssetBundle : Object
	{
		readonly Dictionary<string, string> m_EntryNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly byte[] m_Whole;
		readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		Object m_MainAsset;

		internal AssetBundle(string name, byte[] bytes)
		{
			this.name = name;
			if (!ReadZip(bytes)) m_Whole = bytes;
		}

		public Object mainAsset
		{
			get
			{
				if (m_MainAsset == null)
				{
					foreach (string entry in m_EntryNames.Keys)
					{
						m_MainAsset = Load(entry);
						break;
					}
					if (m_MainAsset == null) m_MainAsset = Load(name);
				}
				return m_MainAsset;
			}
		}

		public Object Load(string name) { return Load(name, null); }

		public Object Load(string name, Type type)
		{
			string key = name + "|" + (type != null ? type.FullName : string.Empty);
			Object asset;
			if (m_Loaded.TryGetValue(key, out asset) && asset) return asset;
			byte[] bytes;
			// A name that the bundle does not hold gives Resources.Placeholder's object here,
			// whereas Unity's Load gives null for a missing asset.
			if (m_Whole != null) asset = Resources.FromFile(name, this.name, m_Whole, type ?? typeof(TextAsset));
			else if (m_Entries.TryGetValue(name, out bytes)) asset = Resources.FromFile(name, m_EntryNames[name], bytes, type);
			else asset = Resources.Placeholder(name, type);
			if (asset != null) m_Loaded[key] = asset;
			return asset;
		}

		public Object[] LoadAll()
		{
			List<Object> all = new List<Object>();
			if (m_Whole != null) all.Add(Load(name));
			foreach (string entry in m_EntryNames.Keys) all.Add(Load(entry));
			return all.ToArray();
		}

		// unloadAllLoadedObjects destroys what was loaded from the bundle.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (Object o in m_Loaded.Values) EngineLoop.DestroyNow(o);
			}
			m_Loaded.Clear();
			m_Destroyed = true;
		}

		bool ReadZip(byte[] data)
		{
			if (data == null || data.Length < 22) return false;
			int eocd = -1;
			for (int i = data.Length - 22; i >= Math.Max(0, data.Length - 22 - 65535); i--)
			{
				if (ReadInt(data, i) == 0x06054b50)
				{
					eocd = i;
					break;
				}
			}
			if (eocd < 0) return false;
			int count = ReadShort(data, eocd + 10);
			int pos = ReadInt(data, eocd + 16);
			try
			{
				for (int n = 0; n < count; n++)
				{
					if (ReadInt(data, pos) != 0x02014b50) return false;
					int method = ReadShort(data, pos + 10);
					int compressedSize = ReadInt(data, pos + 20);
					int size = ReadInt(data, pos + 24);
					int nameLength = ReadShort(data, pos + 28);
					int extraLength = ReadShort(data, pos + 30);
					int commentLength = ReadShort(data, pos + 32);
					int local = ReadInt(data, pos + 42);
					string entryName = Encoding.UTF8.GetString(data, pos + 46, nameLength);
					pos += 46 + nameLength + extraLength + commentLength;
					if (entryName.EndsWith("/")) continue;

					int start = local + 30 + ReadShort(data, local + 26) + ReadShort(data, local + 28);
					byte[] bytes = new byte[size];
					if (method == 0)
					{
						Buffer.BlockCopy(data, start, bytes, 0, size);
					}
					else if (method == 8)
					{
						using (DeflateStream inflate = new DeflateStream(new MemoryStream(data, start, compressedSize), CompressionMode.Decompress))
						{
							int read = 0;
							while (read < size)
							{
								int r = inflate.Read(bytes, read, size - read);
								if (r <= 0) break;
								read += r;
							}
						}
					}
					else
					{
						continue;
					}
					string fileName = entryName.Substring(entryName.LastIndexOf('/') + 1);
					string assetName = Path.GetFileNameWithoutExtension(fileName);
					m_Entries[assetName] = bytes;
					m_EntryNames[assetName] = fileName;
				}
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (IndexOutOfRangeException)
			{
				return false;
			}
			return true;
		}

		static int ReadShort(byte[] d, int i) { return d[i] | (d[i + 1] << 8); }
		static int ReadInt(byte[] d, int i) { return d[i] | (d[i + 1] << 8) | (d[i + 2] << 16) | (d[i + 3] << 24); }
	}
}
