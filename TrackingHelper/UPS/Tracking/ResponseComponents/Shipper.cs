/*
 * Serializer mapping for a shipper's number and source address.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class Shipper
	{
		[XmlElement("ShipperNumber")]
		public string ShipperNumber;

		[XmlElement("SourceAddress")]
		public Address SourceAddress;
	}
}
