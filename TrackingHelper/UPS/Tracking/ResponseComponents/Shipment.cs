/*
 * Serializer mapping for a shipment: its package, destination, service, and the scheduled
 * delivery and pickup dates as the reply gives them (yyyyMMdd).
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class Shipment
	{
		[XmlElement("Package")]
		public Package MyPackage;

		[XmlElement("ShipTo")]
		public ShipTo MyShipTo;

		[XmlElement("Service")]
		public Service MyService;

		[XmlElement("ScheduledDeliveryDate")]
		public string ScheduledDeliveryDate;

		[XmlElement("PickupDate")]
		public string PickupDate;
	}
}
