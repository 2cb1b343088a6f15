using System;

namespace Fraction2 {
	//-----------------------------------------------------------------
	// Fraction - a double as a reduced numerator / denominator pair.
	//-----------------------------------------------------------------
	public class Fraction {
		private long numerator;
		private long denominator;

		/// <summary>
		/// Converts a double into a reduced fraction; decimal places beyond
		/// the ninth are rounded away.
		/// </summary>
		public Fraction(double value) {
			try {
				long den = 1;
				while (den < 1000000000L && Math.Abs(value * den - Math.Round(value * den)) > 1e-9)
					den *= 10;
				long num = (long)Math.Round(value * den);
				long gcd = Gcd(Math.Abs(num), den);
				numerator = num / gcd;
				denominator = den / gcd;
			} catch (Exception e) {
				throw new FractionException("Cannot convert " + value + " to a fraction", e);
			}
		} // Fraction ()

		public long Numerator { get { return numerator; } }

		public long Denominator { get { return denominator; } }

		private static long Gcd(long a, long b) {
			while (b != 0) {
				long t = a % b;
				a = b;
				b = t;
			}
			return (a == 0) ? 1 : a;
		} // Gcd ()

	} // class Fraction

} // Fraction2
