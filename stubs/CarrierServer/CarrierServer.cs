/*
 * Stand-in for the USPS, FedEx and TNT tracking servers, which cannot be reached from here. It
 * serves http://127.0.0.1:PORT/usps, /fedex and /tnt, reads each request as the library's request
 * classes send it, and answers by looking the tracking number up in the data file of that carrier
 * (usps.xml, fedex.xml, tnt.xml beside it), in the carrier's own reply elements. Sign-in is not
 * rebuilt: account numbers, user names and passwords are not checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace CarrierServer
{
	public class CarrierServer
	{
		public static void Main(string[] args)
		{
			Start(int.Parse(args[0]));
			Console.WriteLine("Carrier stand-in listening on http://127.0.0.1:" + args[0] + "/ (usps, fedex, tnt)");
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Starts listening on the loopback port and answers requests on a background thread.
		/// </summary>
		public static void Start(int port)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(() => {
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); } catch (Exception) { return; }
					Answer(context);
				}
			}) { IsBackground = true }.Start();
		}

		static void Answer(HttpListenerContext context)
		{
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string reply;
			try
			{
				switch (context.Request.Url.AbsolutePath.Trim('/'))
				{
					case "usps": reply = Usps(context.Request.QueryString["XML"]); break;
					case "fedex": reply = Fedex(body); break;
					case "tnt": reply = Tnt(body); break;
					default: context.Response.StatusCode = 404; reply = ""; break;
				}
			}
			catch (Exception e)
			{
				// A request that cannot be read.
				context.Response.StatusCode = 400;
				reply = e.Message;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		/// <summary>
		/// XML=&lt;TrackRequest USERID="..."&gt;&lt;TrackID ID="..."/&gt; gives a TrackResponse with the
		/// TrackInfo of that ID, or an Error.
		/// </summary>
		static string Usps(string query)
		{
			string id = (string)Parse(query).Element("TrackID").Attribute("ID");
			XElement info = Shipments("usps.xml", "TrackInfo").FirstOrDefault(e => (string)e.Attribute("ID") == id);
			if (info == null)
			{
				return "<Error><Number>-2147219302</Number><Description>The tracking number " + id
					+ " could not be found in our system.</Description></Error>";
			}
			return new XElement("TrackResponse", info).ToString();
		}

		/// <summary>
		/// An FDXTrackRequest gives an FDXTrackReply with the TrackProfile whose TrackingNumber and
		/// CarrierCode match the request's, or an Error.
		/// </summary>
		static string Fedex(string request)
		{
			XElement req = Parse(request);
			string number = (string)req.Element("PackageIdentifier").Element("Value");
			string carrier = (string)req.Element("RequestHeader").Element("CarrierCode");
			XElement profile = Shipments("fedex.xml", "TrackProfile").FirstOrDefault(
				e => (string)e.Element("TrackingNumber") == number && (string)e.Element("CarrierCode") == carrier);
			if (profile == null)
			{
				return new XElement("FDXTrackReply", new XElement("Error", new XElement("Code", "6540"),
					new XElement("Message", "No information for the following shipments has been received by our system yet: "
					+ number))).ToString();
			}
			return new XElement("FDXTrackReply", profile).ToString();
		}

		/// <summary>
		/// xml_in= and a URL-encoded tracking document give a document with the Consignment whose
		/// number is the Tdata, a NotFound Consignment for an unknown number, or a parse_error.
		/// </summary>
		static string Tnt(string body)
		{
			string number;
			try
			{
				number = (string)Parse(WebUtility.UrlDecode(body.Substring(body.IndexOf('=') + 1))).Element("TRACK_DATA").Element("Tdata");
			}
			catch (Exception e)
			{
				return ParseError("The request could not be read: " + e.Message);
			}
			if (string.IsNullOrEmpty(number))
			{
				return ParseError("No consignment number was given in Tdata.");
			}
			XElement consignment = Shipments("tnt.xml", "Consignment").FirstOrDefault(
				e => (string)e.Element("ConsignmentNumber") == number);
			if (consignment == null)
			{
				consignment = new XElement("Consignment", new XElement("ConsignmentNumber", number),
					new XElement("CustomerReference", "NotFound"));
			}
			return new XElement("document", consignment).ToString();
		}

		static string ParseError(string reason)
		{
			return new XElement("document", new XElement("parse_error", new XElement("error_reason", reason))).ToString();
		}

		static IEnumerable<XElement> Shipments(string file, string element)
		{
			return XDocument.Load(Path.Combine(AppContext.BaseDirectory, file)).Root.Elements(element);
		}

		/// <summary>
		/// Reads a request document; a DOCTYPE is ignored and nothing outside is fetched.
		/// </summary>
		static XElement Parse(string xml)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			return XElement.Load(XmlReader.Create(new StringReader(xml), settings));
		}
	}
}
