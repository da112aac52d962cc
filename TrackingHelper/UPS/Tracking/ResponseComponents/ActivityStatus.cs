/*
 * Serializer mapping for an activity's status, pairing a StatusType element with a StatusCode
 * element.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class ActivityStatus
	{
		[XmlElement("StatusType")]
		public StatusType MyStatusType ;

		[XmlElement("StatusCode")]
		public StatusCode MyStatusCode;
	}
}
