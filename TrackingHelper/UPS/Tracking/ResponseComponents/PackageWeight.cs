/*
 * Serializer mapping for a package weight, read as a double, plus its unit element.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class PackageWeight
	{
		[XmlElement("Weight")]
		public double Weight;

		[XmlElement("UnitOfMeasurement")]
		public UnitOfMeasurement MyUnitOfMeasurement;
	}
}
