/*
 * Deserializes an XML tracking reply into FDXTrackReply and renders it as text or as URL query
 * data. SetResponse must run first; both output methods read _res and fall back to error output
 * without it. GetgdTrackingDisplay rejects replies with an Error, no TrackProfile or a SoftError.
 * It then builds status, date, delivery, signature and service lines plus a fixed-width scan
 * table, and records the outcome in pkgStatus for GetStatus. GetURLInfo turns the scans into
 * numbered l/d pairs, one per change of location, without touching pkgStatus.
 */
using System;
using System.Text;
using TrackingHelper.Fedex.Response;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace TrackingHelper.Fedex
{
	public class TrackingResponse
	{
		private const string FEDEX_FOOTER = "This information is gathered from http://www.fedex.com for personal use only.";

		FDXTrackReply _res;
		/// <summary>
		/// Starts as Unknown; only GetgdTrackingDisplay changes it.
		/// </summary>
		private Utilities.Status pkgStatus = Utilities.Status.Unknown;

		public TrackingResponse()
		{
			_res = null;
		}

		public void SetResponse(string xml)
		{
			XmlSerializer resSerializer = new XmlSerializer(typeof(FDXTrackReply));
			StringReader reader = new StringReader(xml);
			// The reply is read straight from a StringReader. XML that doesn't fit FDXTrackReply
			// makes Deserialize throw, leaving _res unchanged.
			_res = (FDXTrackReply)resSerializer.Deserialize(reader);
		}

        public string GetgdTrackingDisplay()
        {

			if(_res == null) {
				pkgStatus = Utilities.Status.Error;
				return "An error occurred while gathering tracking information from http://www.fedex.com for this tracking number.";
			}

			// The checks run in order: no reply, then a top-level Error (its message plus the
			// footer), then no TrackProfile, then a SoftError. Each sets Error status.
			if (_res.Error != null) {
				pkgStatus = Utilities.Status.Error;
				return _res.Error.Message + "\r\n\r\n" + FEDEX_FOOTER;
			}
 
			if (_res.TrackProfile == null) {
				pkgStatus = Utilities.Status.Error;
				return "An error occurred while gathering tracking information from http://www.fedex.com for this tracking number.";
			}

			if (_res.TrackProfile.SoftError != null) {
				pkgStatus = Utilities.Status.Error;
				return "An error occurred while gathering tracking information:\r\n\r\n" + _res.TrackProfile.SoftError.Message + "\r\n\r\n" + FEDEX_FOOTER;
			} 

            bool firstStatus = false;
            string status = "Status: ";
            try
            {
                string shipDate = "Ship Date: ";
                // Here and for the estimated delivery date below, a year of 1990 or earlier drops
                // the line. That includes an unset DateTime, whose year is 1.
                if (_res.TrackProfile.ShipDate.Year > 1990)
                {
                    shipDate += _res.TrackProfile.ShipDate.ToShortDateString();
                }
                else
                {
                    shipDate = "";
                }

                string estDelDate = "Est. Delivery Date: ";
                if (_res.TrackProfile.EstimatedDeliveryDate.Year > 1990)
                {
                    estDelDate += _res.TrackProfile.EstimatedDeliveryDate.ToShortDateString();
                }
                else
                {
                    estDelDate = "";
                }

                string deliverDate = "Delivery Info: ";
                // Delivery info needs both a delivered time and a location description; the date
                // is printed whatever its value.
                if (_res.TrackProfile.DeliveredTime != null && _res.TrackProfile.DeliveredLocationDescription != null)
                {
                    deliverDate = deliverDate + _res.TrackProfile.DeliveredDate.ToShortDateString() + " " + _res.TrackProfile.DeliveredTime + " at " + _res.TrackProfile.DeliveredLocationDescription;
                }
                else
                {
                    deliverDate = "";
                }

                string signedFor = "Signed For By: ";
                if (_res.TrackProfile.SignedForBy != null)
                {
                    signedFor += _res.TrackProfile.SignedForBy;
                }
                else
                {
                    signedFor = "";
                }

                // Exactly "FDXE" is labelled Express and any other code Ground. A null carrier
                // code throws and ends in the catch below.
                string service = "Service: " + (_res.TrackProfile.CarrierCode.Equals("FDXE") ? "FedEx Express " : "FedEx Ground ") + _res.TrackProfile.Service;

                StringBuilder scans = new StringBuilder();

                if (_res.TrackProfile.Scan != null)
                {

                    string lastValue = "";

                    foreach (FDXTrackReplyTrackProfileScan scan in _res.TrackProfile.Scan)
                    {
                        if (!firstStatus)
                        {
                            // The first scan sets the status, preferring a non-empty exception
                            // description over the scan description.
                            status += (scan.StatusExceptionDescription != null && scan.StatusExceptionDescription.Length > 0 ? scan.StatusExceptionDescription : scan.ScanDescription);
                            // Only an exact "delivered" in any case gives Delivered, so "Delivered
                            // to neighbour" stays InTransit.
                            pkgStatus = (status.ToLower().Equals("status: delivered")
                                ? Utilities.Status.Delivered
                                : Utilities.Status.InTransit);
                            firstStatus = true;
                        }

                        string locString = "";
                        if (scan != null)
                        {
                            // Empty city or state parts are left out along with their separators.
                            // The city gets mixed case, and the country code is used as it is.
                            locString = (scan.City.Length > 0 ? ToMixedCase(scan.City) + ", " : "") +
                                (scan.StateOrProvinceCode.Length > 0 ? scan.StateOrProvinceCode + ", " : "") +
                                scan.CountryCode;
                        }

                        // The location column is cut or padded to exactly 32 characters, e.g.
                        // "Memphis, TN, US" (15 characters) gains 17 spaces.
                        if (locString.Length > 32)
                        {
                            locString = locString.Substring(0, 32);
                        }

                        while (locString.Length < 32)
                        {
                            locString = locString + " ";
                        }

                        // Only the first five characters of the time are kept, e.g. "14:32:00"
                        // gives "14:32". An empty time becomes five spaces, and the whole is then
                        // cut or padded to 18.
                        string dateString = scan.Date.ToShortDateString() + " " + (scan.Time.Length > 0 ? scan.Time.Substring(0, 5) : "     ");

                        if (dateString.Length > 18)
                        {
                            dateString = dateString.Substring(0, 18);
                        }

                        while (dateString.Length < 18)
                        {
                            dateString = dateString + " ";
                        }

                        // Consecutive scans at the same padded location show 34 spaces instead,
                        // grouping them under the first row.
                        if (locString.Equals(lastValue))
                        {
                            scans.Append("                                  \t" + dateString + "\t" + FormatLongDescr(scan.StatusExceptionDescription != null && scan.StatusExceptionDescription.Length > 0 ? scan.StatusExceptionDescription : scan.ScanDescription) + "\r\n");
                        }
                        else
                        {
                            scans.Append(locString + "\t" + dateString + "\t" + FormatLongDescr(scan.StatusExceptionDescription != null && scan.StatusExceptionDescription.Length > 0 ? scan.StatusExceptionDescription : scan.ScanDescription) + "\r\n");
                            lastValue = locString;
                        }

                    }
                }
                else
                {
                    // With no scans the fallback status is shown and pkgStatus is InTransit.
                    status = status + "In Transit - No Other Information Available";
                    pkgStatus = Utilities.Status.InTransit;
                }

                StringBuilder fullStatus = new StringBuilder();

                fullStatus.Append(status + "\r\n\r\n");
                fullStatus.Append((shipDate.Length > 0 ? shipDate + "\r\n" : ""));
                fullStatus.Append((estDelDate.Length > 0 ? estDelDate + "\r\n" : ""));
                fullStatus.Append((deliverDate.Length > 0 ? deliverDate + "\r\n" : ""));
                fullStatus.Append((signedFor.Length > 0 ? signedFor + "\r\n" : ""));
                // The service line always starts with "Service: ", so it is always written.
                fullStatus.Append((service.Length > 0 ? service + "\r\n" : ""));
                // The table and footer appear only when there are scans.
                if (scans.Length > 0)
                {
                    fullStatus.Append("________________________________________________________\n");
                    fullStatus.Append("LOCATION\t\tDATE/TIME\tACTIVITY\n");
                    fullStatus.Append(scans.ToString() + "\n");
                    fullStatus.Append(FEDEX_FOOTER);
                }

                return fullStatus.ToString();

            }
            catch (Exception)
            {
                // Any exception overrides an earlier Delivered or InTransit with Error and returns
                // the generic text.
                pkgStatus = Utilities.Status.Error;
                return "An error occurred while gathering tracking information from http://www.fedex.com for this tracking number.";
            }
        }

        public string GetURLInfo()
        {
            try
            {
                // The same rejected replies give just "?c=0", without an error message.
                if (_res == null ||
                    _res.Error != null ||
                    _res.TrackProfile == null ||
                    _res.TrackProfile.SoftError != null) {
                    return "?c=0";
                }

                int count = 0;
                bool firstStatus = false;
                string status = "";
                bool isGround = false;

                // Only exactly "FDXG" counts as ground. Then &ground=1 is added at the end, but
                // only when at least two stops are sent.
                if (_res.TrackProfile.CarrierCode != null && _res.TrackProfile.CarrierCode.Equals("FDXG"))
                {
                    isGround = true;
                }

                StringBuilder scans = new StringBuilder();

                if (_res.TrackProfile.Scan != null)
                {
                    string lastValue = "";

                    foreach (FDXTrackReplyTrackProfileScan scan in _res.TrackProfile.Scan)
                    {
                        if (!firstStatus)
                        {
                            status = (scan.StatusExceptionDescription != null && scan.StatusExceptionDescription.Length > 0 ? scan.StatusExceptionDescription : scan.ScanDescription);
                            firstStatus = true;
                        }

                        string locString = "";
                        if (scan != null)
                        {
                            // Unlike the display, hyphens in city names become spaces, casing is
                            // kept and nothing is padded.
                            locString = (scan.City.Length > 0 ? scan.City.Replace("-", " ") + ", " : "") +
                            (scan.StateOrProvinceCode.Length > 0 ? scan.StateOrProvinceCode + ", " : "") +
                            scan.CountryCode;
                        }

                        // An empty time leaves a trailing space after the date.
                        string dateString = scan.Date.ToShortDateString() + " " +
                            (scan.Time.Length > 0 ? scan.Time.Substring(0, 5) : "");

                        // Only a change of location adds a pair, so scans at A, A, B give c=2 with
                        // l1=A and l2=B, and the second A scan is not sent.
                        if (!locString.Equals(lastValue))
                        {
                            count++;
                            scans.Append("&l" + count + "=" + System.Web.HttpUtility.UrlEncode(locString) + "&d" + count + "=" + System.Web.HttpUtility.UrlEncode(dateString + ": " + (scan.StatusExceptionDescription != null && scan.StatusExceptionDescription.Length > 0 ? scan.StatusExceptionDescription : scan.ScanDescription)));
                            lastValue = locString;
                        }
                    }
                }
                else
                {
                    status = "In Transit - No Other Information Available";
                }

                return "?c=" + count + "&s=" + System.Web.HttpUtility.UrlEncode(status) + scans.ToString() + (isGround && count > 1 ? "&ground=1" : "");
            }
            catch (Exception)
            {
                // Any exception gives the generic error query.
                return "?c=0&e=" +
                    System.Web.HttpUtility.UrlEncode("Unable to retrieve tracking information for the package. Please try again later.");
            }
        }

        public Utilities.Status GetStatus()
        {
            return pkgStatus;
        }

        #region Formatting Methods
        /// <summary>
        /// Keeps the first character and lowercases the rest, e.g. "MEMPHIS" becomes "Memphis".
        /// Null gives "", and a single character is unchanged.
        /// </summary>
        protected string ToMixedCase(string input)
        {
            if (input == null) return "";
            if (input.Length > 1)
            {
                return input.Substring(0, 1) + input.Substring(1, input.Length - 1).ToLower();
            }
            else return input;
        }

        /// <summary>
        /// Text under 27 characters is unchanged. Longer text splits at the first space at or after
        /// index 14, at 21 if there is none, or at 23 if that space lies past 28; e.g. "Package
        /// available for pickup at" (31 characters) splits at 17 into "Package available" and an
        /// indented "for pickup at".
        /// </summary>
        protected string FormatLongDescr(string input)
        {
            if (input == null) return "";
            if (input.Length < 27) return input;

            int i = input.IndexOf(" ", 14);
            if (-1 == i) 
                i = 21;
            else if (i > 28)
                i = 23;

            string trimmed = input.Substring(0, i);
            input = input.Substring(i).Trim();
            // Later pieces follow the same rule while more than 21 characters remain, and the rest
            // goes on a final indented line.
            while (input.Length > 21)
            {
                i = input.IndexOf(" ", 14);
                if (-1 == i) i = 21;
                else if (i > 28)
                    i = 23;

                trimmed = trimmed + "\r\n                                  \t                    \t" + input.Substring(0, i);
                input = input.Substring(i).Trim();
            }

            if (input.Length > 0)
                trimmed = trimmed + "\r\n                                  \t                    \t" + input;

            return trimmed;
        }

        /// <summary>
        /// Maps exactly "UNITED STATES" or "USA" to "US" and gives other names capital case; null
        /// gives "".
        /// </summary>
        protected string CountryTrim(string input)
        {
            if (input == null) return "";
            string output = "";
            if (input.Equals("UNITED STATES") || input.Equals("USA"))
            {
                output = "US";
            }
            else
            {
                return ToCapitalCase(input);
            }

            return output;
        }

        /// <summary>
        /// Applies the first-character rule to each space-separated word; one-character words stay
        /// unchanged.
        /// </summary>
        protected string ToCapitalCase(string input)
        {
            if (input == null) return "";
            string[] words = input.Split(' ');
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Length > 1) words[i] = words[i].Substring(0, 1) + words[i].Substring(1).ToLower();
            }
            return string.Join(" ", words);
        }
        #endregion
    }
}
