/*
 * Geographic helpers: great-circle distance in kilometers between two latitude/longitude points
 * given in degrees, a linear score that falls off around a wanted distance, a signed coordinate
 * string, and conversion of a two-letter uppercase country code into a flag built from Unicode
 * regional indicator symbols.
 */
using System;
using System.Text.RegularExpressions;

namespace SolroRen.Util
{
    // Helper functions for Geographic Locations
    public class Geography
    {
        //------------------------------------------------------------------------------
        // En.Wikibooks.org/wiki/Programming:Python_101/Calculate_Distance
        public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
        {
            double deltaLat = DegToRad(lat2 - lat1);
            double deltaLng = DegToRad(lng2 - lng1);

            // Haversine term: squared sine of half the latitude difference plus the cosines of
            // both latitudes times the squared sine of half the longitude difference.
            double temp = Math.Sin(deltaLat / 2) * Math.Sin(deltaLat / 2) + Math.Cos(DegToRad(lat1)) * Math.Cos(DegToRad(lat2)) * Math.Sin(deltaLng / 2) * Math.Sin(deltaLng / 2);

            double angle = 2 * Math.Atan2(Math.Sqrt(temp), Math.Sqrt(1 - temp));

            // 6371 is the mean Earth radius in km; two points one degree of latitude apart on the
            // same meridian give about 111.19 km.
            return 6371 * angle;
        }
        //------------------------------------------------------------------------------
        // Returns value for 'distance' from 0 to 1
        public static double GetDistanceValue(double distance, double desiredDistance, double width, double decline)
        {
            // A non-positive width returns 0 before it could be used as a divisor.
            if (width <= 0) return 0;
            double temp = Math.Abs((distance - desiredDistance) / width);

            if (temp > 1) return 0;

            // The score falls linearly from 1 at the desired distance to decline at width away;
            // desired 100, width 50, decline 0.2 and distance 125 give temp 0.5 and a score of
            // 0.6.
            return decline + ((1 - decline) * (1 - temp));
        }
        //------------------------------------------------------------------------------
        // En.Wikibooks.org/wiki/Programming:Python_101/Calculate_Distance
        static double DegToRad(double deg)
        {
            // Multiplies by pi / 180.
            return deg * 0.017453292519943295;
        }
        
        //------------------------------------------------------------------------------
        public static string GetLatLngString(float lat, float lng)
        {
            string ret = "";
            if (lat >= 0) ret += "+";
            // Invariant culture keeps the decimal point a dot; lat 10.5 and lng -3.25 give
            // "+10.50000-3.25000", since negatives already carry their minus sign.
            ret += lat.ToString("F5",System.Globalization.CultureInfo.InvariantCulture);
            if (lng >= 0) ret += "+";
            ret += lng.ToString("F5",System.Globalization.CultureInfo.InvariantCulture);
            return ret;
        }
        //------------------------------------------------------------------------------
        public static bool IsFlag(string text)
        {
            // Together with the regex, only exactly two uppercase ASCII letters A-Z pass.
            if (text.Length != 2) return false;

            Regex englishAlphas = new Regex("^[A-Z]*$");
            if (!englishAlphas.IsMatch(text)) return false;

            return true;
        }
        //------------------------------------------------------------------------------
        // This code converts country Code to flag symbols
        public static string GetFlagFromText(string text)
        {
            if (!IsFlag(text))
            {
                // Invalid input returns this instruction text instead of a flag.
                return "⬇ ISO 3166 country code ⬇";
            }

            string ret = "";

            for(int i = 0; i < 2; i++)
            {
                // Letters map onto consecutive code points from 127462 upward, so "PL" gives
                // 127477 and 127473; each lies above the BMP, so ConvertFromUtf32 returns a
                // surrogate pair and the result is 4 chars long.
                ret += char.ConvertFromUtf32(text[i] - 'A' + 127462 );
            }
            return ret;
        }
    }
}
