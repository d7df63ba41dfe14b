namespace ObleBex
{
	/// <summary>
	/// A line that talk triggers show. Type 3 adds a time and an image, type 4 a time.
	/// </summary>
	public class TalkEventData : IMapObject
	{
		public int Type;
		public uint UniqueID;
		public string Title = string.Empty;
		public string Text = string.Empty;
		public float Time;
		public int ImgType;
		public int ImgNum;
	}
}
