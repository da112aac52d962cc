/*
 * Deserialization target for a reply's TrackInfo element: one summary string, plus each repeated
 * TrackDetail element as an array entry, left null when none are present.
 */
using System.Xml.Serialization;

namespace TrackingHelper.USPS.ResponseComponents {
	/// <summary>
	/// Summary description for TrackInfo.
	/// </summary>
	public class TrackInfo {
		private string _trackSummary = null;
		private string[] _trackDetails = null;

		public TrackInfo() {}

		[XmlElement("TrackDetail")]
		public string[] TrackDetail {
			get { return _trackDetails; }
			set { _trackDetails = value; }
		}

		[XmlElement("TrackSummary")]
		public string TrackSummary {
			get { return _trackSummary; }
			set { _trackSummary = value; }
		}
	}
}
