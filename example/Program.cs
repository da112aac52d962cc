/*
 * Plays the web interface's part: tracks one parcel through the library and prints the DisplayInfo
 * it would show.
 *   usps|fedex|tnt NUMBER SERVER_URL   sends the carrier's request to SERVER_URL
 *   ups|dhl REPLY_FILE                 reads a saved reply of the carrier
 */
using System;
using System.IO;
using System.Xml.Serialization;
using TrackingHelper;
using TrackingHelper.Utilities;

namespace Example
{
	public class Program
	{
		// Placeholders: the stand-in does not check them.
		const string FEDEX_ACCOUNT = "000000000";
		const string FEDEX_METER = "0000000";
		const string TNT_USER = "USER";
		const string TNT_PASSWORD = "PASSWORD";

		public static int Main(string[] args)
		{
			string details, url;
			Status status;
			TrackType type;
			try
			{
				// Lowercasing makes the carrier name case-insensitive, so "USPS" and "usps" both
				// pick the first case.
				switch (args[0].ToLower())
				{
					case "usps":
						var usps = new TrackingHelper.USPS.TrackingRequest(args[1]).MakeRequest(args[2]);
						// Display is built before GetStatus is read because the USPS status is
						// only set while that text is built; reading it first would give Unknown.
						details = usps.GetgdTrackingDisplay(); url = usps.GetURLInfo(); status = usps.GetStatus(); type = TrackType.USPS;
						break;
					case "fedex":
						var fedex = new TrackingHelper.Fedex.TrackingRequest(FEDEX_ACCOUNT, FEDEX_METER, args[1]).MakeRequest(args[2]);
						details = fedex.GetgdTrackingDisplay(); url = fedex.GetURLInfo(); status = fedex.GetStatus(); type = TrackType.Fedex;
						break;
					case "tnt":
						var tnt = new TrackingHelper.TNT.TrackingRequest(TNT_USER, TNT_PASSWORD, args[1]).MakeRequest(args[2]);
						details = tnt.GetgdTrackingDisplay(); url = tnt.GetURLInfo(); status = tnt.GetStatus(); type = TrackType.TNT;
						break;
					case "ups":
						// The UPS path does no network call: the saved reply is deserialized
						// directly and then wrapped in gdTrackingResponse for display.
						var reply = (TrackingHelper.UPS.Tracking.TrackingResponse)new XmlSerializer(
							typeof(TrackingHelper.UPS.Tracking.TrackingResponse)).Deserialize(new StringReader(File.ReadAllText(args[1])));
						var ups = new TrackingHelper.UPS.Tracking.gdTrackingResponse(reply);
						details = ups.GetgdTrackingDisplay(); url = ups.GetURLInfo(); status = ups.GetStatus(); type = TrackType.UPS;
						break;
					case "dhl":
						var dhl = new TrackingHelper.DHL.TrackingResponse();
						dhl.SetResponse(File.ReadAllText(args[1]));
						details = dhl.GetgdTrackingDisplay(); url = dhl.GetURLInfo(); status = dhl.GetStatus(); type = TrackType.DHL;
						break;
					default:
						Console.Error.WriteLine("usage: usps|fedex|tnt NUMBER SERVER_URL, or ups|dhl REPLY_FILE");
						// Exit code 2 marks a usage error, kept apart from 1 for carrier failures
						// and 0 for success.
						return 2;
				}
			}
			catch (TrackingHelper.USPS.USPSException e) { return Fail(e.ErrorMessage); }
			catch (TrackingHelper.Fedex.FedexException e) { return Fail(e.ErrorMessage); }
			catch (TrackingHelper.TNT.TNTException e) { return Fail(e.ErrorMessage); }

			// Type is assigned after construction because DisplayInfo takes only details, URL and
			// status here.
			DisplayInfo info = new DisplayInfo(details, url, status);
			info.Type = type;
			Console.WriteLine("Type: " + info.Type);
			Console.WriteLine("Status: " + info.Status);
			Console.WriteLine("URL: " + info.URL);
			Console.WriteLine(info.DisplayDetails);
			return 0;
		}

		/// <summary>
		/// Prints the carrier exception's message to standard output, not the error stream, and
		/// gives exit code 1.
		/// </summary>
		static int Fail(string message)
		{
			Console.WriteLine(message);
			return 1;
		}
	}
}
