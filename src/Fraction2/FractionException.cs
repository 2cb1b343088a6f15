using System;

namespace Fraction2 {
	//-----------------------------------------------------------------
	// FractionException - Exceptions which may be raised by Fraction2.
	//-----------------------------------------------------------------
	public class FractionException : Exception {
		/// <summary>
		/// Wraps an inner exception with a message, keeping the original as the cause.
		/// </summary>
		public FractionException(string Message, System.Exception InnerException)
		: base(Message, InnerException) { ;} // FractionException ()

	} // class FractionException

} // Fraction2
