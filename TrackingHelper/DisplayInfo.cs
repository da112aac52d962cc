/*
 * Carries the text report, the route-map query string, the carrier type and the coarse status
 * together as one object marked Serializable.
 */
using System;

namespace TrackingHelper {

	/// <summary>
	/// Utility class passed back to the WebInterface containing all relevant
	/// tracking information to be displayed.
	/// </summary>
	[Serializable]
	public class DisplayInfo {
		private string gdDetails = "";
		private string URLinfo = "";
		private Utilities.TrackType type = Utilities.TrackType.Unknown;
		private Utilities.Status status = Utilities.Status.Unknown;

		private DisplayInfo() {}

		/// <summary>
		/// This constructor leaves the status as Unknown. Type starts as Unknown in every case and
		/// can be changed only through its property.
		/// </summary>
		public DisplayInfo(string details, string URL) {
			gdDetails = details;
			URLinfo = URL;
		}

		public DisplayInfo(string details, string URL,
			Utilities.Status status) {
			gdDetails = details;
			URLinfo = URL;
			this.status = status;
		}

		public string DisplayDetails {
			get {
				return gdDetails;
			}
		}

		public string URL {
			get {
				return URLinfo;
			}
		}

		public Utilities.TrackType Type {
			get {
				return type;
			}
			set {
				type = value;
			}
		}

		public Utilities.Status Status {
			get {
				return status;
			}
			set {
				status = value;
			}
		}
	}
}
