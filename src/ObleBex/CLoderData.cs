namespace ObleBex
{
	/// <summary>
	/// A request to a loader: the name of the model to build.
	/// </summary>
	public class CLoderData
	{
		public string MemName;

		public CLoderData(string name_)
		{
			MemName = (null == name_) ? string.Empty : name_;
		}
	}
}
