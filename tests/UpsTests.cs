/*
 * Deserializes hand-built UPS TrackResponse documents with XmlSerializer and wraps them in
 * gdTrackingResponse, with no server involved. Each test checks the report text, the route query
 * string and the status. Activities are built from the Stop template and placed in one Package.
 * The last test only checks the XML that AccessRequest serializes.
 */
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using TrackingHelper.UPS;
using TrackingHelper.UPS.Tracking;
using TrackingHelper.Utilities;

public class UpsTests
{
	/// <summary>
	/// Placeholders are city, state, status type code, description and timestamp; the country is
	/// always US.
	/// </summary>
	const string Stop = "<Activity><ActivityLocation><Address><City>{0}</City><StateProvinceCode>{1}</StateProvinceCode>"
		+ "<CountryCode>US</CountryCode></Address></ActivityLocation><Status><StatusType><Code>{2}</Code>"
		+ "<Description>{3}</Description></StatusType></Status><Timestamp>{4}</Timestamp></Activity>";

	/// <summary>
	/// ResponseStatusCode 1 is fixed, so differences between tests come only from the shipment
	/// passed in.
	/// </summary>
	static gdTrackingResponse Reply(string shipment)
	{
		string xml = "<TrackResponse><Response><ResponseStatusCode>1</ResponseStatusCode></Response>" + shipment + "</TrackResponse>";
		var res = (TrackingResponse)new XmlSerializer(typeof(TrackingResponse)).Deserialize(new StringReader(xml));
		return new gdTrackingResponse(res);
	}

	/// <summary>
	/// extra goes between Service and Package, and activities keep the order given, since the
	/// report lists them in that order.
	/// </summary>
	static string Shipment(string extra, params string[] activities)
	{
		return "<Shipment><Service><Description>GROUND</Description></Service>" + extra
			+ "<Package>" + string.Concat(activities) + "</Package></Shipment>";
	}

	[Fact]
	public void DeliveredReplyGivesReportRouteAndStatus()
	{
		// Code D marks delivery. The header shows 12-hour time while the history rows use 24-hour
		// time. The billing activity has an empty city and state, so its row has a blank location
		// and it is dropped from the URL, giving c=2; its description is shortened to "Bill info
		// received". Without ScheduledDeliveryDate the header reads "<undetermined>".
		var ups = Reply(Shipment("<PickupDate>20261207</PickupDate>",
			string.Format(Stop, "SPRINGFIELD", "IL", "D", "DELIVERED", "2026-12-10T14:30:00"),
			string.Format(Stop, "WINSTON-SALEM", "NC", "I", "DEPARTURE SCAN FROM ORIGIN", "2026-12-08T05:10:00"),
			string.Format(Stop, "", "", "M", "BILLING INFORMATION RECEIVED", "2026-12-07T09:00:00")));

		string report = ups.GetgdTrackingDisplay();
		Assert.StartsWith("Status: DELIVERED\nDelivered On: 12/10/2026 2:30 PM\nDelivered To: SPRINGFIELD, IL, US\n"
			+ "\nShipped On: 12/07/2026\nSched. Delivery: <undetermined>\nService Type: Ground\n", report);
		Assert.Contains("Springfield, IL, US      \t12/10/2026 14:30    \tDelivered\r\n"
			+ "Winston-salem, NC, US    \t12/08/2026 05:10    \tDeparture scan from\r\n"
			+ "                                  \t                    \t\torigin\r\n"
			+ "                                  \t12/07/2026 09:00    \tBill info received\r\n", report);
		Assert.Equal("?c=2&s=DELIVERED&l1=SPRINGFIELD%2c+IL%2c+US&d1=12%2f10%2f2026+14%3a30%3a+Delivered"
			+ "&l2=WINSTON+SALEM%2c+NC%2c+US&d2=12%2f08%2f2026+05%3a10%3a+Departure+scan+from+origin&ground=1", ups.GetURLInfo());
		Assert.Equal(Status.Delivered, ups.GetStatus());
	}

	[Fact]
	public void InTransitReplyShowsScheduledDeliveryAndCurrentLocation()
	{
		// Replace puts a code 02 Message in front of the activities inside Package. The yyyyMMdd
		// scheduled date is shown as MM/dd/yyyy in both the status and Sched. Delivery. The second
		// Chicago row leaves its location blank, and the URL lists only one stop (c=1).
		var ups = Reply(Shipment("<ScheduledDeliveryDate>20261221</ScheduledDeliveryDate>"
			+ "<ShipTo><DestAddress><AddressLine1>12 MAIN ST</AddressLine1><City>SPRINGFIELD</City>"
			+ "<StateProvinceCode>IL</StateProvinceCode></DestAddress></ShipTo>",
			string.Format(Stop, "CHICAGO", "IL", "I", "ARRIVAL SCAN", "2026-12-18T06:00:00"),
			string.Format(Stop, "CHICAGO", "IL", "I", "DEPARTURE SCAN", "2026-12-18T09:00:00"))
			.Replace("<Package>", "<Package><Message><Code>02</Code><Description>SCHEDULED DELIVERY</Description></Message>"));

		string report = ups.GetgdTrackingDisplay();
		Assert.StartsWith("Status: IN TRANSIT - Scheduled delivery for 12/21/2026\nDelivering To: 12 MAIN ST, Springfield, IL\n"
			+ "Current Location: Chicago, IL, US\nSched. Delivery: 12/21/2026\n", report);
		Assert.Contains("Chicago, IL, US          \t12/18/2026 06:00    \tArrival scan\r\n"
			+ "                                  \t12/18/2026 09:00    \tDeparture scan\r\n", report);
		Assert.Equal("?c=1&s=IN+TRANSIT+-+Scheduled+delivery+for+12%2f21%2f2026&l1=CHICAGO%2c+IL%2c+US&d1=12%2f18%2f2026+06%3a00%3a+Arrival+scan",
			ups.GetURLInfo());
		Assert.Equal(Status.InTransit, ups.GetStatus());
	}

	[Fact]
	public void ExceptionCodeWithDeliveredEntryShowsDeliveredButReportsError()
	{
		// Code X with a DELIVERED description still gives a Delivered header. Its time and place,
		// though, come out in the padded table format, with no Shipped On line, and the status is
		// Error.
		var ups = Reply(Shipment("",
			string.Format(Stop, "SPRINGFIELD", "IL", "X", "DELIVERED", "2026-12-10T14:30:00"),
			string.Format(Stop, "CHICAGO", "IL", "I", "ARRIVAL SCAN", "2026-12-09T06:00:00")));

		Assert.StartsWith("Status: DELIVERED\nDelivered On: 12/10/2026 14:30    \nDelivered To: Springfield, IL, US      \n"
			+ "Sched. Delivery: <undetermined>\n", ups.GetgdTrackingDisplay());
		Assert.StartsWith("?c=2&s=DELIVERED&l1=SPRINGFIELD", ups.GetURLInfo());
		Assert.Equal(Status.Error, ups.GetStatus());
	}

	[Fact]
	public void ReplyWithoutShipmentGivesGuidanceAndError()
	{
		// A reply with no Shipment gives the guidance text, a URL with c=0, and the Error status.
		var ups = Reply("");
		Assert.StartsWith("An error occurred while gathering the tracking information from http://ups.com.", ups.GetgdTrackingDisplay());
		Assert.Equal("?c=0", ups.GetURLInfo());
		Assert.Equal(Status.Error, ups.GetStatus());
	}

	[Fact]
	public void AccessRequestSerializesTheCredentials()
	{
		// Parsing the serialized text proves it is well-formed XML with AccessRequest as its root
		// and the three values in their own child elements.
		XElement doc = XElement.Parse(new AccessRequest("LICENSE1", "user1", "secret").Serialize());
		Assert.Equal("AccessRequest", doc.Name.LocalName);
		Assert.Equal("LICENSE1", (string)doc.Element("AccessLicenseNumber"));
		Assert.Equal("user1", (string)doc.Element("UserId"));
		Assert.Equal("secret", (string)doc.Element("Password"));
	}
}
