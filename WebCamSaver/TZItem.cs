/*
 * Holds a fixed, lazily built table of display names paired with UTC offsets in hours, where
 * fractional hours mark half-hour and quarter-hour zones. Both public static methods call
 * GenerateTZItemsList first, so the shared array is created on the first call and reused after
 * that. GetTZItems hands out the array for lists to show, and GetDescriptionForZone maps an offset
 * back to its display name.
 */
using System.Collections.Generic;
using System.Linq;

namespace WebCamSaver
{
    /// <summary>
    /// A time zone item used in several combo boxes.
    /// </summary>
    internal sealed class TZItem
    {
        #region Public Fields
        /// <summary>
        /// Returned by ToString, so a control that shows items through ToString shows this text.
        /// </summary>
        public string displayName;

        /// <summary>
        /// Offset from UTC in hours, where 0.5 is thirty minutes and 0.75 is forty-five, so 5.75 is
        /// UTC +05:45.
        /// </summary>
        public float offset;
        #endregion

        #region Private Fields
        /// <summary>
        /// Null until the first public call, then the same array for the rest of the process.
        /// </summary>
        private static TZItem[] _tzItems;
        #endregion

        #region Constructors
        public TZItem(string displayName, float offset)
        {
            this.displayName = displayName;
            this.offset = offset;
        }
        #endregion

        #region Public Methods
        public override string ToString()
        {
            return displayName;
        }

        /// <summary>
        /// Get an array of all the time zones (and descriptions)
        /// </summary>
        public static TZItem[] GetTZItems()
        {
            GenerateTZItemsList();

            // The shared array itself is returned, so later callers see any change a caller makes
            // to an element.
            return _tzItems;
        }

        /// <summary>
        /// Get the description of the specified time zone
        /// </summary>
        public static string GetDescriptionForZone(float zone)
        {
            GenerateTZItemsList();

            string description = "Unknown";
            // Linear scan with exact float equality, where the first match wins. Every listed
            // offset is a whole, half or quarter hour and is stored exactly, so 5.5f finds the UTC
            // +05:30 entry, while an unlisted value such as 2.25 falls through to "Unknown".
            foreach (var item in _tzItems)
            {
                if (item.offset == zone)
                {
                    description = item.displayName;
                    break;
                }
            }

            return description;
        }
        #endregion

        #region Private Methods
        private static void GenerateTZItemsList()
        {
            // Builds the table only once, and later calls leave the existing array in place.
            if (_tzItems == null)
            {
                List<TZItem> tzList = new List<TZItem>();

                // The first entry is the "Unknown" choice. Its 99 offset lies outside the -12 to
                // +12 range of the others, and looking it up returns the same text as the default
                // for an unmatched offset.
                tzList.Add(new TZItem("Unknown", 99.0f));
                tzList.Add(new TZItem("UTC -12:00 (Date Line West)", -12.0f));
                tzList.Add(new TZItem("UTC -11:00 (Midway Island)", -11.0f));
                tzList.Add(new TZItem("UTC -10:00 (Hawaii)", -10.0f));
                tzList.Add(new TZItem("UTC -09:00 (Alaska)", -9.0f));
                tzList.Add(new TZItem("UTC -08:00 (Pacific Time)", -8.0f));
                tzList.Add(new TZItem("UTC -07:00 (Mountain Time)", -7.0f));
                tzList.Add(new TZItem("UTC -06:00 (Central Time)", -6.0f));
                tzList.Add(new TZItem("UTC -05:00 (Eastern Time)", -5.0f));
                tzList.Add(new TZItem("UTC -04:30 (Caracas)", -4.5f));
                tzList.Add(new TZItem("UTC -04:00 (Atlantic Time)", -4.0f));
                tzList.Add(new TZItem("UTC -03:30 (Newfoundland)", -3.5f));
                tzList.Add(new TZItem("UTC -03:00 (Buenos Aires)", -3.0f));
                tzList.Add(new TZItem("UTC -02:00 (Mid-Atlantic)", -2.0f));
                tzList.Add(new TZItem("UTC -01:00 (Azores)", -1.0f));
                tzList.Add(new TZItem("UTC (London)", 0.0f));
                tzList.Add(new TZItem("UTC +01:00 (Paris)", 1.0f));
                tzList.Add(new TZItem("UTC +02:00 (Cairo)", 2.0f));
                tzList.Add(new TZItem("UTC +03:00 (Moscow)", 3.0f));
                tzList.Add(new TZItem("UTC +03:30 (Tehran)", 3.5f));
                tzList.Add(new TZItem("UTC +04:00 (Abu Dhabi)", 4.0f));
                tzList.Add(new TZItem("UTC +04:30 (Kabul)", 4.5f));
                tzList.Add(new TZItem("UTC +05:00 (Islamabad)", 5.0f));
                tzList.Add(new TZItem("UTC +05:30 (Mumbai)", 5.5f));
                tzList.Add(new TZItem("UTC +05:45 (Kathmandu)", 5.75f));
                tzList.Add(new TZItem("UTC +06:00 (Dhaka)", 6.0f));
                tzList.Add(new TZItem("UTC +06:30 (Rangoon)", 6.5f));
                tzList.Add(new TZItem("UTC +07:00 (Bangkok)", 7.0f));
                tzList.Add(new TZItem("UTC +08:00 (Beijing)", 8.0f));
                tzList.Add(new TZItem("UTC +09:00 (Tokyo)", 9.0f));
                tzList.Add(new TZItem("UTC +09:30 (Adelaide)", 9.5f));
                tzList.Add(new TZItem("UTC +10:00 (Sydney)", 10.0f));
                tzList.Add(new TZItem("UTC +11:00 (Solomon Is.)", 11.0f));
                tzList.Add(new TZItem("UTC +12:00 (Auckland)", 12.0f));

                // Kept in the order added, which is the order callers receive: the Unknown entry
                // first, then -12 up to +12.
                _tzItems = tzList.ToArray();
            }
        }
        #endregion
    }
}
