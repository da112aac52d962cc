/*
 * Exception for carrier tracking errors that carries its text in the public ErrorMessage field and
 * its origin in Source.
 */
using System;

namespace TrackingHelper.UPS {
	/// <summary>
	/// Encapsulates Error information that can be returned from a UPS Tools XML request.
	/// </summary>
	public class UPSException:Exception {
		public string ErrorMessage = "";

		private UPSException():base() {}

		/// <summary>
		/// Constructs a new UPSException object.
		/// </summary>
		/// <param name="message">The string containing the exception message</param>
		/// <param name="source">The string source of the exception (i.e. the XML response that caused the exception</param>
		public UPSException(string message, string source):base() {
			// The text goes to ErrorMessage, not the base Message, which keeps its default; the
			// private constructor makes this the only way to build one.
			ErrorMessage = message;
			Source = source;
		}
	}
}
