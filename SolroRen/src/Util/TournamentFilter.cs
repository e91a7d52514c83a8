/*
 * Decides whether a tournament header matches the user's criteria and how highly it scores, and
 * stores those criteria in a binary stream. GetTournamentValue checks type, nights, start date,
 * limitation flag and name substrings in turn and returns 0 at the first rejection. It then builds
 * the score from the distance and the header's packed fun entries. removeStringArray is neither
 * written nor read, so Read leaves whatever list the instance already holds.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SolroRen.Util
{
    /// <summary>
    /// User filter; Write and Read order must stay aligned field by field.
    /// </summary>
    public class TournamentFilter
    {
        public int minYearStart = DateTime.Now.Year;
        public int minMonthStart = DateTime.Now.Month;
        public int minDayStart = DateTime.Now.Day;
        /// <summary>
        /// The upper date bound is the clock plus 365 days at construction, so a fresh filter
        /// accepts starts from today up to a year ahead.
        /// </summary>
        public int maxYearStart = DateTime.Now.AddDays(365).Year;
        public int maxMonthStart = DateTime.Now.AddDays(365).Month;
        public int maxDayStart = DateTime.Now.AddDays(365).Day;
        public int minNights = 0;
        public int maxNights = 14;
        public bool withLimitations = true;
        public bool withoutLimitations = true;
        public string excludeText = "";
        public List<string> removeStringArray = new List<string>();
        public double desiredLat;
        public double desiredLng;
        /// <summary>
        /// The distance from desiredLat/desiredLng to the tournament is passed with these three
        /// values to Geography.GetDistanceValue, whose result is the base score.
        /// </summary>
        public double desiredDistance = 0;
        public double desiredWidth = 200;
        public double desiredDecline = 50;
        /// <summary>
        /// Indexed by the 5-bit fun type, so it must have 32 entries.
        /// </summary>
        public float[] additiveFunValue = new float[32];
        /// <summary>
        /// One weight per 3-bit tournament type; 0 excludes that type.
        /// </summary>
        public int[] multiplyTournamentTypeValue = new int[] { 1, 1, 1, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Write and Read use the fixed lengths 32, 8, 4 and 3 for the arrays, so replacing any
        /// array with a shorter one makes both methods throw.
        /// </summary>
        public int[] funIndices = new int[4];
        public int[] locIndices = new int[] { 4, 5, 0 };
        public int forOnePointIndex = 1;
        public double targetLat = 50.08804;
        public double targetLng = 14.42076;
        public double targetZoom = 3.5;

        /// <summary>
        /// Writes ints as 4 bytes, booleans as 1 byte, floats as 4 bytes and doubles as 8 bytes, in
        /// declaration order; array lengths are not stored and are implied only by the loop counts.
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            writer.Write(minYearStart);
            writer.Write(minMonthStart);
            writer.Write(minDayStart);
            writer.Write(maxYearStart);
            writer.Write(maxMonthStart);
            writer.Write(maxDayStart);
            writer.Write(minNights);
            writer.Write(maxNights);
            writer.Write(withLimitations);
            writer.Write(withoutLimitations);
            FastReader.WriteString(writer, excludeText);
            writer.Write(desiredLat);
            writer.Write(desiredLng);
            writer.Write(desiredDistance);
            writer.Write(desiredWidth);
            writer.Write(desiredDecline);
            for (int i = 0; i < 32; i++) writer.Write(additiveFunValue[i]);
            for (int i = 0; i < 8; i++) writer.Write(multiplyTournamentTypeValue[i]);
            for (int i = 0; i < 4; i++) writer.Write(funIndices[i]);
            for (int i = 0; i < 3; i++) writer.Write(locIndices[i]);
            writer.Write(forOnePointIndex);
            writer.Write(targetLat);
            writer.Write(targetLng);
            writer.Write(targetZoom);
        }
        /// <summary>
        /// Fills the existing arrays in place instead of allocating new ones, so each must already
        /// be at least as long as what was written.
        /// </summary>
        public void Read(FastReader reader)
        {
            minYearStart = reader.ReadInt32();
            minMonthStart = reader.ReadInt32();
            minDayStart = reader.ReadInt32();
            maxYearStart = reader.ReadInt32();
            maxMonthStart = reader.ReadInt32();
            maxDayStart = reader.ReadInt32();
            minNights = reader.ReadInt32();
            maxNights = reader.ReadInt32();
            withLimitations = reader.ReadBoolean();
            withoutLimitations = reader.ReadBoolean();
            excludeText = reader.ReadString();
            desiredLat = reader.ReadDouble();
            desiredLng = reader.ReadDouble();
            desiredDistance = reader.ReadDouble();
            desiredWidth = reader.ReadDouble();
            desiredDecline = reader.ReadDouble();
            for (int i = 0; i < 32; i++) additiveFunValue[i] = reader.ReadFloat();
            for (int i = 0; i < 8; i++) multiplyTournamentTypeValue[i] = reader.ReadInt32();
            for (int i = 0; i < 4; i++) funIndices[i] = reader.ReadInt32();
            for (int i = 0; i < 3; i++) locIndices[i] = reader.ReadInt32();
            forOnePointIndex = reader.ReadInt32();
            targetLat = reader.ReadDouble();
            targetLng = reader.ReadDouble();
            targetZoom = reader.ReadDouble();
        }

        /// <summary>
        /// desiredID short-circuits all other criteria and gives a result of 1 or 0. Otherwise the
        /// result is 0 for rejection, or the distance score plus power-weighted fun values,
        /// multiplied by the type weight.
        /// </summary>
        public float GetTournamentValue(TournamentHeader header, int desiredID = -1, int LCID = -1)
        {
            if (desiredID > -1)
            {
                if (header.GetTournamentID() == desiredID) return 1;
                else return 0;
            }
            // An LCID of -1 turns off the culture check; any other value must equal the header's
            // lcid.
            if (LCID > -1 && header.lcid != LCID) return 0;
            // The type is read from 3 bits, so it always indexes 0..7 within the eight weights;
            // with the defaults only types 0, 1 and 2 can score.
            int typeWeight = multiplyTournamentTypeValue[header.GetTournamentType()];
            if (typeWeight == 0) return 0;
            int nights = header.GetNights();
            if (minNights > nights) return 0;
            if (maxNights < nights) return 0;
            int year = header.GetYear();
            int month = header.GetMonth();
            int day = header.GetDay();
            // Example: with a minimum of month 5, day 10 in the header's year, month 5 day 9 fails
            // but month 6 day 1 passes, because the day is compared only when the months are
            // equal.
            if (minYearStart > year) return 0;
            // The date bounds compare lexicographically by year, then month, then day.
            if (minYearStart == year)
            {
                if (minMonthStart > month) return 0;
                if (minMonthStart == month && minDayStart > day) return 0;
            }
            if (maxYearStart < year) return 0;
            if (maxYearStart == year)
            {
                if (maxMonthStart < month) return 0;
                if (maxMonthStart == month && maxDayStart < day) return 0;
            }
            bool limited = header.GetLimitation();
            // Tournaments are kept only if their limitation state is allowed by the matching flag.
            if (!limited && !withoutLimitations || limited && !withLimitations) return 0;

            for (int i = 0; i < removeStringArray.Count; i++)
            {
                if (header.name.IndexOf(removeStringArray[i]) > -1) return 0;
            }

            double funScore = Geography.GetDistanceValue(Geography.GetDistance(desiredLat, desiredLng, header.lat, header.lng), desiredDistance, desiredWidth, desiredDecline);
            // A zero base score rejects the tournament before fun values are added, so no fun
            // bonus can lift a tournament that Geography scores as 0.
            if (funScore == 0) return 0;
            for (int i = 0; i < 8; i++)
            {
                // Example: funType 0x6D41 gives byte 0x41, which is type 1 with power 2, then
                // 0x6D, type 13 with power 3. That adds 2*additiveFunValue[1] +
                // 3*additiveFunValue[13] before the zero third byte stops the loop.
                int funTypeByte = (int)((header.funType >> (i * 8)) & 255);
                // A zero byte ends the list, so fun entries must be packed from the low byte
                // upward.
                if (funTypeByte == 0) break;
                int funTypeIndex = funTypeByte & 31;
                int power = (funTypeByte >> 5);
                funScore += (power * additiveFunValue[funTypeIndex]);
            }
            // The type weight scales the whole sum, so a weight of 2 doubles both the distance
            // score and the fun bonuses.
            return (float)(funScore * typeWeight);
        }
    }
}
