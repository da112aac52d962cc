/*
 * Exception holding its text in the ErrorMessage field, not the inherited Message, and the given
 * origin in Source.
 */
using System;

namespace TrackingHelper.Fedex
{
	/// <summary>
	/// Summary description for FedexException.
	/// </summary>
	public class FedexException : Exception
	{
		public string ErrorMessage = "";

		private FedexException()
		{
		}

		public FedexException(string message, string source)
		{
			ErrorMessage = message;
			Source = source;
		}
	}
}
