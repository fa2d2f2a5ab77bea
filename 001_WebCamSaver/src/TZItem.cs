using System;
using System.Collections.Generic;
using System.Linq;

namespace WebCamSaver {
    /// <summary>
    /// World time zones.
    /// </summary>
    sealed class TZItem {
        public string displayName;
        /// <summary>
        /// Hours from UTC. Fractions are halves or quarters (5.75 is 5:45), which float holds
        /// exactly, so the == match in GetDescriptionForZone finds them.
        /// </summary>
        public float offset;

        public TZItem(string displayName, float offset) {
            this.displayName = displayName;
            this.offset = offset;
        }

        /// <summary>
        /// Return a string to represent this zone.
        /// </summary>
        /// <returns>String.</returns>
        public override string ToString() {
            return this.displayName;
        }

        /// <summary>
        /// Built once on first use and then shared. GetTZItems hands out this same array, so any
        /// change to it or its items shows in every later lookup.
        /// </summary>
        private static TZItem[] _tzItems;

        /// <summary>
        /// List all time zones.
        /// </summary>
        /// <returns></returns>
        public static TZItem[] GetTZItems() {
            GenerateTZItemsList();
            return _tzItems;
        }

        /// <summary>
        /// Get display name for specific timezone
        /// </summary>
        /// <param name="zone">Time zone id</param>
        /// <returns>Display name</returns>
        public static string GetDescriptionForZone(float zone) {
            GenerateTZItemsList();
            // Returned when no entry has this offset.
            string descr = "Unknown";
            foreach (TZItem ti in _tzItems) {
                // The first match wins, so each offset should appear only once in the list.
                if (ti.offset == zone) {
                    descr = ti.displayName;
                    break;
                }
            }
            return descr;
        }

        /// <summary>
        /// Generate a modifiable list of world time zones.
        /// </summary>
        private static void GenerateTZItemsList() {

            if (_tzItems == null) {
                // 99 is not a real offset; it marks an unknown zone and is also the WebCam
                // default. List order is the order callers get, with "Unknown" first.
                _tzItems = new List<TZItem> {
                    new TZItem("Unknown", 99),
                    new TZItem("UTC -12:00 (Date Line West)", -12),
                    new TZItem("UTC -11:00 (Midway Island)", -11),
                    new TZItem("UTC -10:00 (Hawaii)", -10),
                    new TZItem("UTC -09:00 (Alaska)", -9),
                    new TZItem("UTC -08:00 (Pacific Time)", -8),
                    new TZItem("UTC -07:00 (Mountain Time)", -7),
                    new TZItem("UTC -06:00 (Central Time)", -6),
                    new TZItem("UTC -05:00 (Eastern Time)", -5),
                    new TZItem("UTC -04:30 (Caracas)", -4.5f),
                    new TZItem("UTC -04:00 (Atlantic Time)", -4),
                    new TZItem("UTC -03:30 (Newfoundland)", -3.5f),
                    new TZItem("UTC -03:00 (Buenos Aires)", -3),
                    new TZItem("UTC -02:00 (Mid-Atlantic)", -2),
                    new TZItem("UTC -01:00 (Azores)", -1),
                    new TZItem("UTC (London)", 0),
                    new TZItem("UTC +01:00 (Paris)", 1),
                    new TZItem("UTC +02:00 (Cairo)", 2),
                    new TZItem("UTC +03:00 (Moscow)", 3),
                    new TZItem("UTC +03:30 (Tehran)", 3.5f),
                    new TZItem("UTC +04:00 (Abu Dhabi)", 4),
                    new TZItem("UTC +04:30 (Kabul)", 4.5f),
                    new TZItem("UTC +05:00 (Islamabad)", 5),
                    new TZItem("UTC +05:30 (Mumbai)", 5.5f),
                    new TZItem("UTC +05:45 (Kathmandu)", 5.75f),
                    new TZItem("UTC +06:00 (Dhaka)", 6),
                    new TZItem("UTC +06:30 (Rangoon)", 6.5f),
                    new TZItem("UTC +07:00 (Bangkok)", 7),
                    new TZItem("UTC +08:00 (Beijing)", 8),
                    new TZItem("UTC +09:00 (Tokyo)", 9),
                    new TZItem("UTC +09:30 (Adelaide)", 9.5f),
                    new TZItem("UTC +10:00 (Sydney)", 10),
                    new TZItem("UTC +11:00 (Solomon Is.)", 11),
                    new TZItem("UTC +12:00 (Auckland)", 12)}.ToArray();
            }
        }
    }
}
