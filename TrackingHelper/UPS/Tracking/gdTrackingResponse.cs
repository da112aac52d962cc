/*
 * Turns a parsed carrier tracking reply into three outputs: a tab-aligned text report with a
 * header block and an activity table, a query string that lists distinct stops for a route-map
 * page, and a coarse Status value. All three read the shipment data taken from the base response
 * in the constructor. Each one keys off the status code of the first activity entry, handling D,
 * I, P and M separately and treating X and anything else as a fallback. Every method catches all
 * exceptions and returns an error result instead, so formatting never throws to the caller.
 * ToMixedCase and FormatLongDescr are shared helpers for the text report.
 */
using System;
using TrackingHelper.UPS.Tracking.ResponseComponents;
using System.Xml.Serialization;
using System.Text;
using TrackingHelper.UPS.Tracking;
using TrackingHelper.Utilities;
using System.Web;

namespace TrackingHelper.UPS.Tracking {
	/// <summary>
	/// Represents the GroundDesk response for a UPS Tracking Request. 
	/// This object contains methods for generating the details of the
	/// tracking status for the GroundDesk display in a user-friendly format.
	/// </summary>
	[XmlRoot("TrackResponse")]
	public class gdTrackingResponse : TrackingResponse {
		
		/// <summary>
		/// Constructs a new gdTrackingResponse from the given TrackingResponse.
		/// </summary>
		public gdTrackingResponse(TrackingResponse res) {
			// Takes the response and shipment from an already deserialized reply, so the methods
			// below read the same data; a null res throws here.
			MyResponse = res.MyResponse;
			MyShipment = res.MyShipment;
		}

		/// <summary>
		/// Returns a string representing the details of the tracking information
		/// contained in this tracking response.
		/// </summary>
		/// <returns></returns>
		public string GetgdTrackingDisplay() {

			PackageActivity[] act = null;
			StringBuilder sb = new StringBuilder();
			StringBuilder sbBottom = new StringBuilder();
			// Each label starts with its caption and has its value appended below. Later steps
			// test delTo and pickup by length, so those two are emptied rather than left as bare
			// captions when there is nothing to show.
			String status = "Status: ";
			string statusCode = "";
			string sched = "Sched. Delivery: ";
			string delOn = "Delivered On: ";
			string delBy = "Delivered To: ";
			string delTo = "Delivering To: ";
			string current = "Current Location: ";
			string pickup = "Shipped On: ";
			string service = "Service Type: ";

			try {
				// A missing shipment returns the same guidance text as the catch block, without
				// building any part of the report.
				if (MyShipment == null) {
					// Response was null. Probably, the UPS site was
					// either down, too busy, or we were not able
					// to login. Either way, as far as the rest of the app
					// is concerned, we're toast.
					return "An error occurred while gathering the tracking information from " +
						"http://ups.com. There are a few possible causes:\r\n\r\n- If the " +
						"tracking number was just generated, it may not be available in " +
						"the UPS system yet. Please try again later.\r\n\r\n" +
						"- The tracking number is no longer valid. Tracking data is periodically" +
						" purged.\r\n\r\n- There is a problem with the UPS system or there is " +
						"a problem communicating with the UPS system.\r\n\r\n" +
						"You can check the UPS site directly by right-clicking the item and " +
						"selecting the 'View Carrier's Website' option.";
				}

				act = MyShipment.MyPackage.Activity;
				// The first activity entry decides the overall status. An empty activity array or
				// a null code throws here and ends in the catch block's message.
				statusCode = act[0].Status.MyStatusType.Code;

				switch (statusCode.ToUpper()) {
					case "D":
						status += act[0].Status.MyStatusType.Description;
						delOn += act[0].Timestamp.ToString("M/d/yyyy h:mm tt");
						delBy += act[0].Location.MyAddress.ToString();
						break;

					case "I":
						// Message codes 01 and 03 show the message as given, and 02 also appends
						// the scheduled delivery date. Any other code, or no message at all, shows
						// plain IN TRANSIT.
						if (MyShipment.MyPackage.Message == null) {
							status += "IN TRANSIT";
						} else if (MyShipment.MyPackage.Message.Code.Equals("01") || 
							MyShipment.MyPackage.Message.Code.Equals("03")) {
							status += "IN TRANSIT - " + MyShipment.MyPackage.Message.Description;
						} else if (MyShipment.MyPackage.Message.Code.Equals("02")) {
							status += "IN TRANSIT - " + 
								ToMixedCase(MyShipment.MyPackage.Message.Description) +
								" for " + UpsFormatConversions.parseUpsDate(
								MyShipment.ScheduledDeliveryDate).ToShortDateString();
						} else {
							status += "IN TRANSIT";
						}
						
						if (MyShipment.MyShipTo != null && MyShipment.MyShipTo.DestAddress != null) {
							delTo += MyShipment.MyShipTo.DestAddress.AddressLine1 + ", " +
								ToMixedCase(MyShipment.MyShipTo.DestAddress.City) + ", " +
								MyShipment.MyShipTo.DestAddress.StateProvinceCode;
						} else {
							// Emptied so the second switch leaves out the Delivering To line when
							// no destination is known.
							delTo = "";
						}

						current += ToMixedCase(act[0].Location.MyAddress.City) + ", " +
							act[0].Location.MyAddress.StateProvinceCode + ", " +
							act[0].Location.MyAddress.CountryCode;
						break;

					case "P":
					case "M":
						status += act[0].Status.MyStatusType.Description;
						break;

					// An X code first shows Exception; the activity loop below may replace it with
					// DELIVERED.
					case "X":
					default:
						status += "Exception";
						break;
				}

				service += ToMixedCase(MyShipment.MyService.Description);
				if (MyShipment.ScheduledDeliveryDate != null) {
					sched += UpsFormatConversions.parseUpsDate(
						MyShipment.ScheduledDeliveryDate).ToShortDateString();
				} else {
					sched += "<undetermined>";
				}
				
				if (MyShipment.PickupDate != null) {
					pickup += UpsFormatConversions.parseUpsDate(MyShipment.PickupDate).ToShortDateString();
				} else {
					// Emptied so the Shipped On line and its leading blank line are left out of
					// the header.
					pickup = "";
				}

				string lastLocation = "";
				string location = "";
				// Builds one table row per activity entry into sbBottom. lastLocation holds the last
				// location printed, so a repeated stop gets a blank location column.
				foreach (PackageActivity item in act) {

					// Format the location ID so that it is the right length
					location = ToMixedCase(item.Location.MyAddress.City) + ", " +
						item.Location.MyAddress.StateProvinceCode + ", " +
						item.Location.MyAddress.CountryCode;

					// A location with no city, state or country collapses to ", , " and is blanked
					// instead.
					if (location.Equals(", , ")) {
						location = "";
					}

					// The location column is cut or padded to exactly 25 characters. For example,
					// city MEMPHIS, state TN and country US give "Memphis, TN, US" (15 characters)
					// followed by 10 spaces.
					if (location.Length > 25) {
						location = location.Substring(0, 25);
					}
					while (location.Length < 25) {
						location += " ";
					}

					// Format the timestamp so it is the right length
					string date = item.Timestamp.ToShortDateString() + " " +
						item.Timestamp.ToShortTimeString();

					// The date column is held to exactly 20 characters the same way, so the tab
					// after it lines up from row to row.
					if (date.Length > 20) {
						date = date.Substring(0, 20);
					}
					while (date.Length < 20) {
						date += " ";
					}

					// Check for duplicate location IDs. If this entry has a location ID
					// that matches the last one successfully added, insert blank spaces
					// instead of the location ID. Otherwise, verify that the activity's
					// Status description is not "BILLING INFORMATION RECEIVED".
					if (location.Equals(lastLocation)) {
						sbBottom.Append("                                  \t" + date +
							"\t" + FormatLongDescr(
							ToMixedCase(item.Status.MyStatusType.Description)) + "\r\n");
					} else if (item.Status.MyStatusType.Description.IndexOf(
						"BILLING INFORMATION RECEIVED") != -1) {
						// Billing rows get a fixed short text and a blank location, and they leave
						// lastLocation unchanged, so the next row is still compared against the last
						// real stop.
						sbBottom.Append("                                  \t" + date +"\tBill info received\r\n");
					} else {
						sbBottom.Append(location + "\t" + date + "\t" +
							FormatLongDescr(ToMixedCase(item.Status.MyStatusType.Description)) + "\r\n");

						// Only a location that was actually printed becomes the new comparison
						// value.
						lastLocation = location;
					}

					// Check to see if this shipment has been delivered. If so,
					// update the top borders and the delivery details.
					if (item.Status.MyStatusType.Description.Equals("DELIVERED") && statusCode.ToUpper().Equals("X")) {
						// This override applies only to an X code: a DELIVERED entry anywhere in
						// the history switches the header to delivered and records that entry's
						// padded date and location.
						status = "Status: DELIVERED";
						delOn += date;
						delBy += location;
					}
				}

				sb.Append(status + "\n");
				switch (statusCode.ToUpper()) {
					case "D":
						sb.Append(delOn + "\n");
						sb.Append(delBy + "\n");
						break;

					case "I":
						if (delTo.Length > 0) {
							sb.Append(delTo + "\n");
						}
						sb.Append(current + "\n");
						break;

					case "X":
						if (status.Equals("Status: DELIVERED")) {
							sb.Append(delOn + "\n");
							sb.Append(delBy + "\n");
						}
						break;
				}
				if (pickup.Length > 0) {
					sb.Append("\n" + pickup + "\n");
				}

				sb.Append(sched + "\n");
				sb.Append(service + "\n");
				sb.Append("________________________________________________________\n");
				sb.Append("LOCATION\t\tDATE/TIME\t\tACTIVITY\n");
				sb.Append(sbBottom.ToString() + "\n");
				sb.Append("This information is gathered from http://ups.com for personal use only.");

				return sb.ToString();
			} catch (Exception) {
				// Any failure while reading the reply, such as a missing package, location or
				// service, returns the same guidance text as a missing shipment.
				return "An error occurred while gathering the lastLocation information from " +
					"http://ups.com. There are a few possible causes:\r\n\r\n- If the " +
					"lastLocation number was just generated, it may not be available in " +
					"the UPS system yet. Please try again later.\r\n\r\n" +
					"- The lastLocation number is no longer valid. Tracking data is periodically" +
					" purged.\r\n\r\n- There is a problem with the UPS system or there is " +
					"a problem communicating with the UPS system.\r\n\r\n" +
					"You can check the UPS site directly by right-clicking the item and " +
					"selecting the 'View Carrier's Website' option.";
			}
		}

		/// <summary>
		/// Returns a query string that can be used to pass lastLocation information
		/// to the GroundDesk display URL.
		/// </summary>
		/// <returns></returns>
		public string GetURLInfo() {

			// ctr counts the stops added to the query and becomes the c value, while status
			// becomes the s value.
			int ctr = 0;
			string status = "";
			bool ground = false;
			StringBuilder sbURL = new StringBuilder();
			PackageActivity[] act = null;
			try {
				// Returns a query with a stop count of zero and no other fields.
				if (MyShipment == null) {
					// Response was null. Probably, the UPS site was
					// either down, too busy, or we were not able
					// to login. Either way, as far as the rest of the app
					// is concerned, we're toast.
					return "?c=0";
				}

				act = MyShipment.MyPackage.Activity;
				string statusCode = act[0].Status.MyStatusType.Code;

				// Status text follows the same code rules as the text report. X and unknown codes
				// leave it empty unless a DELIVERED entry turns up in the loop.
				switch (statusCode.ToUpper()) {
					case "D":
						status = act[0].Status.MyStatusType.Description;
						break;

					case "I":
						if (MyShipment.MyPackage.Message == null) {
							status = "IN TRANSIT";
						} else if (MyShipment.MyPackage.Message.Code.Equals("01") || 
							MyShipment.MyPackage.Message.Code.Equals("03")) {
							status = "IN TRANSIT - " + MyShipment.MyPackage.Message.Description;
						} else if (MyShipment.MyPackage.Message.Code.Equals("02")) {
							status = "IN TRANSIT - " +
								ToMixedCase(MyShipment.MyPackage.Message.Description) +
								" for " + UpsFormatConversions.parseUpsDate(
								MyShipment.ScheduledDeliveryDate).ToShortDateString();
						} else {
							status = "IN TRANSIT";
						}

						string current = ToMixedCase(act[0].Location.MyAddress.City) + "," +
							act[0].Location.MyAddress.StateProvinceCode + ","
							+ act[0].Location.MyAddress.CountryCode;
						break;

					case "P":
					case "M":
						status = act[0].Status.MyStatusType.Description;
						break;

					case "X":
					default:
						break;
				}

				// Alteration for adding ground stops
				if (MyShipment.MyService.Description.ToLower().IndexOf("ground") != -1) {
					ground = true;
				}

				string lastLocation = "";
				string location = "";
				string date = "";
				foreach (PackageActivity item in act) {

					// The first billing-information entry stops the loop, so that entry and every
					// entry after it in the array are left out of the route.
					if (item.Status.MyStatusType.Description != null &&
						item.Status.MyStatusType.Description.IndexOf("BILLING INFORMATION RECEIVED") != -1) {
						break;
					}

					// Build the location ID
					location = (item.Location.MyAddress.City != null
						? item.Location.MyAddress.City.Replace("-", " ") + ", "
						: "") +
						(item.Location.MyAddress.StateProvinceCode != null
						? item.Location.MyAddress.StateProvinceCode + ", " : "") +
						(item.Location.MyAddress.PostalCode != null && 
						item.Location.MyAddress.PostalCode.Length > 0 
						? item.Location.MyAddress.PostalCode + ", " : "") +
						(item.Location.MyAddress.CountryCode != null
						? item.Location.MyAddress.CountryCode : "");

					// Each address part is added only when present, and hyphens in the city become
					// spaces. For example, WINSTON-SALEM, NC, 27101, US gives "WINSTON SALEM, NC,
					// 27101, US". Empty city and state strings with country US leave ", , US",
					// which counts as no location.
					if (location.Equals(", , US")) {
						location = "";
					}

					// Format the timestamp
					date = item.Timestamp.ToShortDateString() + " " +
						item.Timestamp.ToShortTimeString();

					// Only add entries with a location ID that differs from the last one
					// successfully added and whose Status description is not billing
					// information.
					if (!location.Equals(lastLocation) &&
						item.Status.MyStatusType.Description.IndexOf("BILLING INFO") == -1 &&
						location.Length > 0) {
						// Each kept stop adds a numbered pair: l holds the encoded location, and d
						// holds the date and the mixed-case description joined by ": ", encoded.
						// Entries with an empty location, or the same location as the last kept
						// stop, are skipped.
						ctr = ctr + 1;
						sbURL.Append("&l" + ctr + "=" + HttpUtility.UrlEncode(location) + "&d" +
							ctr + "=" + HttpUtility.UrlEncode(date + ": " +
							ToMixedCase(item.Status.MyStatusType.Description)));
						lastLocation = location;
					}

					// Check to see if this shipment has been delivered. If so,
					// update the status.
					if (item.Status.MyStatusType.Description.Equals("DELIVERED") && statusCode.ToUpper().Equals("X")) {
						// Same X-code override as the text report, which gives s=DELIVERED.
						status = "DELIVERED";
					}
				}
			} catch (Exception) {
				return "?c=0";
			}

			// For example, two kept stops on a ground service give
			// "?c=2&s=IN+TRANSIT&l1=...&d1=...&l2=...&d2=...&ground=1". The ground flag needs more
			// than one stop.
			return "?c=" + ctr + "&s=" + HttpUtility.UrlEncode(status) + sbURL.ToString() +
				(ground && ctr > 1 ? "&ground=1" : "");
		}

		/// <summary>
		/// Simple utility method for retrieving the current status as
		/// an Enum object.
		/// </summary>
		/// <returns></returns>
		public Status GetStatus() {
			try {
				Status status = Status.Unknown;

				if (MyShipment == null) {
					// Response was null. Probably, the UPS site was
					// either down, too busy, or we were not able
					// to login. Either way, as far as the rest of the app
					// is concerned, we're toast.
					return Status.Error;
				}

				PackageActivity[] act = MyShipment.MyPackage.Activity;
				string statusCode = act[0].Status.MyStatusType.Code;

				switch (statusCode.ToUpper()) {
					case "D":
						status = Status.Delivered;
						break;

					case "I":
						status = Status.InTransit;
						break;

					case "P":
					case "M":
						status = Status.BillInfoRecvd;
						break;

					case "X":
					default:
						status = Status.Error;
						break;
				}

				return status;
			} catch (Exception) {
				return Status.Error;
			}
		}

		/// <summary>
		/// Returns the specified input string in which all characters but the first letter are
		/// lowercase.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		protected string ToMixedCase(string input) {
			// Null becomes an empty string so callers can concatenate freely. Only the first
			// character keeps its case, so "NEW YORK" becomes "New york".
			if (input == null) {
				return "";
			}

			if (input.Length > 1) {
				return input.Substring(0, 1) + input.Substring(1, input.Length - 1).ToLower();
			} else {
				return input;
			}
		}

		/// <summary>
		/// Formats long-winded Descriptions to fit into the GroundDesk display.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		protected string FormatLongDescr(string input) {
			// Callers pass ToMixedCase output, which is never null. Text shorter than 20
			// characters stays on one line.
			if (input.Length < 20) {
				return input;
			}

			// Each break falls at the first space at or after index 15. With no such space the cut
			// is at 17, and a space past index 28 is replaced by a cut at 20. For example,
			// "Departure scan from origin" breaks at the space at index 19 into "Departure scan
			// from" and "origin".
			int breakPoint = input.IndexOf(" ", 15);
			if (breakPoint == -1) {
				breakPoint = 17;
			} else if (breakPoint > 28) {
				breakPoint = 20;
			}
			
			string str = input.Substring(0, breakPoint);
			input = input.Substring(breakPoint).Trim();

			// Remaining text longer than 17 characters keeps being split. Each continuation line
			// starts with blank padding and tabs so it sits under the activity column.
			while (input.Length > 17) {
				breakPoint = input.IndexOf(" ", 15);
				if (breakPoint == -1) {
					breakPoint = 17;
				} else if (breakPoint > 28) {
					breakPoint = 20;
				}

				str = str + "\r\n                                  \t" + 
					"                    \t\t" + input.Substring(0, breakPoint);
				input = input.Substring(breakPoint).Trim();
			}

			// Whatever is left, at most 17 characters, becomes the last line.
			if (input.Length > 0) {
				str = str + "\r\n                                  \t" + 
					"                    \t\t" + input;
			}

			return str;
		}
	}
}
