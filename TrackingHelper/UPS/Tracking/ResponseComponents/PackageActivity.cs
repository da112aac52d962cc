/*
 * Serializer mapping for one package event with location and status. Timestamp has no attribute,
 * so it maps to an element named Timestamp read as an XML date-time.
 */
using System;
using System.Xml.Serialization;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class PackageActivity
	{
		private DateTime _timestamp;

		[XmlElement("ActivityLocation")]
		public ActivityLocation Location;

		[XmlElement("Status")]
		public ActivityStatus Status;

		public DateTime Timestamp
		{
			get{return _timestamp;}
			set{_timestamp = value;}
		}
	}
}
