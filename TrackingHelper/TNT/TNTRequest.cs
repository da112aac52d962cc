/*
 * Sends a tracking query for one key to the remote service and returns the reply wrapped in a
 * TrackingResponse. The constructor builds the TNTTrackingRequest. MakeRequest serializes it to
 * XML, rewrites the header and namespace declarations, URL-encodes it as the xml_in form field and
 * posts it. It then checks the HTTP status and the body for error markers before handing the body
 * on. Any failure leaves MakeRequest as a TNTException, either raised here with a specific message
 * or a generic one that does not carry the original error.
 */
using System;
using System.IO;
using System.Text;
using TrackingHelper.TNT.Request;
using System.Xml.Serialization;
using System.Xml;
using System.Net;
using TrackingHelper.TNT.Response;

namespace TrackingHelper.TNT
{
    /// <summary>
    /// Callers should read ErrorMessage: this constructor does not pass the message to the base
    /// class, so Message keeps the default Exception text.
    /// </summary>
    public class TNTException : Exception
    {
        public string ErrorMessage = "";

        private TNTException() { }

        public TNTException(string message, string source)
        {
            ErrorMessage = message;
            this.Source = source;
        }
    }

    public class TrackingRequest
    {
        public const string DEV_URL = "https://iconnection.tnt.com/VBGateway.asp";
        public const string PRODUCTION_URL = "";

        TNTTrackingRequest _req;

        /// <summary>
        /// Builds a Consignment request with a single Tdata slot holding trackNum and no
        /// ExtraDetails.
        /// </summary>
        public TrackingRequest(string username, string password, string trackNum)
        {
            _req = new TNTTrackingRequest(username, password, "Consignment", 1, 0);
            _req.TRACK_DATA.Tdata[0] = trackNum;
        }

        public TrackingResponse MakeRequest()
        {
            return MakeRequest(DEV_URL);
        }

        public TrackingResponse MakeRequest(string serverURL)
        {
            try
            {
                MemoryStream outstream = new MemoryStream();
                XmlSerializer reqSerializer = new XmlSerializer(typeof(TNTTrackingRequest));
                XmlTextWriter writer = new XmlTextWriter(outstream, Encoding.UTF8);

                reqSerializer.Serialize(writer, _req);

                // Encoding.UTF8 makes the writer emit a byte order mark, which GetString decodes
                // as the character U+FEFF; Substring(1) drops it so the exact declaration match
                // below succeeds.
                String outString = UTF8ByteArrayToString(outstream.ToArray());

                outString = outString.Substring(1);

                // Inserts a DOCTYPE straight after the XML declaration; its root name, document,
                // matches the serialized root element.
                outString = outString.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>",
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><!DOCTYPE document SYSTEM 'http://164.39.41.19:81/TrackerDTD1.0/trackerIN.dtd'>");
                // Removes the xsi and xsd namespace declarations that XmlSerializer adds to the
                // root element; the spaces around them remain.
                outString = outString.Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "").Replace("xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"",
                    "");
                // The XML becomes the value of the xml_in form field, and because UrlEncode output
                // is pure ASCII, the ASCII encoding below loses nothing.
                outString = "xml_in=" + System.Web.HttpUtility.UrlEncode(outString);

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serverURL);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // The value is in milliseconds, so GetRequestStream and GetResponse are each
                // allowed five seconds.
                request.Timeout = 5000;
                ASCIIEncoding encoding = new ASCIIEncoding();
                byte[] postByteArray = encoding.GetBytes(outString);
                request.ContentLength = postByteArray.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(postByteArray, 0, postByteArray.Length);
                requestStream.Close();

                String responseString;
                using HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                // GetResponse itself throws WebException for error statuses, and the general catch
                // turns that into the generic message, so this check only sees other non-200
                // statuses.
                if (response.StatusCode != HttpStatusCode.OK)
                {//if we're not successful, throw an exception...
                    throw new TNTException("Unable to make a connection to the internet. Please check your internet connection.", "http://tnt.com");
                }
 
                Stream resStream = response.GetResponseStream();
                StreamReader sr = new StreamReader(resStream);
                responseString = sr.ReadToEnd();
                if (responseString.IndexOf("parse_error") != -1 || responseString.IndexOf("runtime_error") != -1)
                {
                    // Adding 14 skips the 13 characters of "<error_reason" plus its closing >, so
                    // index_start points at the reason text; if the closing tag is missing the
                    // length is negative, Substring throws, and the general catch replaces this
                    // message.
                    int index_start = responseString.IndexOf("<error_reason") + 14;
                    int index_length = responseString.IndexOf("</error_reason>") - index_start;
                    throw new TNTException("An error was returned for this consignment number:\n\n" +
                        responseString.Substring(index_start,index_length), "http://tnt.com");
                }

                TrackingResponse toReturn = new TrackingResponse();
                toReturn.SetResponse(responseString);

                return toReturn;
            }
            catch (TNTException tntEx)
            {
                // The exception is rethrown here so that the general catch below does not replace
                // its specific message.
                throw tntEx;
            }
            catch (Exception)//any other error from any part of the chain will go here
            {
                throw new TNTException("An error occurred while trying to gather tracking information from the TNT tracking site." +
                    " Please make sure that the tracking number is current and valid.\r\n\r\n", "");
            }
        }

        private string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);
        }
    }
}
