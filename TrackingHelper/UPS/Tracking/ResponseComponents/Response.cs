/*
 * Serializer mapping for a reply's response block. The constructor sets code 0 and an empty
 * description, so a reply missing those elements keeps these defaults. TransRef stays null when
 * its element is absent.
 */
using System.Xml.Serialization;
using TrackingHelper.UPS.Tracking.RequestComponents;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class Response
	{
		private TransactionReference _tr;
		private int _responseStatusCode;
		private string _responseStatusDescription;

		public Response()
		{
			_responseStatusCode = 0;
			_responseStatusDescription = "";
		}

		[XmlElement("TransactionReference")]
		public TransactionReference TransRef
		{
			get
			{
				return _tr;
			}

			set
			{
				_tr = value;
			}
		}

		[XmlElement("ResponseStatusCode")]
		public int ResponseStatusCode
		{
			get
			{
				return _responseStatusCode;
			}

			set
			{
				_responseStatusCode = value;
			}
		}

		[XmlElement("ResponseStatusDescription")]
		public string ResponseStatusDescription
		{
			get
			{
				return _responseStatusDescription;
			}

			set
			{
				_responseStatusDescription = value;
			}
		}
	}
}
