/*
 * Serializer mapping for a service's code and description.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class Service
	{
		[XmlElement("Code")]
		public string Code;

		[XmlElement("Description")]
		public string Description;
	}
}
