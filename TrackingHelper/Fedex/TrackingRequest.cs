/*
 * Builds a tracking request from account, meter and tracking numbers, optionally with a carrier
 * code and a ship-date range. MakeRequest serializes it to XML, posts it to a gateway URL and
 * hands the reply text to a new TrackingResponse through SetResponse. A ground lookup whose reply
 * reports no information is retried once as express. Any failure along the way surfaces as a
 * single FedexException carrying the server URL.
 */
using System;
using System.Text;
using TrackingHelper.Fedex.Request;
using TrackingHelper.Fedex.Response;
using System.Net;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TrackingHelper.Fedex
{
	public class TrackingRequest
	{
		public const string DEV_URL = "https://gatewaybeta.fedex.com:443/GatewayDC";
		public const string PRODUCTION_URL = "https://gateway.fedex.com:443/GatewayDC";

		/// <summary>
		/// Built once by the constructor. The retry in MakeRequest changes its carrier code in
		/// place, so later calls on the same object use FDXE.
		/// </summary>
		FDXTrackRequest _req;

		/// <summary>
		/// Sets a fixed customer transaction identifier but no carrier code.
		/// </summary>
		public TrackingRequest(string accountNum, string meterNum, string trackNum)
		{
			_req = new FDXTrackRequest();
			_req.RequestHeader.AccountNumber = accountNum;
			_req.RequestHeader.MeterNumber = meterNum;
			_req.RequestHeader.CustomerTransactionIdentifier = "google-desktop-sidebar";
			_req.PackageIdentifier.Value = trackNum;
		}

        public TrackingRequest(string accountNum, string meterNum, string trackNum, string carrier)
		{
            _req = new FDXTrackRequest();
            _req.RequestHeader.AccountNumber = accountNum;
            _req.RequestHeader.MeterNumber = meterNum;
            _req.RequestHeader.CarrierCode = carrier;
            _req.PackageIdentifier.Value = trackNum;
		}

        public TrackingRequest(string accountNum, string meterNum, string trackNum, string carrier, DateTime rangeBegin, DateTime rangeEnd)
        {
            _req = new FDXTrackRequest();
            _req.RequestHeader.AccountNumber = accountNum;
            _req.RequestHeader.MeterNumber = meterNum;
            _req.RequestHeader.CarrierCode = carrier;
            _req.PackageIdentifier.Value = trackNum;
            _req.ShipDateRangeBegin = rangeBegin;
            _req.ShipDateRangeEnd = rangeEnd;
        }

		public TrackingResponse MakeRequest()
		{
            return MakeRequest(PRODUCTION_URL);
		}

        public TrackingResponse MakeRequest(string serverURL)
        {
			try {
				MemoryStream outstream = new MemoryStream();
				XmlSerializer reqSerializer = new XmlSerializer(typeof(FDXTrackRequest));
				XmlTextWriter writer = new XmlTextWriter(outstream, Encoding.UTF8);

				reqSerializer.Serialize(writer, _req);

				String outString = UTF8ByteArrayToString(outstream.ToArray());

				outstream.Close();
                // XmlTextWriter with Encoding.UTF8 writes a byte-order mark, which decoding keeps
                // as the first character; Substring(1) drops it before posting.
                outString = outString.Substring(1);

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serverURL);
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				// Timeout is in milliseconds, so the request gives up after 5 seconds.
				request.Timeout = 5000;
				ASCIIEncoding encoding = new ASCIIEncoding();
				byte[] postByteArray = encoding.GetBytes(outString);
				// ContentLength is the count of bytes written next, and it is set before the
				// request stream opens.
				request.ContentLength = postByteArray.Length;
				Stream requestStream = request.GetRequestStream();
				requestStream.Write(postByteArray, 0, postByteArray.Length);
				requestStream.Close();

				String responseString;
				using HttpWebResponse response = (HttpWebResponse)request.GetResponse();

				if (response.StatusCode != HttpStatusCode.OK) {//if we're not successful, throw an exception...
					throw new FedexException("Unable to make a connection to the internet. Please check your internet connection.", "http://dhl.com");
				}

                Stream resStream = response.GetResponseStream();
                StreamReader sr = new StreamReader(resStream);
                responseString = sr.ReadToEnd();
                response.Close();


                // If an FDXG lookup's reply contains the no-information text, the carrier switches
                // to FDXE and the request is sent again. The second pass can't recurse further
                // because the code is no longer FDXG.
                if (responseString.IndexOf("No information for the following shipments has") != -1 && _req.RequestHeader.CarrierCode.Equals("FDXG"))
                {
                    _req.RequestHeader.CarrierCode = "FDXE";
                    return MakeRequest(serverURL);
                }

                TrackingResponse toReturn = new TrackingResponse();
                toReturn.SetResponse(responseString);

                return toReturn;
            }
            catch (Exception)//any other error from any part of the chain will go here
            {
                throw new FedexException("An error occurred while trying to gather tracking information from the FedEx tracking site." +
                    " Please make sure that the tracking number is valid.\r\n\r\n", serverURL);
            }
		}

        private string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);
        }
    }
}
