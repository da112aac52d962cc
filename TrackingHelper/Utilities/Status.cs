/*
 * The coarse tracking status that each carrier's TrackingResponse reports through GetStatus and
 * that DisplayInfo carries to the web interface.
 */
namespace TrackingHelper.Utilities {
	public enum Status {
		Unknown,
		Error,
		Delivered,
		InTransit,
		BillInfoRecvd,
		NotFound
	}
}
