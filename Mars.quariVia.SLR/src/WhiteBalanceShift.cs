namespace Mars.quariVia.SLR
{
	/// <summary>White balance shift: AB from blue (-9) to amber (9), GM from magenta (-9) to green (9).</summary>
	public class WhiteBalanceShift
	{
		public int AB { get; set; }

		public int GM { get; set; }

		/// <summary>For example "B2, G1"; a zero axis shows as 0.</summary>
		public override string ToString()
		{
			return Axis(AB, "B", "A") + ", " + Axis(GM, "M", "G");
		}

		private static string Axis(int value, string negative, string positive)
		{
			if(value == 0)
				return "0";
			return (value < 0 ? negative : positive) + System.Math.Abs(value);
		}
	}
}
