/*
 * The carrier a DisplayInfo belongs to, set by the caller through DisplayInfo.Type.
 */
namespace TrackingHelper.Utilities {
	public enum TrackType {
		Unknown,
		UPS,
		Fedex,
		DHL,
		TNT,
		USPS
	}
}
