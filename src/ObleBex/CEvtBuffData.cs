namespace ObleBex
{
	/// <summary>
	/// Payload of BUFF_ADD and BUFF_DELETE: which buff (index and code) and its icon number.
	/// </summary>
	public class CEvtBuffData
	{
		public ushort MemBuffIndex;
		public int MemBuffCode;
		public int MemTextureNumber;

		public CEvtBuffData(ushort buffindex_, int buffcode_, int texturenumber_)
		{
			MemBuffIndex = buffindex_;
			MemBuffCode = buffcode_;
			MemTextureNumber = texturenumber_;
		}
	}
}
