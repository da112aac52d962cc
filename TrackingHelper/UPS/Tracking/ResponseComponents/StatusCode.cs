/*
 * Serializer mapping for a single status code string.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class StatusCode
	{
		[XmlElement("Code")]
		public string Code;
	}
}
