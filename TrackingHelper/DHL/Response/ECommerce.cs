/*
 * Serializer mapping of a DHL tracking reply, one class per element named after its path, with
 * the members that DHL.TrackingResponse reads.
 */
using System;
using System.Xml.Serialization;

namespace TrackingHelper.DHL.Response
{
	public class ECommerce
	{
		public ECommerceTrack Track;
	}

	public class ECommerceTrack
	{
		public ECommerceTrackShipment Shipment;
	}

	public class ECommerceTrackShipment
	{
		public ECommerceTrackShipmentResult Result;

		public ECommerceTrackShipmentShipmentType ShipmentType;

		[XmlAttribute]
		public bool international;

		public ECommerceTrackShipmentService Service;

		/// <summary>
		/// Maps a SpecialServices wrapper element whose children are SpecialService elements.
		/// Without the wrapper the array stays null and the special services line is left out.
		/// </summary>
		[XmlArrayItem("SpecialService")]
		public ECommerceTrackShipmentSpecialService[] SpecialServices;

		public ECommerceTrackShipmentSender Sender;

		public ECommerceTrackShipmentReceiver Receiver;

		public ECommerceTrackShipmentPickup Pickup;

		/// <summary>
		/// Maps a TrackingHistory wrapper of Status elements in document order. The first element
		/// gives the package's current status.
		/// </summary>
		[XmlArrayItem("Status")]
		public ECommerceTrackShipmentStatus[] TrackingHistory;
	}

	public class ECommerceTrackShipmentResult
	{
		public string Code;

		public string Desc;
	}

	public class ECommerceTrackShipmentShipmentType
	{
		public string Desc;
	}

	public class ECommerceTrackShipmentService
	{
		public string Desc;
	}

	public class ECommerceTrackShipmentSpecialService
	{
		public string Desc;
	}

	public class ECommerceTrackShipmentSender
	{
		public string CompanyName;

		public string City;

		public string State;

		public string PostalCode;

		public string Country;
	}

	public class ECommerceTrackShipmentReceiver
	{
		public string CompanyName;

		public string City;

		public string State;

		public string PostalCode;

		public string Country;
	}

	public class ECommerceTrackShipmentPickup
	{
		/// <summary>
		/// The xs:date type holds only a date, so the time of day arrives separately as text in
		/// Time.
		/// </summary>
		[XmlElement(DataType="date")]
		public DateTime Date;

		public string Time;

		public ECommerceTrackShipmentPickupLocation Location;
	}

	public class ECommerceTrackShipmentPickupLocation
	{
		public string Desc;
	}

	public class ECommerceTrackShipmentStatus
	{
		public ECommerceTrackShipmentStatusStatusDesc StatusDesc;

		/// <summary>
		/// When true, the event's location is taken from the receiver rather than from Location.
		/// </summary>
		[XmlAttribute]
		public bool final_delivery;

		public ECommerceTrackShipmentStatusLocation Location;

		public string StatusLocation;

		[XmlElement(DataType="date")]
		public DateTime Date;

		public string Time;

		public string Comment;
	}

	public class ECommerceTrackShipmentStatusStatusDesc
	{
		/// <summary>
		/// Takes the element's text content, so a status description is read through Value.
		/// </summary>
		[XmlText]
		public string Value;
	}

	public class ECommerceTrackShipmentStatusLocation
	{
		public string City;

		public string State;

		public string Country;
	}
}
