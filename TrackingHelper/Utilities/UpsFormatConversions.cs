/*
 * Conversions for the formats of the UPS tracking reply.
 */
using System;
using System.Globalization;

namespace TrackingHelper.Utilities {
	public class UpsFormatConversions {
		/// <summary>
		/// Reads a UPS reply date given as yyyyMMdd, e.g. "20261218".
		/// </summary>
		public static DateTime parseUpsDate(string upsDate) {
			return DateTime.ParseExact(upsDate, "yyyyMMdd", CultureInfo.InvariantCulture);
		}
	}
}
