/*
 * Holds a deserialized tracking reply, or an error message when none could be read, and renders it
 * as a summary-plus-details report. The status field is set only while that report is built, so
 * GetStatus returns Unknown until GetgdTrackingDisplay has run. The route-map query is fixed,
 * since this reply carries no stop data. DeserializeTrackingResponse reads the XML with DTDs
 * prohibited and no resolver, then casts the result to this type.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using TrackingHelper.USPS.ResponseComponents;
using TrackingHelper.Utilities;

namespace TrackingHelper.USPS {
	/// <summary>
	/// Represents the custom object used to hold the response
	/// from a USPS Tracking Request "TrackRequest". This object
	/// contains methods for generating the details of the tracking
	/// status for the GroundDesk display in a user-friendly format.
	/// </summary>
	[XmlRoot("TrackResponse")]
	public class TrackingResponse {
		private TrackInfo _info;
		private string _errorMsg = null;

		// This starts as Unknown, and may be changed to
		// one of the other statuses.
		private Status status = Status.Unknown;

		/// <summary>
		/// xml-serializable constructor.
		/// </summary>
		public TrackingResponse() {
			// XmlSerializer calls this constructor, so a deserialized reply without a TrackInfo
			// element shows this default message.
			_errorMsg = "Unknown tracking identifier. " +
				"Unable to retrieve tracking information.";
		}

		/// <summary>
		/// Constructs a new TrackingResponse.
		/// </summary>
		public TrackingResponse(string error) {
			_errorMsg = error;
		}

		/// <summary>
		/// Creates a user-friendly string containing the details of the
		/// current TrackingResponse object
		/// </summary>
		/// <returns></returns>
		public string GetgdTrackingDisplay() {
			try {
				// No tracking info means either a failed reply or the error constructor, so the
				// status becomes Error and the stored message is shown.
				if (MyTrackInfo == null) {
					status = Status.Error;
					return "An error occurred while communicating with the site " + 
						"http://www.usps.com for this item:\n\n" + _errorMsg;
				}

				StringBuilder sb = new StringBuilder();
				string[] details = MyTrackInfo.TrackDetail;
       
				sb.Append(MyTrackInfo.TrackSummary +
					"\n_________________________________________\nDETAILS\n");

				// The details array order doesn't need to be maintained--
				// only printed in the order that they are set.
				if (details == null) {
					sb.Append("No details are available at this time.\n");
					status = Status.Unknown;
				} else {
					foreach (string d in details) {
						sb.Append(d + "\n");
					}
				}

				sb.Append("\nInformation provided by http://www.usps.com/");

				string returnStr = sb.ToString();

				// Delivered is chosen when "delivered" appears in the first 50 characters, which
				// hold the start of the summary; anything else gives InTransit. For example, a
				// summary beginning "Your item was delivered" gives Delivered. This replaces the
				// Unknown set when details are missing.
				status = returnStr.ToLower().IndexOf("delivered", 0, 50) != -1
					? Status.Delivered : Status.InTransit;

				return returnStr;
			} catch(Exception) {
				// Failures here are rethrown rather than returned as text, so callers must catch
				// USPSException.
				throw new USPSException("An error occurred while trying to gather tracking" +
					" information from the USPS tracking site. Double-click this item in the" +
					" list to view the USPS website for more information. ", "http://usps.com");
			}
		}

		/// <summary>
		/// Simple utility method to return the URL that would
		/// go the GroundDesk page on a Web Interface.
		/// </summary>
		/// <returns></returns>
		public string GetURLInfo() {
			// Always a zero stop count, with an encoded explanation in e.
			return "?c=0&e=" + 
				System.Web.HttpUtility.UrlEncode("Route mapping is not supported for USPS parcels at this time");
		}

		/// <summary>
		/// Simple utility method for retrieving the current status as
		/// an Enum object.
		/// </summary>
		/// <returns></returns>
		public Status GetStatus() {
			return status;
		}

		/// <summary>
		/// Reads a USPS response and deserializes it into an
		/// instance of the TrackingResponse object.
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
        public static TrackingResponse DeserializeTrackingResponse(string xml)
        {
            XmlSerializer s = new XmlSerializer(typeof(TrackingResponse));

            StringReader reader = new StringReader(xml);

            XmlReaderSettings settings = new XmlReaderSettings();
            // A document that contains a DTD is rejected, and with no resolver no external
            // resources are fetched.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            return (TrackingResponse)s.Deserialize(XmlReader.Create(reader, settings));
        }

		/// <summary>
		/// Gets or sets the tracking information of this response.
		/// </summary>
		[XmlElement("TrackInfo")]
		public TrackInfo MyTrackInfo {
			get { return _info; }
			set { _info = value; }
		}
	}
}
