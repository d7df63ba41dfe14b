namespace ObleBex
{
	/// <summary>
	/// Game text ids, each named after its number in the text table.
	/// </summary>
	public enum MessageCode
	{
		Message_1328 = 1328,
		Message_1473 = 1473,
		Message_1490 = 1490,
		Message_1526 = 1526,
		Message_1633 = 1633,
		Message_1657 = 1657,
		Message_1685 = 1685,
		Message_1807 = 1807,
		Message_1808 = 1808,
		Message_1940 = 1940,
		Message_1943 = 1943,
		Message_1944 = 1944,
		Message_1945 = 1945,
		Message_1946 = 1946,
		Message_2098 = 2098,
	}
}
