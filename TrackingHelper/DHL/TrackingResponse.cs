/*
 * Deserializes a courier's XML tracking reply into the ECommerce mapping and renders it in two
 * ways. SetResponse must run first: it fills _res, and without it both output methods return error
 * output. GetgdTrackingDisplay switches on the result code and, for code "0", builds status,
 * address, pickup and service lines plus a fixed-width location/date/activity table, recording the
 * outcome in pkgStatus for GetStatus. GetURLInfo turns the same history into numbered l/d query
 * pairs and leaves pkgStatus alone.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using TrackingHelper.DHL.Response;
using TrackingHelper.Utilities;

namespace TrackingHelper.DHL
{
    public class TrackingResponse
    {
        private ECommerce _res;
        /// <summary>
        /// Starts as Unknown; only GetgdTrackingDisplay changes it.
        /// </summary>
        private Status pkgStatus = Status.Unknown;

        public TrackingResponse()
        {
            _res = null;
        }

        public void SetResponse(string xml)
        {
            XmlSerializer s = new XmlSerializer(typeof(ECommerce));
            StringReader sr = new StringReader(xml);
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are ignored and no resolver is set, so no external DTD or entity is loaded. XML
            // that doesn't fit ECommerce makes Deserialize throw and leaves _res unchanged.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(sr, settings))
            {
                _res = (ECommerce)s.Deserialize(reader);
            }
        }

        public string GetgdTrackingDisplay()
        {
            if (_res == null || _res.Track == null || _res.Track.Shipment == null)
            {
                pkgStatus = Status.Error;
                return "An error occurred while communicating with the site http://www.dhl.com for this item.";
            }

            string ret = "";

            try 
            {
                // A null Result throws and ends in the catch below. Codes other than "0", "1" and
                // "2" give an empty string and Error.
                switch(_res.Track.Shipment.Result.Code) {
				case "0":
					// OK
					bool statusSet = false;

					string status = "Status: ";

					string serviceType = "Shipment Type: " + _res.Track.Shipment.ShipmentType.Desc;

					// An absent international attribute reads as false. When it is true, states
					// are left out of every address and " - International" follows the service.
					bool intl = (_res.Track.Shipment != null) ? _res.Track.Shipment.international : false;
					string service = "Service: ";
					if(_res.Track.Shipment.Service != null) 
						service += _res.Track.Shipment.Service.Desc + (intl ? " - International" : "");
					else
						service += "unknown";

					string specialServices = "Special Services: ";
					if(_res.Track.Shipment.SpecialServices != null) 
					{
						foreach(ECommerceTrackShipmentSpecialService specSvc in _res.Track.Shipment.SpecialServices) 
						{
							specialServices += specSvc.Desc + ", ";
						}
						// Trimming removes the trailing ", " left by the loop, e.g. descriptions A
						// and B give "Special Services: A, B". An empty array leaves "Special
						// Services:", which is still printed.
						specialServices = specialServices.Trim().TrimEnd(',');
					}
					else 
						specialServices = "";

					string sender = "Sender: ";
					// Company, city, state (domestic only), postal code and country are joined by
					// ", ". Without a Sender element the line is dropped.
					if(_res.Track.Shipment.Sender != null) 
						sender += 
							ToCapitalCase(_res.Track.Shipment.Sender.CompanyName) + ", " + 
							ToMixedCase(_res.Track.Shipment.Sender.City) + ", " +
							(!intl ? _res.Track.Shipment.Sender.State + ", " : "") +
							_res.Track.Shipment.Sender.PostalCode + ", " + 
							CountryTrim(_res.Track.Shipment.Sender.Country);
					else
						sender = "";

					string receiver = "Receiver: ";
					if(_res.Track.Shipment.Receiver != null) 
						receiver += 
							ToCapitalCase(_res.Track.Shipment.Receiver.CompanyName) + ", " + 
							ToMixedCase(_res.Track.Shipment.Receiver.City) + ", " + 
							(!intl ? _res.Track.Shipment.Receiver.State + ", " : "") +
							(_res.Track.Shipment.Receiver.PostalCode != null ? _res.Track.Shipment.Receiver.PostalCode + ", " : "" ) +
							CountryTrim(_res.Track.Shipment.Receiver.Country);
					else
						receiver = "";

					string pickup = "Pickup: ";
					if(_res.Track.Shipment.Pickup != null) 
						pickup += _res.Track.Shipment.Pickup.Date.ToShortDateString() + " " + 
							_res.Track.Shipment.Pickup.Time + " " + 
							(_res.Track.Shipment.Pickup.Location == null ? "" : "at " + _res.Track.Shipment.Pickup.Location.Desc);
					else
						pickup = "";

					StringBuilder eventOutput = new StringBuilder();
				
					if(_res.Track.Shipment.TrackingHistory != null) 
					{
						string prevLoc = "";
						foreach(ECommerceTrackShipmentStatus stat in _res.Track.Shipment.TrackingHistory) 
						{
							// Only the first history entry sets the status. Any description
							// containing "delivered" in any case gives Delivered; anything else
							// gives InTransit.
							if(!statusSet) 
							{
								status += stat.StatusDesc.Value.ToUpper().TrimEnd('.');
								pkgStatus = (status.ToLower().IndexOf("delivered") != -1) ? Status.Delivered : Status.InTransit;
								statusSet = true;
							}

							string curLoc = "";

							// The location comes from the first source available: the receiver's
							// address for a final delivery when a receiver line exists, then the
							// event's Location, then its StatusLocation text, then "Final
							// Destination" for a final delivery, else a tab.
							if(stat.final_delivery && receiver.Length > 0) 
							{
								curLoc = ToMixedCase(_res.Track.Shipment.Receiver.City) + ", " +
									(!intl ? _res.Track.Shipment.Receiver.State + ", " : "") +
									CountryTrim(_res.Track.Shipment.Receiver.Country);
							} 
							else if(stat.Location != null) 
							{
								curLoc = ToMixedCase(stat.Location.City) + ", " +
									(!intl ? stat.Location.State + ", " : "") +
									CountryTrim(stat.Location.Country);
							}
							else if(stat.StatusLocation != null) 
							{
								curLoc = stat.StatusLocation;
							}    
							else if(stat.final_delivery) 
							{
								curLoc = "Final Destination";
							}
							else 
							{
								curLoc = "\t";
							}

							// pad locations for certain length
							while(curLoc.Length > 25)
								curLoc = curLoc.Substring(0, 25);

							// Together with the cut above, this makes the location exactly 25
							// characters, e.g. a 9-character location gains 16 spaces.
							while(curLoc.Length < 25) 
								curLoc += " ";

							string datetime = stat.Date.ToShortDateString() + " " + stat.Time;
							while(datetime.Length > 18) 
								datetime = datetime.Substring(0, 18);
							while(datetime.Length < 18) 
								datetime += " ";

							string comment = (stat.Comment != null && stat.Comment.Length > 0) ? " " + stat.Comment : "";

							// Consecutive events at the same padded location show 34 spaces
							// instead, grouping them under the first row.
							if (curLoc.Equals(prevLoc)) 
							{
								eventOutput.Append(
										"                                  \t" + datetime + "\t" +
										FormatLongDescr(stat.StatusDesc.Value + comment) + "\r\n");
							} 
							else 
							{
								eventOutput.Append(
									curLoc + "\t" + datetime + "\t" +
									FormatLongDescr(stat.StatusDesc.Value + comment) + "\r\n");
								prevLoc = curLoc;
							}
						}
					}
					else 
					{
						status += "In Transit - No Other Information Available";
						pkgStatus = Status.InTransit;
					}

					StringBuilder report = new StringBuilder();

					report.Append(status + "\r\n\r\n");
					report.Append(receiver.Length > 0 ? receiver + "\r\n" : "");
					report.Append(sender.Length > 0 ? sender + "\r\n" : "");
					report.Append(pickup.Length > 0 ? pickup + "\r\n" : "");
					report.Append(serviceType + "\r\n");
					report.Append(service + "\r\n");
					report.Append(specialServices.Length > 0 ? specialServices + "\r\n" : "");

					if(eventOutput.Length > 0) 
					{
						report.Append("________________________________________________________\n");
						report.Append("LOCATION\t\tDATE/TIME\tACTIVITY\n");
						report.Append(eventOutput.ToString() + "\n");
						report.Append("This information is gathered from http://www.dhl.com for personal use only.");
					}

					ret = report.ToString();
					break;
				case "1":
					// Data not found
                    ret = _res.Track.Shipment.Result.Desc + "\n\nThis information is gathered from http://www.dhl.com for personal use only.";
					pkgStatus = Status.NotFound;
					break;
				case "2":
					// Error
					ret = _res.Track.Shipment.Result.Desc + " 1-800-CALL-DHL (1-800-225-5345)\n\nThis information is gathered from http://www.dhl.com for personal use only.";
                    pkgStatus = Status.Error;
					break;
				default:
					ret = "";
					pkgStatus = Status.Error;
					break;
                }
            } 
            catch (Exception) 
            {
                // Any exception, such as a missing ShipmentType or StatusDesc, replaces an earlier
                // status with Error and returns the generic text.
                pkgStatus = Status.Error;
                ret = "An error occurred while gathering the tracking information from http://dhl.com. Either the tracking number is no longer valid or there is no tracking information in the DHL system.";  
            }

            return ret;
        }

		/// <summary>
		/// Builds "?c=&lt;count&gt;&amp;s=&lt;status&gt;" plus l/d pairs. A reply without track or
		/// shipment gives "?c=0", and a result code other than "0" gives "?c=0&amp;s=" with an
		/// empty status.
		/// </summary>
		public string GetURLInfo() 
		{
			if(_res == null || _res.Track == null || _res.Track.Shipment == null) 
			{
				return "?c=0";
			}

			int count = 0;
			string status = "";
			StringBuilder stops = new StringBuilder();
			bool isGround = false;

            try 
            {
                switch(_res.Track.Shipment.Result.Code) {
				case "0":
					// OK
					bool statusSet = false;

					bool intl = _res.Track.Shipment.international;

					if(_res.Track.Shipment.Service != null && _res.Track.Shipment.Service.Desc.ToLower().IndexOf("ground") != -1) 
					{
						isGround = true;
					}

					if(_res.Track.Shipment.TrackingHistory != null) 
					{
						string prevLoc = "";
						foreach(ECommerceTrackShipmentStatus stat in _res.Track.Shipment.TrackingHistory) 
						{
							if(!statusSet) 
							{
								status += stat.StatusDesc.Value.ToUpper().TrimEnd('.');
								statusSet = true;
							}

							string curLoc = "";

							// Location rules match the display, except that Receiver itself is
							// checked, hyphens in city names become spaces, casing is kept and
							// nothing is padded.
							if(stat.final_delivery && _res.Track.Shipment.Receiver != null) 
							{
								curLoc = _res.Track.Shipment.Receiver.City.Replace("-", " ") + ", " +
									(!intl ? _res.Track.Shipment.Receiver.State + ", " : "") +
									CountryTrim(_res.Track.Shipment.Receiver.Country);
							} 
							else if(stat.Location != null) 
							{
								curLoc = stat.Location.City.Replace("-", " ") + ", " +
									(!intl ? stat.Location.State + ", " : "") +
									CountryTrim(stat.Location.Country);
							}
							else if(stat.StatusLocation != null) 
							{
								curLoc = stat.StatusLocation;
							}    
							else if(stat.final_delivery) 
							{
								curLoc = "Final Destination";
							}
							else 
							{
								curLoc = "\t";
							}

							string datetime = stat.Date.ToString("d") + " " + stat.Time;
							string comment = (stat.Comment != null && stat.Comment.Length > 0) ? " " + stat.Comment : "";

							// Only a change of location adds a pair, so locations A, A, B give c=2
							// with l1=A and l2=B, and the second A event is not sent.
							if (!curLoc.Equals(prevLoc)) 
							{
								count++;

								stops.Append(
									"&l" + count + "=" + System.Web.HttpUtility.UrlEncode(curLoc) + 
									"&d" + count + "=" + System.Web.HttpUtility.UrlEncode(datetime + ": " + stat.StatusDesc.Value + comment));

								prevLoc = curLoc;
							}
						}
					}
					else 
					{
						status += "In Transit - No Other Information Available";
					}

					break;
				default:
					break;
                }
            } 
            catch (Exception) 
            {
				// Any exception, such as a null city or service description, gives the generic
				// error query.
				return "?c=0&e=" + System.Web.HttpUtility.UrlEncode("Unable to retrieve tracking information for the package. Please try again later.");
            }

			return "?c=" + count + 
				"&s=" + System.Web.HttpUtility.UrlEncode(status) +
				stops.ToString() +
				(isGround && count > 1 ? "&ground=1" : "");
		}

		public Status GetStatus() 
		{
			return pkgStatus;
		}

		/// <summary>
		/// Keeps the first character and lowercases the rest, e.g. "NEW YORK" becomes "New york".
		/// Null gives "", and a single character is unchanged.
		/// </summary>
		protected string ToMixedCase(string input) 
		{
			if(input == null) return "";
			return (input.Length > 1) ? input.Substring(0,1) + input.Substring(1, input.Length-1).ToLower() : input;
		}

		/// <summary>
		/// Text under 27 characters is unchanged. Longer text splits at the first space at or after
		/// index 14, at 17 if there is none, or at 20 if that space lies past 28; e.g. "Shipment
		/// picked up at facility" (30 characters) splits at 15 into "Shipment picked" and an
		/// indented "up at facility".
		/// </summary>
		protected string FormatLongDescr(string input) 
		{
			if(input == null) 
				return "";

			if(input.Length < 27) 
				return input;

			int idx = input.IndexOf(" ", 14);
			if(-1 == idx) 
			{
				idx = 17;
			}
			else if (idx > 28) 
			{
				idx = 20;
			}

			string ret = input.Substring(0, idx);
			input = input.Substring(idx).Trim();

			// Later pieces follow the same rule while more than 17 characters remain, each on a
			// new line indented with 34 spaces, a tab, 20 spaces and a tab.
			while(input.Length > 17) 
			{
				idx = input.IndexOf(" ", 14);
				if(-1 == idx) 
				{
					idx = 17;
				}
				else if (idx > 28) 
				{
					idx = 20;
				}

				ret += "\r\n                                  \t                    \t" + input.Substring(0, idx);
				input = input.Substring(idx).Trim();
			}

			if(input.Length > 0)
				ret += "\r\n                                  \t                    \t" + input;

			return ret;
		}

		protected string CountryTrim(string input) 
		{
			string ret = "";

			if(input == null) 
				return ret;

			// Only the exact strings "UNITED STATES" or "USA" become "US". Other names get capital
			// case, e.g. "GERMANY" becomes "Germany", and null gives "".
			if(input.Equals("UNITED STATES") || input.Equals("USA")) 
			{
				ret = "US";
			}
			else
				return ToCapitalCase(input);

			return ret;
		}

		/// <summary>
		/// Applies the first-character rule to each space-separated word, so "NORTH WEST" becomes
		/// "North West". One-character words are unchanged.
		/// </summary>
		protected string ToCapitalCase(string input) 
		{
			if(input == null) 
				return "";

			string[] vals = input.Split(new char[] {' '});
			for(int i = 0; i < vals.Length; i++) 
			{
				if(vals[i].Length > 1) 
					vals[i] = vals[i].Substring(0,1) + vals[i].Substring(1).ToLower();
			}

			return String.Join(" ", vals);
		}
    }
}
