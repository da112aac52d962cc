/*
 * Serializer mapping for an activity's location, which holds the address in an Address element.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class ActivityLocation
	{
		[XmlElement("Address")]
		public Address MyAddress;
	}
}
