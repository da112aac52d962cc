/*
 * Serializer mapping for a package message's code and description text.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class PackageMessage
	{
		[XmlElement("Code")]
		public string Code;

		[XmlElement("Description")]
		public string Description;
	}
}
