/*
 * Serializer mapping for a reference number; Code must parse as an integer or deserialization
 * fails.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class ReferenceNumber
	{
		[XmlElement("Code")]
		public int Code;

		[XmlElement("Value")]
		public string Value;
	}
}
