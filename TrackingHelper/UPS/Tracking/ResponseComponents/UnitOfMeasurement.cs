/*
 * Serializer mapping for a unit-of-measurement code.
 */
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class UnitOfMeasurement
	{
		[XmlElement("Code")]
		public string Code;
	}
}
