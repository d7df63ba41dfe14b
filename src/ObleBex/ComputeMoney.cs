using System.Text;

namespace ObleBex
{
	/// <summary>
	/// Formats amounts of gold, cash and damage for labels with thousands separators, and reads
	/// such a label back as a number.
	/// </summary>
	public class ComputeMoney
	{
		private static ComputeMoney Instance;

		public static ComputeMoney GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new ComputeMoney();
				}
				return Instance;
			}
		}

		/// <summary>
		/// 1234567 gives "1,234,567" and -1500 gives "-1,500".
		/// </summary>
		public string Getmoney(long money_)
		{
			return money_.ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Keeps only the digits of a label, so "[FFFFFF]1,500" gives 1500. A label without digits
		/// gives 0, and one too large for an int gives int.MaxValue.
		/// </summary>
		public int RemoveSymbols(string money_)
		{
			if (string.IsNullOrEmpty(money_))
			{
				return 0;
			}

			// Colour tags such as [FFE4BC] hold digits too, so they are skipped first.
			StringBuilder digits_ = new StringBuilder();
			bool inTag_ = false;
			foreach (char c in money_)
			{
				if (c == '[')
				{
					inTag_ = true;
					continue;
				}
				if (c == ']')
				{
					inTag_ = false;
					continue;
				}
				if (!inTag_ && char.IsDigit(c))
				{
					digits_.Append(c);
				}
			}

			if (digits_.Length == 0)
			{
				return 0;
			}

			long value_;
			if (!long.TryParse(digits_.ToString(), out value_) || value_ > int.MaxValue)
			{
				return int.MaxValue;
			}
			return (int)value_;
		}
	}
}
