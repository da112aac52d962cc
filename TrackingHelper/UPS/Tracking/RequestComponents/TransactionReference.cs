/*
 * Maps a request's transaction reference, which carries the caller's CustomerContext string. The
 * parameterless constructor lets XmlSerializer create the object.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.RequestComponents
{
	public class TransactionReference
	{
		[XmlElement("XpciVersion")]
		public const string XpciVersion="1.0001";

		private string _customerContext;

		public TransactionReference()
		{}
		
		public TransactionReference(string customerContext)
		{
			_customerContext = customerContext;
		}

		[XmlElement("CustomerContext")]
		public string CustomerContext
		{
			get
			{
				return _customerContext;
			}

			set
			{
				_customerContext = value;
			}
		}
	}
}
