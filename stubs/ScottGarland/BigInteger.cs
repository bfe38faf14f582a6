// Stand-in for Scott Garland's BigInteger: a wrapper handing the arithmetic on to System.Numerics.BigInteger.
namespace ScottGarland
{
	public struct BigInteger
	{
		readonly System.Numerics.BigInteger v;

		BigInteger(System.Numerics.BigInteger value) { v = value; }

		public BigInteger(string digits) { v = System.Numerics.BigInteger.Parse(digits, System.Globalization.CultureInfo.InvariantCulture); }

		public static implicit operator BigInteger(long value) { return new BigInteger(value); }

		/// <summary>
		/// Only these operators exist in this stub; unlike the library's class, it has no ==, != or
		/// %, so code using them won't compile.
		/// </summary>
		public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.v + b.v); }
		public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.v - b.v); }
		public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.v * b.v); }
		public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.v / b.v); }
		public static bool operator <(BigInteger a, BigInteger b) { return a.v < b.v; }
		public static bool operator >(BigInteger a, BigInteger b) { return a.v > b.v; }
		public static bool operator <=(BigInteger a, BigInteger b) { return a.v <= b.v; }
		public static bool operator >=(BigInteger a, BigInteger b) { return a.v >= b.v; }

		public override string ToString() { return v.ToString(System.Globalization.CultureInfo.InvariantCulture); }
	}
}
