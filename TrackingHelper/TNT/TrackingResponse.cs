/*
 * Turns a courier's XML tracking reply into either a fixed-width text history or URL query data.
 * SetResponse must run first: it deserializes the reply into _res, which both output methods read,
 * and without it they return error text or an error query. GetgdTrackingDisplay walks each
 * consignment and builds status, origin, destination and a depot/time/activity table. It also
 * records in pkgStatus whether every item was delivered, and GetStatus reports that value.
 * GetURLInfo turns the same data into numbered l/d pairs per consignment and leaves pkgStatus
 * alone, while the protected helpers normalize casing and country names and wrap long activity
 * text.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text;

using TrackingHelper.TNT.Response;

namespace TrackingHelper.TNT
{
	public class TrackingResponse
	{	
		private const string TNT_FOOTER = "This information is gathered from http://www.tnt.com/ for personal use only.";

		/// <summary>
		/// Null until SetResponse succeeds; both output methods treat null as "no reply".
		/// </summary>
		private TNTTrackingResponse _res;
		/// <summary>
		/// Starts as Unknown; only GetgdTrackingDisplay changes it, to Error, InTransit or
		/// Delivered.
		/// </summary>
		private Utilities.Status pkgStatus = Utilities.Status.Unknown;

		public  TrackingResponse()
		{		
			_res = null;
		}

		
		
		public  void SetResponse(string xml)
		{
			XmlSerializer reader = new XmlSerializer(typeof(TNTTrackingResponse));
			StringReader re = new StringReader(xml);
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are ignored and no resolver is set, so the reader loads no external DTD or
			// entity. If the XML doesn't fit the type, Deserialize throws and _res keeps its
			// previous value.
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			_res = (TNTTrackingResponse)reader.Deserialize(XmlReader.Create(re, settings));			
		}

		public string GetgdTrackingDisplay()
		{
			// A missing reply or a reply without items gives the error text and Error status
			// rather than an exception.
			if(_res == null || _res.Items == null)
			{
				pkgStatus = Utilities.Status.Error;
				return "An error occurred while gathering tracking information from http://www.tnt.com for this tracking number.";
			}
			
			// One slot per item, and all slots must end true for Delivered. With an empty Items
			// array no slot is false, so the status becomes Delivered.
			bool[] delivered = new bool[_res.Items.Length];
			for(int i=0;i<delivered.Length;i++)
			{	//Assume all entries are not delivered
				delivered[i] = false;
			}
			// Default result unless the all-delivered check below overrides it.
			pkgStatus = Utilities.Status.InTransit;
			
			try
			{
				StringBuilder sb = new StringBuilder();
				
				// Get total number of TNT items in list
				int total = _res.Items.Length;
			
				// Consignment number for the first item
				if(total > 1)
				{
					// Only replies with several items get a heading, and it uses the first item's
					// consignment number, e.g. 3 items gives "Consignment #X contains 3 items:".
					sb.Append("Consignment #" + _res.Items[0].ConsignmentNumber
						+ " contains " + total + " items:\n\n");
				}
			
				// Loop through each consignment

				
				foreach(documentConsignment doc in _res.Items)
				{
					// If the tracking number is not found, throw a TNT type exception which is handled further down the call stack
					if(doc != null 
						&& doc.CustomerReference != null 
						&& doc.CustomerReference.ToLower().Equals("notfound"))
					{
						// A case-insensitive "notfound" reference aborts the whole display; the
						// catch below rethrows this type, so the caller gets it instead of error
						// text.
						throw new TNTException("There was a problem looking up this tracking number. " +
							"The customer reference number was not found in the system. " +
							"Please check the tracking number and try again.",
							"http://tnt.com");
					}
					
					string origin = "Origin: ";
					// Origin is the trimmed depot name plus ", " and the country id, or the
					// country id alone when there is no name; the line is dropped when both are
					// empty.
					if(doc.OriginDepotName != null && doc.OriginDepotName.Length > 0)
					{
						origin += doc.OriginDepotName.Trim();
						if(doc.CouIdOrig != null && doc.CouIdOrig.Length > 0)
						{
							origin += ", " + doc.CouIdOrig;
						}
					} 
					else if((doc.OriginDepotName == null || doc.OriginDepotName.Length == 0) &&
						(doc.CouIdOrig != null && doc.CouIdOrig.Length > 0))
					{	// Check for CouIdOrig if OriginDepotName is empty
						origin += doc.CouIdOrig;
					} 
					else
					{
						origin = "";
					}
					string dest = "Destination: ";
					// Same rule as origin, except the town goes through ToMixedCase.
					if(doc.DeliveryTown != null && doc.DeliveryTown.Length > 0)
					{
						dest += ToMixedCase(doc.DeliveryTown);
						if(doc.CouIdDest != null && doc.CouIdDest.Length > 0)
						{
							dest += ", " + doc.CouIdDest;
						}
					} 
					else if((doc.DeliveryTown == null || doc.DeliveryTown.Length == 0) &&
						(doc.CouIdDest != null && doc.CouIdDest.Length > 0))
					{	// Check for CouIdDest if DeliveryTown is empty
						dest += doc.CouIdDest;
					} 
					else
					{
						dest = "";
					}
					
					bool statusSet = false;
					String status = "Status: ";
					// A summary code, when present, is the status. A case-insensitive "delivered"
					// marks slot total-1, and since total counts down per item, the first item
					// fills the last slot.
					if(doc.SummaryCode != null && doc.SummaryCode.Length > 0)
					{
						status += doc.SummaryCode;
						statusSet = true;
						if(doc.SummaryCode.ToLower().Equals("delivered"))
						{
							delivered[total-1] = true;
						}
					}
					string shipDate = "Collection Date: ";
					if(doc.CollectionDate != null && doc.CollectionDate.Length > 0)
					{
						shipDate += doc.CollectionDate;
					} 
					else 
					{
						shipDate = "";
					}
					string delDate = "Delivery Date: ";
					if(doc.DeliveryDate != null && doc.DeliveryDate.Length > 0)
					{
						delDate += doc.DeliveryDate;				
					}
					else
					{
						delDate = "";
					}
					
					string updates = "";

					if(doc.StatusData != null)
					{

						StringBuilder updatesStringBuilder = new StringBuilder();
						String lastDepot = "";
						
						for(int j=0; j < doc.StatusData.Length; j++)
						{
							documentConsignmentStatusData data = doc.StatusData[j];
							
							// Without a summary code, the first event's status becomes the status,
							// and a status of "delivered" in any case marks the slot.
							if(!statusSet)
							{
								//Set the status to the packages current status
								status += ToMixedCase(data.Status);
								statusSet = true;
								if(status.ToLower().Equals("status: delivered"))
								{
									delivered[total-1] = true;								
								}
							}
								
							string depot = "";
							if(data.Depot != null)
							{
								depot = ToMixedCase(data.Depot);
							}
							// The depot column is cut or padded to exactly 32 characters so the
							// tabs line up, e.g. "Paris" becomes "Paris" plus 27 spaces.
							if(depot.Length > 32)
							{
								depot = depot.Substring(0, 32);
							}	
							while(depot.Length < 32)
							{
								depot += " ";
							}
							
							
							// Date plus the time cut or padded to five characters (five spaces when
							// there is no time), then cut or padded to 18 characters.
							string dateTime = data.LocalEventDate + " " + (data.LocalEventTime + "     ").Substring(0,5);
							if(dateTime.Length > 18)
							{
								dateTime = dateTime.Substring(0, 18);
							}	
							while(dateTime.Length < 18)
							{
								dateTime += " ";
							}
							
							// Consecutive events at the same depot get a blank depot column of 34
							// spaces, so they group under the first row.
							if(depot.Equals(lastDepot))
							{
								updatesStringBuilder.Append("                                  \t" + dateTime + "\t" + FormatLongDescr(ToMixedCase(data.Status)) + "\r\n");
							}
							else
							{
								updatesStringBuilder.Append(depot + "\t" + dateTime + "\t" + FormatLongDescr(ToMixedCase(data.Status)) + "\r\n");
								lastDepot = depot;
							}
						}
						updates = updatesStringBuilder.ToString();
					} 
					else if(!statusSet)
					{		
						//Set the status to the packages current status
						status += "In Transit - No Other Information Available";
						// With no events and no summary code the fallback text is used, and
						// pkgStatus stays InTransit.
						pkgStatus = Utilities.Status.InTransit;
					}
			
					// Only non-empty lines are written, in the order status, origin, destination,
					// delivery date.
					sb.Append((status.Length > 0 ? status + "\r\n" : "") 
						+ (origin.Length > 0 ? origin + "\r\n" : "")
						+ (dest.Length > 0 ? dest + "\r\n" : "")
						+ (delDate.Length > 0 ? delDate + "\r\n" : ""));
					if(updates.Length > 0)
					{
						sb.Append("________________________________________________________\n");
						sb.Append("LOCATION\t\tDATE/TIME\tACTIVITY\n");
						sb.Append(updates + "\n");
					}
					// total counts the items still to print, so the separator goes between items
					// but not after the last.
					total--;
					
					// Append delimiter for multi-items
					if(total > 0)
					{
						sb.Append("\n~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~\n\n");
					}
				}
			
				//Determin if all items were deliverd and set the status accordingly
				bool someNotDelivered = false;
				// A single false slot keeps InTransit.
				foreach(bool b in delivered)
				{
					if(!b)
					{
						someNotDelivered = true;
						break;
					}
				}

				if(!someNotDelivered)
				{
					pkgStatus = Utilities.Status.Delivered;
				}

				sb.Append("\n" + TNT_FOOTER);
				return sb.ToString();
			} catch(TNTException e)
			{
				// Lets the not-found exception reach the caller instead of being turned into error
				// text by the next catch.
				throw e;
			} catch(Exception)
			{
				// Any other failure, such as a null item, gives Error
				// status and the generic message.
				pkgStatus = Utilities.Status.Error;
				return "An error occurred while gathering tracking information from http://www.tnt.com for this tracking number.";
			}
		}
		
		/// <summary>
		/// Builds "?c=&lt;count&gt;&amp;s=&lt;status&gt;" followed by l1/d1, l2/d2… pairs for each
		/// consignment that has events, and joins consignments with "$". For example, events at
		/// depots A, A, B give c=2 with l1=A and l2=B.
		/// </summary>
		public string GetURLInfo()
		{
			try
			{
				StringBuilder retVal = new StringBuilder();
				
				if(_res == null || _res.Items == null)
				{
					//No Response from server
					 return "?c=0&e=" + System.Web.HttpUtility.UrlEncode("Unable to retrieve tracking information for the package. Please try again later.");
				}
				
				foreach(documentConsignment doc in _res.Items)
				{
					// If the tracking number is not found, return an error message
					if(doc != null 
						&& doc.CustomerReference != null 
						&& doc.CustomerReference.ToLower().Equals("notfound"))
					{
						// Not-found returns only this error query and drops any consignments
						// already built.
						return "?c=0&e=" + System.Web.HttpUtility.UrlEncode("Unable to retrieve tracking information for the package. Please check the tracking number and try again later.");
					}
					
					// Consignments without events add nothing; if none adds anything, the default
					// in-transit query is returned.
					if(doc.StatusData != null)
					{		
						int moves = 0;
						bool statusSet = false;
						string status = "";
						
						StringBuilder sb = new StringBuilder();
						String lastDepot = "";
						
						for(int j=0; j < doc.StatusData.Length; j++)
						{
							documentConsignmentStatusData data = doc.StatusData[j];
							
							if(!statusSet)
							{
								//Set the status to the packages current status
								status += ToMixedCase(data.Status);
								statusSet = true;
							}
								
							string depot = "";
							if(data != null)
							{	
								/*assign city to depot with a few smarts to standardize*/
								if(data.Depot != null && data.Depot.Length > 0){
									// Hyphens become spaces and casing is normalized, then a
									// trailing " hub" is cut off, e.g. "EAST-LONDON HUB" becomes
									// "East london hub" and then "East london".
									depot = ToMixedCase(data.Depot.Replace("-"," "));  
									if((depot.IndexOf(" hub") != -1) && (depot.Length - depot.IndexOf(" hub") == 4)){
										//ends on " hub"
										depot = depot.Substring(0,(depot.Length - 4)); //strip off last 4 chars (" hub")
									}
								} else {
									depot = "";
								}
							
								// The exact uppercase status "DELIVERED" appends the destination
								// country, e.g. "Paris,France", and "SHIPPED FROM ORIGINATING
								// DEPOT" appends the origin country. A depot of "China" gets no
								// country.
								if(!depot.Equals("China") && (data.Status.Equals("DELIVERED"))){
									//label for delivery scans: add country of destination if we don't think it's China (make an exception for unknown depot)
									depot = depot + "," + CountryTrim(doc.CouIdDest);
								}else if(!depot.Equals("China") && (data.Status.Equals("SHIPPED FROM ORIGINATING DEPOT"))){
									//typical cn22 scan for mid-process packages going through Bratislava (make an exception for unknown depot)
 									depot = depot + "," + CountryTrim(doc.CouIdOrig);
								}
							}
							
							
							string dateTime = data.LocalEventDate + " " + data.LocalEventTime;
							
							// Only a change of depot adds a pair, so later events at the same
							// depot are not sent and c counts depot changes.
							if(!depot.Equals(lastDepot))
							{
								moves++;
							
								sb.Append("&l" + moves + "=" + System.Web.HttpUtility.UrlEncode(depot) + "&d" + moves + "=" + System.Web.HttpUtility.UrlEncode(dateTime + ": " + data.Status));
								lastDepot = depot;
							}
						}
					
						// "$" separates the query strings of several consignments.
						if(retVal.Length > 0)
						{
							retVal.Append("$");
						}
					
						retVal.Append("?c=" + moves + "&s=" + System.Web.HttpUtility.UrlEncode(status) + sb.ToString());
					}
				}
				
				if(retVal.Length > 0)
				{
					return retVal.ToString();
				}
				else
				{
					return "?c=0&s=" + System.Web.HttpUtility.UrlEncode("In Transit - No Other Information Available"); //Default object if response is empty
				}
			}
			catch(Exception)
			{
				// Any exception gives the generic error query.
				return "?c=0&e=" + System.Web.HttpUtility.UrlEncode("Unable to retrieve tracking information for the package. Please try again later."); 
			}
		}
		
		/// <summary>
		/// Reflects the last GetgdTrackingDisplay call, or Unknown if that method hasn't run.
		/// </summary>
		public Utilities.Status GetStatus()
		{
			return pkgStatus;
		}
		/// <summary>
		/// Keeps the first character and lowercases the rest, e.g. "DELIVERED" becomes "Delivered".
		/// Null gives "", a single character is unchanged, and "CN1" in any case or with
		/// surrounding spaces becomes "China".
		/// </summary>
		protected string ToMixedCase(string input)
		{
			if(input == null) 
			{
				return "";
			}

			//Return a standardized term for China.
			if(input.Trim().ToUpper().Equals("CN1"))
			{
				return "China";
			}

			if(input.Length > 1)
			{
				return (input.Substring(0,1) + input.Substring(1, (input.Length-1)).ToLower());
			}
			else 
			{
				return input;
			}
		}

		/// <summary>
		/// Takes a string and indents any lines longer than 27 characters
		/// This serves two purposes: to enhance readability, and allow data
		/// to display properly in the unequal width columns of the tracking
		/// detail information.
		/// </summary>
		/// <param name="input">The text to be formatted</param>
		/// <returns>The formatted text</returns>
		protected string FormatLongDescr(string input)
		{
			if(input == null) 
			{
				return "";
			}

 			if(input.Length < 27)
			{
				return input;
			} 

			// Splits at the first space at or after index 14; with no such space it splits at 21,
			// and if that space lies past 28 it splits at 23. For example, "Shipment received at
			// origin depot" (33 chars) splits at 17 into "Shipment received" and an indented "at
			// origin depot".
			int pos = input.IndexOf(" ", 14);
			if(-1 == pos)
			{
				pos = 21;
			}
			else if(pos > 28)
			{
				pos = 23;
			}
			String rt = input.Substring(0,pos);
			input = input.Substring(pos).Trim();
			// Later pieces follow the same rule while more than 21 characters remain, and the rest
			// goes on a final line indented to the activity column.
			while(input.Length > 21)
			{
				pos = input.IndexOf(" ", 14);
				if(-1 == pos)
				{
					pos = 21;
				}
				else if(pos > 28)
				{
					pos = 23;
				}
				
				rt += "\r\n                                  \t" + "                    " + "\t" + input.Substring(0, pos);
				input = input.Substring(pos).Trim();
			}
			if(input.Length > 0)
			{
				rt += "\r\n                                  \t" + "                    " + "\t" + input;
			}	
			
			return rt;
		}
		
		/// <summary>
		/// Uppercases first, maps "UNITED STATES" or "USA" to "US", and gives other names capital
		/// case, e.g. "UNITED KINGDOM" becomes "United Kingdom"; null gives "".
		/// </summary>
		protected string CountryTrim(string input)
		{
			if(input == null)
			{
				return "";
			}

			string rt = "";
			input = input.ToUpper(); /*handle strange dataset that gives different casing for duplicate nations*/
			if(input.Equals("UNITED STATES") || input.Equals("USA"))
			{
				rt = "US";
			}
			else
			{
				return ToCapitalCase(input);
			}
			
			return rt;
		}

		/// <summary>
		/// Keeps each space-separated word's first character and lowercases the rest; one-character
		/// words stay unchanged.
		/// </summary>
		protected string ToCapitalCase(string input)
		{
			if (input == null)
			{
				return "";
			}

			string[] split;
			split = input.Split(' ');
			
			for(int i=0; i<split.Length; i++)
			{
				if(split[i].Length > 1)
				{
					split[i] = split[i].Substring(0,1) + split[i].Substring(1).ToLower();
				}
			}
			
			return String.Join(" ", split);
		}

	}
}
