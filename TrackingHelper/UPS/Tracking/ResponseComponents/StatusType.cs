/*
 * Serializer mapping for a status type's code and description.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class StatusType
	{
		[XmlElement("Code")]
		public string Code;

		[XmlElement("Description")]
		public string Description;
	}
}
