/*
 * Serializer mapping of a UPS tracking reply: the TrackResponse root with its Response and
 * Shipment elements. A caller deserializes a reply into it and hands it to gdTrackingResponse.
 */
using System.Xml.Serialization;
using TrackingHelper.UPS.Tracking.ResponseComponents;

namespace TrackingHelper.UPS.Tracking
{
	[XmlRoot("TrackResponse")]
	public class TrackingResponse
	{
		[XmlElement("Response")]
		public Response MyResponse;

		[XmlElement("Shipment")]
		public Shipment MyShipment;
	}
}
