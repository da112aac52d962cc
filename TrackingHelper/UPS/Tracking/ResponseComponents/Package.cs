/*
 * Serializer mapping for one package: its tracking number, repeated Activity elements read
 * straight into the array without a wrapper, a message and a weight.
 */
using System.Xml.Serialization;
namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class Package
	{
		[XmlElement("TrackingNumber")]
		public string TrackingNumber;

		[XmlElement("Activity")]
		public PackageActivity[] Activity;

		[XmlElement("Message")]
		public PackageMessage Message;

		[XmlElement("PackageWeight")]
		public PackageWeight PackageWeight;
	}
}
