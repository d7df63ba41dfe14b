namespace ObleBex
{
	/// <summary>
	/// One bundle of the patch server's file list: its name in its folder and its version.
	/// </summary>
	public class AssetFileVerInfo
	{
		public string Name = string.Empty;
		public float Ver;

		public AssetFileVerInfo(string name_, float ver_)
		{
			Name = name_;
			Ver = ver_;
		}
	}
}
