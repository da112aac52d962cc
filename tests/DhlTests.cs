/*
 * Feeds hand-built DHL reply documents straight to TrackingResponse.SetResponse, with no network
 * involved. Each test then checks the report text, the route query string and the status. Reply
 * fixes the sender, receiver, pickup, shipment type, service and special services, so only the
 * Result and the tracking history differ between tests.
 */
using TrackingHelper.DHL;
using TrackingHelper.Utilities;

public class DhlTests
{
	/// <summary>
	/// result goes inside Result, and history follows Pickup within the same Shipment; an empty
	/// history leaves the shipment without TrackingHistory.
	/// </summary>
	static TrackingResponse Reply(string result, string history)
	{
		var dhl = new TrackingResponse();
		dhl.SetResponse("<ECommerce><Track><Shipment><Result>" + result + "</Result>"
			+ "<ShipmentType><Desc>Package</Desc></ShipmentType><Service><Desc>GROUND</Desc></Service>"
			+ "<SpecialServices><SpecialService><Desc>Signature Required</Desc></SpecialService>"
			+ "<SpecialService><Desc>Saturday Delivery</Desc></SpecialService></SpecialServices>"
			+ "<Sender><CompanyName>ACME TOOLS</CompanyName><City>DAYTON</City><State>OH</State><PostalCode>45402</PostalCode><Country>USA</Country></Sender>"
			+ "<Receiver><CompanyName>SMITH AND SONS</CompanyName><City>ANN-ARBOR</City><State>MI</State><Country>UNITED STATES</Country></Receiver>"
			+ "<Pickup><Date>2026-12-08</Date><Time>16:45</Time><Location><Desc>DAYTON STATION</Desc></Location></Pickup>"
			+ history + "</Shipment></Track></ECommerce>");
		return dhl;
	}

	[Fact]
	public void FoundShipmentGivesReportRouteAndStatus()
	{
		// The delivered Status has no Location, yet the report and URL show the receiver's city
		// for it. Both "USA" and "UNITED STATES" come out as "US", and names are title-cased, so
		// "ANN-ARBOR" becomes "Ann-arbor". The Comment goes on a continuation row and is joined to
		// the description in d1. ground=1 appears alongside the GROUND service.
		var dhl = Reply("<Code>0</Code>", "<TrackingHistory>"
			+ "<Status final_delivery=\"true\"><StatusDesc code=\"OK\">Shipment delivered.</StatusDesc><Date>2026-12-10</Date><Time>11:05</Time><Comment>Front door</Comment></Status>"
			+ "<Status><StatusDesc>Arrived at DHL facility</StatusDesc><Location><City>DETROIT</City><State>MI</State><Country>USA</Country></Location>"
			+ "<Date>2026-12-09</Date><Time>22:40</Time></Status></TrackingHistory>");

		Assert.Equal("Status: SHIPMENT DELIVERED\r\n\r\n"
			+ "Receiver: Smith And Sons, Ann-arbor, MI, US\r\n"
			+ "Sender: Acme Tools, Dayton, OH, 45402, US\r\n"
			+ "Pickup: 12/08/2026 16:45 at DAYTON STATION\r\n"
			+ "Shipment Type: Package\r\nService: GROUND\r\nSpecial Services: Signature Required, Saturday Delivery\r\n"
			+ "________________________________________________________\nLOCATION\t\tDATE/TIME\tACTIVITY\n"
			+ "Ann-arbor, MI, US        \t12/10/2026 11:05  \tShipment delivered.\r\n"
			+ "                                  \t                    \tFront door\r\n"
			+ "Detroit, MI, US          \t12/09/2026 22:40  \tArrived at DHL facility\r\n\n"
			+ "This information is gathered from http://www.dhl.com for personal use only.", dhl.GetgdTrackingDisplay());
		Assert.Equal("?c=2&s=SHIPMENT+DELIVERED&l1=ANN+ARBOR%2c+MI%2c+US&d1=12%2f10%2f2026+11%3a05%3a+Shipment+delivered.+Front+door"
			+ "&l2=DETROIT%2c+MI%2c+US&d2=12%2f09%2f2026+22%3a40%3a+Arrived+at+DHL+facility&ground=1", dhl.GetURLInfo());
		Assert.Equal(Status.Delivered, dhl.GetStatus());
	}

	[Fact]
	public void ShipmentWithoutHistoryIsInTransit()
	{
		// With Result code 0 and no history, the status falls back to "In Transit - No Other
		// Information Available" and the URL has c=0.
		var dhl = Reply("<Code>0</Code>", "");

		Assert.StartsWith("Status: In Transit - No Other Information Available\r\n", dhl.GetgdTrackingDisplay());
		Assert.Equal("?c=0&s=In+Transit+-+No+Other+Information+Available", dhl.GetURLInfo());
		Assert.Equal(Status.InTransit, dhl.GetStatus());
	}

	[Fact]
	public void UnknownShipmentIsNotFound()
	{
		// A non-zero Result code makes the report show only its Desc and the attribution. The
		// URL's s value stays empty, and the status is NotFound.
		var dhl = Reply("<Code>1</Code><Desc>No shipments found</Desc>", "");

		Assert.Equal("No shipments found\n\nThis information is gathered from http://www.dhl.com for personal use only.", dhl.GetgdTrackingDisplay());
		Assert.Equal("?c=0&s=", dhl.GetURLInfo());
		Assert.Equal(Status.NotFound, dhl.GetStatus());
	}
}
