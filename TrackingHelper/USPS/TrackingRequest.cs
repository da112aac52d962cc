/*
 * Builds a tracking query for one tracking number and sends it as an HTTP GET, with the XML
 * request carried in the URL after the XML= parameter. It then turns the reply into a
 * TrackingResponse. Error replies become a TrackingResponse that holds just the error description,
 * while normal replies are deserialized. Any failure along the way is rethrown as a USPSException.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Net;

namespace TrackingHelper.USPS {

	/// <summary>
	/// Represents the "TrackRequest" XMLElement containing tracking information for USPS.
	/// </summary>
	public class TrackingRequest {

		/// <summary>
		/// Both URLs end in XML= so the request XML can be appended straight after them.
		/// </summary>
		public const String DEV_URL = "http://testing.shippingapis.com/ShippingAPITest.dll?API=TrackV2&XML=";
		public const String PRODUCTION_URL = "http://production.shippingapis.com/ShippingAPI.dll?API=TrackV2&XML=";

		private string _trackNum;

		/// <summary>
		/// xml-serializable constructor
		/// </summary>
		public TrackingRequest() {}
        
		/// <summary>
		/// Constructs a new TrackingRequest.
		/// </summary>
		public TrackingRequest(string trackNum) {
			_trackNum = trackNum;
		}

		/// <summary>
		/// Sends the request to URL specified by PRODUCTION_URL
		/// </summary>
		/// <returns></returns>
		public TrackingResponse MakeRequest() {
			return MakeRequest(PRODUCTION_URL);
		}

		/// <summary>
		/// Sends the request to the tracking site located at the specified URL
		/// </summary>
		/// <param name="serverURL"></param>
		/// <returns></returns>
		public TrackingResponse MakeRequest(string serverURL) {
			try {
				// Construct HTTP post based on the given URL
				// and generate the proper XML from this object
				string xmlPacket = "<TrackRequest%20USERID=\"YOUR_USPS_USER_ID\">" +
					"<TrackID%20ID=\"" + _trackNum + "\"></TrackID></TrackRequest>";

				// The spaces inside the tags are written as %20 because the packet travels in the
				// URL; the tracking number is inserted unchanged.
				HttpWebRequest request = (HttpWebRequest) WebRequest.Create(serverURL + xmlPacket);
				// The timeout is in milliseconds, so the request gives up after five seconds.
				request.Timeout = 5000;

				// Retrieve the response and return it as a TrackingResponse
				using WebResponse webResponse = request.GetResponse();
				Stream responseStream = webResponse.GetResponseStream();
				StreamReader responseReader = new StreamReader(responseStream);
				string responseString = responseReader.ReadToEnd();

				// A reply containing both Error tags is read by hand: the text after
				// "<Description>" (13 characters long) up to "</Description" becomes the message.
				if (responseString.IndexOf("<Error>") != -1 && 
					responseString.IndexOf("</Error>") != -1) {
					string errorMsg = responseString.Substring(
						responseString.IndexOf("<Description>") + 13,
						responseString.Length - (responseString.IndexOf("<Description>") + 13));
					errorMsg = errorMsg.Substring(0, errorMsg.IndexOf("</Description"));
					// This response has no TrackInfo, so its display shows the extracted message.
					return new TrackingResponse(errorMsg);
				} else {
					return TrackingResponse.DeserializeTrackingResponse(responseString);
				}
			} catch(Exception) {
				// Timeouts, network failures and deserialization errors all end up here as a
				// single USPSException.
				throw new USPSException("An error occurred while trying to gather tracking" +
					" information from the USPS tracking site. Please make sure that the" +
					" tracking number is current.\r\n\r\n", PRODUCTION_URL);
			}
		}

		/// <summary>
		/// Serializes this instance of TrackingRequest to an XML string
		/// </summary>
		/// <returns></returns>
		public string Serialize() {
			XmlSerializer serializer = new XmlSerializer(typeof(TrackingRequest));
			StringWriter stringWriter;
			StringBuilder stringBuilder = new StringBuilder();

			stringWriter = new StringWriter(stringBuilder);
			serializer.Serialize(stringWriter, this);
			stringWriter.Close();

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Gets or sets the tracking number stored in this TrackingRequest instance.
		/// </summary>
		public string TrackNumber {
			get { return _trackNum; }
			set { _trackNum = value; }
		}
	}
}
