/*
 * Checks the USPS, FedEx and TNT request classes against the in-process CarrierServer. Each test
 * sends a request, then compares the report text, the route query string and the status the
 * response gives. The server answers from usps.xml, fedex.xml and tnt.xml, so each known tracking
 * number used here must be present in those files. One TNT test instead runs its own HttpListener
 * to capture the raw request body.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using TrackingHelper.Utilities;
using Fedex = TrackingHelper.Fedex;
using TNT = TrackingHelper.TNT;
using USPS = TrackingHelper.USPS;

/// <summary>
/// The USPS, FedEx and TNT requests, sent to the carrier stand-in on a free loopback port.
/// </summary>
public class CarrierTests
{
	/// <summary>
	/// A static initializer runs once for the type, so every test shares one server.
	/// CarrierServer.Start returns only after its listener has started, so requests sent afterwards
	/// are answered.
	/// </summary>
	static readonly string Server = StartStandIn();

	static string StartStandIn()
	{
		string server = FreeLoopbackURL();
		CarrierServer.CarrierServer.Start(new Uri(server).Port);
		return server;
	}

	/// <summary>
	/// Binding a TcpListener to port 0 makes the OS pick a free port, which is read back and
	/// released. The trailing "/" is required for an HttpListener prefix, and the tests append
	/// route names such as "fedex" directly after it.
	/// </summary>
	static string FreeLoopbackURL()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return "http://127.0.0.1:" + port + "/";
	}

	/// <summary>
	/// The server's /usps route reads the query value named XML. These tests pass only if the
	/// request's document lands after this "XML=".
	/// </summary>
	const string UspsPath = "usps?API=TrackV2&XML=";

	[Fact]
	public void UspsKnownNumberGivesSummaryAndDetails()
	{
		// The server finds the TrackInfo whose ID attribute equals this number and wraps it in a
		// TrackResponse.
		var usps = new USPS.TrackingRequest("9400110200881234567890").MakeRequest(Server + UspsPath);

		Assert.Equal("Your item was delivered at 11:05 am on December 10, 2026 in SPRINGFIELD, IL 62701.\n"
			+ "_________________________________________\nDETAILS\n"
			+ "December 10, 2026, 6:40 am, Out for Delivery, SPRINGFIELD, IL 62701\n"
			+ "December 9, 2026, 10:15 pm, Arrived at Post Office, SPRINGFIELD, IL 62701\n"
			+ "\nInformation provided by http://www.usps.com/", usps.GetgdTrackingDisplay());
		Assert.Equal("?c=0&e=Route+mapping+is+not+supported+for+USPS+parcels+at+this+time", usps.GetURLInfo());
		Assert.Equal(Status.Delivered, usps.GetStatus());
	}

	[Fact]
	public void UspsUnknownNumberShowsTheServersError()
	{
		// "123" matches no TrackInfo, so the server returns its Error element. Its Description
		// text becomes the report body, and the status is Error.
		var usps = new USPS.TrackingRequest("123").MakeRequest(Server + UspsPath);

		Assert.Equal("An error occurred while communicating with the site http://www.usps.com for this item:\n\n"
			+ "The tracking number 123 could not be found in our system.", usps.GetgdTrackingDisplay());
		Assert.Equal(Status.Error, usps.GetStatus());
	}

	[Fact]
	public void UspsRequestSerializesTheTrackingNumber()
	{
		// Serialize needs no server, so this test checks only the request document.
		Assert.Contains("<TrackNumber>9400110200881234567890</TrackNumber>",
			new USPS.TrackingRequest("9400110200881234567890").Serialize());
	}

	[Fact]
	public void FedexGroundNumberGivesReportRouteAndStatus()
	{
		// The server does not check the account arguments; it matches a profile on both
		// TrackingNumber and CarrierCode. In the URL below, the "On FedEx vehicle" event has no
		// location and is left out, so c=2. Locations there are upper-cased with the hyphen turned
		// into a space: "Winston-salem" becomes "WINSTON SALEM".
		var fedex = new Fedex.TrackingRequest("000000000", "0000000", "061292000123456").MakeRequest(Server + "fedex");

		string report = fedex.GetgdTrackingDisplay();
		Assert.StartsWith("Status: Delivered\r\n\r\nShip Date: 12/07/2026\r\nDelivery Info: 12/10/2026 14:20 at FRONT DOOR\r\n"
			+ "Signed For By: JSMITH\r\nService: FedEx Ground Home Delivery\r\n", report);
		Assert.Contains("Springfield, IL, US             \t12/10/2026 14:20  \tDelivered\r\n"
			+ "                                  \t12/10/2026 07:05  \tOn FedEx vehicle\r\n"
			+ "                                  \t                    \tfor delivery\r\n"
			+ "Winston-salem, NC, US           \t12/07/2026 17:45  \tPicked up\r\n", report);
		Assert.Equal("?c=2&s=Delivered&l1=SPRINGFIELD%2c+IL%2c+US&d1=12%2f10%2f2026+14%3a20%3a+Delivered"
			+ "&l2=WINSTON+SALEM%2c+NC%2c+US&d2=12%2f07%2f2026+17%3a45%3a+Picked+up&ground=1", fedex.GetURLInfo());
		Assert.Equal(Status.Delivered, fedex.GetStatus());
	}

	[Fact]
	public void FedexExpressNumberIsFoundByAskingAgainAsExpress()
	{
		// The profile for this number only matches the express carrier code. The test name expects
		// the request to ask again with that code after a miss. All three events carry a location,
		// so the URL has c=3.
		var fedex = new Fedex.TrackingRequest("000000000", "0000000", "798112345678").MakeRequest(Server + "fedex");

		Assert.StartsWith("Status: On FedEx vehicle for delivery\r\n\r\nShip Date: 12/17/2026\r\nEst. Delivery Date: 12/19/2026\r\n"
			+ "Service: FedEx Express Priority Overnight\r\n", fedex.GetgdTrackingDisplay());
		Assert.Equal("?c=3&s=On+FedEx+vehicle+for+delivery&l1=NEW+YORK%2c+NY%2c+US&d1=12%2f18%2f2026+08%3a15%3a+On+FedEx+vehicle+for+delivery"
			+ "&l2=MEMPHIS%2c+TN%2c+US&d2=12%2f18%2f2026+02%3a10%3a+In+transit"
			+ "&l3=NEW+YORK%2c+NY%2c+US&d3=12%2f17%2f2026+16%3a30%3a+Picked+up", fedex.GetURLInfo());
		// Out for delivery is not yet delivered.
		Assert.Equal(Status.InTransit, fedex.GetStatus());
	}

	[Fact]
	public void FedexUnknownNumberShowsTheServersError()
	{
		// With no matching profile, the server replies with Error code 6540. Its Message is shown
		// above the attribution line, and the URL carries no route.
		var fedex = new Fedex.TrackingRequest("000000000", "0000000", "111").MakeRequest(Server + "fedex");

		Assert.Equal("No information for the following shipments has been received by our system yet: 111\r\n\r\n"
			+ "This information is gathered from http://www.fedex.com for personal use only.", fedex.GetgdTrackingDisplay());
		Assert.Equal("?c=0", fedex.GetURLInfo());
		Assert.Equal(Status.Error, fedex.GetStatus());
	}

	[Fact]
	public void TntKnownNumberGivesReportRouteAndStatus()
	{
		// The server ignores the user name and password. It URL-decodes the body after its first
		// "=" and reads TRACK_DATA/Tdata as the consignment number.
		var tnt = new TNT.TrackingRequest("USER", "PASSWORD", "123456782").MakeRequest(Server + "tnt");

		Assert.Equal("Status: DELIVERED\r\nOrigin: HEATHROW, UNITED KINGDOM\r\nDestination: Paris, FRANCE\r\n"
			+ "Delivery Date: 20261210\r\n________________________________________________________\n"
			+ "LOCATION\t\tDATE/TIME\tACTIVITY\n"
			+ "Paris                           \t20261210 10:25    \tDelivered\r\n"
			+ "                                  \t20261210 07:50    \tOut for delivery\r\n"
			+ "Heathrow hub                    \t20261208 21:15    \tShipped from originating\r\n"
			+ "                                  \t                    \tdepot\r\n\n\n"
			+ "This information is gathered from http://www.tnt.com/ for personal use only.", tnt.GetgdTrackingDisplay());
		Assert.Equal("?c=3&s=Delivered&l1=Paris%2cFrance&d1=20261210+10%3a25%3a+DELIVERED&l2=Paris"
			+ "&d2=20261210+07%3a50%3a+OUT+FOR+DELIVERY&l3=Heathrow%2cUnited+Kingdom"
			+ "&d3=20261208+21%3a15%3a+SHIPPED+FROM+ORIGINATING+DEPOT", tnt.GetURLInfo());
		Assert.Equal(Status.Delivered, tnt.GetStatus());
	}

	[Fact]
	public void TntNotDeliveredEventsWithoutDepotOrFullTimeAreShown()
	{
		// This consignment's events lack a depot or a colon in the time, and both gaps show in the
		// URL. The second event gives an empty "l2=", and its d2 becomes "20261216 :" because the
		// date, a space and ":" are always joined.
		var tnt = new TNT.TrackingRequest("USER", "PASSWORD", "246813579").MakeRequest(Server + "tnt");

		Assert.Equal("Status: Not delivered - receiver absent\r\nOrigin: MADRID, SPAIN\r\nDestination: Lyon, FRANCE\r\n"
			+ "________________________________________________________\nLOCATION\t\tDATE/TIME\tACTIVITY\n"
			+ "Lyon                            \t20261218 0930     \tNot delivered -\r\n"
			+ "                                  \t                    \treceiver absent\r\n"
			+ "                                \t20261216          \tIn transit\r\n\n\n"
			+ "This information is gathered from http://www.tnt.com/ for personal use only.", tnt.GetgdTrackingDisplay());
		Assert.Equal(Status.InTransit, tnt.GetStatus());
		Assert.Equal("?c=2&s=Not+delivered+-+receiver+absent&l1=Lyon&d1=20261218+0930%3a+NOT+DELIVERED+-+RECEIVER+ABSENT"
			+ "&l2=&d2=20261216+%3a+IN+TRANSIT", tnt.GetURLInfo());
	}

	[Fact]
	public void TntPasswordReachesTheServerAsTyped()
	{
		// A private listener takes exactly one request and closes it with an empty reply, so
		// MakeRequest throws. By then the body has been captured.
		var listener = new HttpListener();
		string server = FreeLoopbackURL();
		listener.Prefixes.Add(server);
		listener.Start();
		var received = Task.Run(() => {
			var context = listener.GetContext();
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			context.Response.Close();
			return body;
		});

		Assert.Throws<TNT.TNTException>(() => new TNT.TrackingRequest("USER", "pa+ss&wörd", "123456782").MakeRequest(server));
		// received.Result waits for the listener task. HttpUtility.ParseQueryString form-decodes
		// the body, so "+" and "&" survive only if the request percent-encoded them. The "&" then
		// appears XML-escaped inside the document.
		listener.Stop();
		Assert.Contains("<PASSWORD>pa+ss&amp;wörd</PASSWORD>", HttpUtility.ParseQueryString(received.Result)["xml_in"]);
	}

	[Fact]
	public void TntUnknownNumberThrowsFromTheReport()
	{
		// For an unknown number the server returns a Consignment whose CustomerReference is
		// NotFound. MakeRequest succeeds, but building the report throws, while GetURLInfo still
		// returns c=0 with an explanation.
		var tnt = new TNT.TrackingRequest("USER", "PASSWORD", "555").MakeRequest(Server + "tnt");

		var e = Assert.Throws<TNT.TNTException>(() => tnt.GetgdTrackingDisplay());
		Assert.StartsWith("There was a problem looking up this tracking number.", e.ErrorMessage);
		Assert.Equal("?c=0&e=Unable+to+retrieve+tracking+information+for+the+package.+Please+check+the+tracking+number+and+try+again+later.",
			tnt.GetURLInfo());
	}

	[Fact]
	public void TntEmptyNumberThrowsTheErrorReason()
	{
		// An empty Tdata makes the server answer with parse_error. MakeRequest itself throws, with
		// the error_reason appended to its message.
		var e = Assert.Throws<TNT.TNTException>(() => new TNT.TrackingRequest("USER", "PASSWORD", "").MakeRequest(Server + "tnt"));
		Assert.Equal("An error was returned for this consignment number:\n\nNo consignment number was given in Tdata.", e.ErrorMessage);
	}
}
