using System;

namespace WebCamSaver {
    class TimeZoneStuff {

        public static string GetTzString(float tzoffset) {
            DateTime target = GetDTFromTZ(tzoffset);
            // Passing true keeps the user's own short time format from Control Panel.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.LCID, true);
            return target.ToString(culture.DateTimeFormat.ShortTimePattern);
        }

        // Decide if the current time at the webcam falls between the start and end times of day
        public static bool IsTzInRange(float tzoffset, DateTime dtStart, DateTime dtEnd) {
            // start and end take the webcam's date. The branch is chosen by comparing dtStart and
            // dtEnd as given. Example, 22:00 to 06:00 spans midnight: 23:00 and 05:00 are in
            // range, 06:00 is not. Equal values take the second branch, so every other moment
            // counts as in range.
            bool inrange = false;

            // Get current date/time at webcam
            DateTime target = GetDTFromTZ(tzoffset);

            // Make time zone offset times for webcam
            DateTime start = new DateTime(target.Year, target.Month, target.Day, dtStart.Hour, dtStart.Minute, dtStart.Second);
            DateTime end = new DateTime(target.Year, target.Month, target.Day, dtEnd.Hour, dtEnd.Minute, dtEnd.Second);

            // If the range lies within a single day...
            if (dtEnd > dtStart) {
                if ((start <= target) && (end >= target)) {
                    inrange = true;
                }
            }
                // ...otherwise the range spans midnight
            else {
                if ((start < target) || (end > target)) {
                    inrange = true;
                }
            }
            return inrange;
        }

        // Return the date for the webcam based on its timezone offset
        private static DateTime GetDTFromTZ(float tzoffset) {
            // Use the current time zone transition dates to decide if DST is active on webcam
            TimeZone tz = TimeZone.CurrentTimeZone;
            // UTC plus offset hours. This machine's DST window for the current year then decides
            // whether Delta is added. Example: 12:00 UTC with offset 5.5 gives 17:30, or 18:30
            // inside the window with a one-hour Delta.
            DateTime target = DateTime.UtcNow;
            System.Globalization.DaylightTime dl = tz.GetDaylightChanges(target.Year);

            // Get current date/time at webcam
            target = target.AddHours(tzoffset);

            // If go through the transistion into daylight saving time, add the delta. South of
            // the equator the window spans the new year, so Start comes after End.
            if ((dl.Start <= dl.End) ? (target > dl.Start && target < dl.End) : (target > dl.Start || target < dl.End)) {
                target = target + dl.Delta;
            }
            return target;
        }
    }
}
