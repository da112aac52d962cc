/*
 * Serializer mapping that holds a destination address.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class ShipTo
	{
		[XmlElement("DestAddress")]
		public Address DestAddress;
	}
}
