/*
 * Describes one tournament by coordinates, a name, a culture LCID and two packed 64-bit values,
 * and moves it through a binary stream. InitializeHeader builds header from separate values, the
 * Get methods unpack each field by shift and mask, and SetUpdateTime and SetTournamentID rewrite
 * one field without touching the rest. The static members turn type and fun-type codes into
 * display text. PassesSanitation validates a decoded instance, and CopyFrom duplicates every
 * stored field. TournamentFilter reads these same fields when it scores a tournament.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SolroRen.Util
{
    /// <summary>
    /// Packs the date, nights, reputation, limitation, update time, type and ID into one 64-bit
    /// header; funType holds up to 8 one-byte fun entries.
    /// </summary>
    public class TournamentHeader
    {
        /// <summary>
        /// The coordinates are single precision; Write stores them as 4-byte floats, and
        /// GetDefaultPropositionsName formats them to five decimals.
        /// </summary>
        public float lat, lng;
        /// <summary>
        /// Until InitializeHeader or Read fills it, header is 0, so a fresh instance reads day 0,
        /// year 2017 and reputation 1023.
        /// </summary>
        public ulong header;
        public ulong funType;

        public string name = "";
        /// <summary>
        /// Defaults to the LCID of the culture that is current when the instance is created; Read
        /// and CopyFrom overwrite it.
        /// </summary>
        public int lcid = CultureInfo.CurrentCulture.LCID;

        /// <summary>
        /// The type codes 0 to 7 fill the 3-bit type field exactly, and they index
        /// TournamentFilter's eight type weights.
        /// </summary>
        public const int type_majortournament = 0;
        public const int type_regionaltournament = 1;
        public const int type_localtournament = 2;
        public const int type_exhibitionmatch = 3;
        public const int type_trainingcamp = 4;
        public const int type_chesslectures = 5;
        public const int type_specialaction = 6;
        public const int type_arbiterstrainers = 7;

        /// <summary>
        /// Fun-type codes fit the 5-bit low part of a funType byte, 0..31; code 0 marks an empty
        /// entry, and PassesSanitation skips bytes of type 0.
        /// </summary>
        public const ulong funtype_empty = 0UL;
        public const ulong funtype_watersports = 1UL;
        public const ulong funtype_walkingsports = 2UL;
        public const ulong funtype_cyclesports = 3UL;
        public const ulong funtype_wintersports = 4UL;
        public const ulong funtype_spa = 5UL;
        public const ulong funtype_gym = 6UL;
        public const ulong funtype_boattrip = 7UL;
        public const ulong funtype_nature = 10UL;
        public const ulong funtype_riverlake = 11UL;
        public const ulong funtype_mountains = 12UL;
        public const ulong funtype_sea = 13UL;
        public const ulong funtype_sights = 14UL;
        public const ulong funtype_historiccity = 15UL;
        public const ulong funtype_moderncityinfrastructure = 16UL;
        public const ulong funtype_socialevenings = 18UL;
        public const ulong funtype_drinking = 19UL;
        public const ulong funtype_gastronomy = 20UL;
        public const ulong funtype_preparedactivities = 21UL;
        public const ulong funtype_familyholiday = 22UL;
        public const ulong funtype_religion = 23UL;
        public const ulong funtype_competitivevalue = 25UL;
        public const ulong funtype_titlenorms = 26UL;
        public const ulong funtype_titledconditions = 27UL;
        public const ulong funtype_sideevents = 28UL;
        public const ulong funtype_specialchessguest = 29UL;

        /// <summary>
        /// Every defined fun type; indices 8, 9, 17 and 24 are not used.
        /// </summary>
        static public List<ulong> funtypeEntities = new List<ulong>();
        /// <summary>
        /// Adds the 26 defined codes in ascending order, once, before the class is first used.
        /// </summary>
        static TournamentHeader()
        {
            funtypeEntities.Add(funtype_empty);
            funtypeEntities.Add(funtype_watersports);
            funtypeEntities.Add(funtype_walkingsports);
            funtypeEntities.Add(funtype_cyclesports);
            funtypeEntities.Add(funtype_wintersports);
            funtypeEntities.Add(funtype_spa);
            funtypeEntities.Add(funtype_gym);
            funtypeEntities.Add(funtype_boattrip);
            funtypeEntities.Add(funtype_nature);
            funtypeEntities.Add(funtype_riverlake);
            funtypeEntities.Add(funtype_mountains);
            funtypeEntities.Add(funtype_sea);
            funtypeEntities.Add(funtype_sights);
            funtypeEntities.Add(funtype_historiccity);
            funtypeEntities.Add(funtype_moderncityinfrastructure);
            funtypeEntities.Add(funtype_socialevenings);
            funtypeEntities.Add(funtype_drinking);
            funtypeEntities.Add(funtype_gastronomy);
            funtypeEntities.Add(funtype_preparedactivities);
            funtypeEntities.Add(funtype_familyholiday);
            funtypeEntities.Add(funtype_religion);
            funtypeEntities.Add(funtype_competitivevalue);
            funtypeEntities.Add(funtype_titlenorms);
            funtypeEntities.Add(funtype_titledconditions);
            funtypeEntities.Add(funtype_sideevents);
            funtypeEntities.Add(funtype_specialchessguest);
        }


        /// <summary>
        /// Compares the value against each type constant; any value outside 0..7 gives "n/a".
        /// </summary>
        public static string GetActionTypeString(int action)
        {
            if (action == type_majortournament) return "Major tournament";
            if (action == type_regionaltournament) return "Regional tournament";
            if (action == type_localtournament) return "Local tournament";
            if (action == type_trainingcamp) return "Training camp";
            if (action == type_chesslectures) return "Chess lectures";
            if (action == type_exhibitionmatch) return "Exhibition match";
            if (action == type_specialaction) return "Special action";
            if (action == type_arbiterstrainers) return "For arbiters/coaches";
            return "n/a";
        }
        /// <summary>
        /// Takes one code, not a packed funType or a whole byte: a byte that still carries power
        /// bits must be masked with 31 first, or it falls through to "N/A".
        /// </summary>
        public static string GetFunTypeString(ulong funType)
        {
            if (funType == funtype_empty) return "(Empty)";
            if (funType == funtype_watersports) return "Water sports";
            if (funType == funtype_walkingsports) return "Walking / running";
            if (funType == funtype_cyclesports) return "Riding a bicycle";
            if (funType == funtype_wintersports) return "Winter sports";
            if (funType == funtype_spa) return "Spa / Wellness";
            if (funType == funtype_gym) return "Gym";
            if (funType == funtype_boattrip) return "Boat trip";
            if (funType == funtype_nature) return "Nature";
            if (funType == funtype_riverlake) return "Big river / Lake";
            if (funType == funtype_mountains) return "Mountains";
            if (funType == funtype_sea) return "Sea";
            if (funType == funtype_sights) return "Sights";
            if (funType == funtype_historiccity) return "Historic city";
            if (funType == funtype_moderncityinfrastructure) return "Modern city";
            if (funType == funtype_socialevenings) return "Social evenings";
            if (funType == funtype_drinking) return "Drinking";
            if (funType == funtype_gastronomy) return "Gastronomy";
            if (funType == funtype_preparedactivities) return "Prepared actions";
            if (funType == funtype_familyholiday) return "Family holiday";
            if (funType == funtype_religion) return "Religion";
            if (funType == funtype_competitivevalue) return "Competitive value";
            if (funType == funtype_titlenorms) return "Titles / norms";
            if (funType == funtype_titledconditions) return "Special conditions";
            if (funType == funtype_sideevents) return "Side events";
            if (funType == funtype_specialchessguest) return "Special guest";
            return "N/A";
        }
        
        /// <summary>
        /// Formatting is left entirely to Geography.GetLatLngString.
        /// </summary>
        public string GetLatLngString()
        {
            return Geography.GetLatLngString(lat, lng);
        }
        /// <summary>
        /// A day of 0 means no date and gives an empty string. Example: day 3, month 5 and nights 4
        /// give "3.5.Y - 7.5.Y", with Y the year; the end comes from DateTime.AddDays, so it rolls
        /// over month and year ends.
        /// </summary>
        public string GetDateIntervalString()
        {
            int day = GetDay();
            if (day == 0) return "";
            int month = GetMonth();
            int year = GetYear();
            int nights = GetNights();
            string ret = day.ToString() + "." + month.ToString() + "." + year.ToString();
            if (nights > 0)
            {
                DateTime dtbeg = new DateTime(year, month, day);
                DateTime dt = dtbeg.AddDays(nights);
                ret += " - " + dt.Day.ToString() + "." + dt.Month.ToString() + "." + dt.Year.ToString();
            }
            return ret;
        }
        /// <summary>
        /// Checks the year range, a real calendar date, a start no more than 365 days ahead and not
        /// earlier than nights+7 days ago, a name of 3 to 50 characters with no '+', and fun powers
        /// that sum to exactly 30.
        /// </summary>
        public bool PassesSanitation()
        {
            int year = GetYear();
            int month = GetMonth();
            int day = GetDay();
            // The month is checked before DaysInMonth, which throws for a month outside 1..12;
            // DaysInMonth then rejects days such as 31 in a 30-day month before DateTime is built.
            if (year < 2017 || year > 2100) return false;
            if (day < 1 || day > 31) return false;
            if (month > 12 || month < 1) return false;
            if (day > DateTime.DaysInMonth(year, month)) return false;
            DateTime dtbeg = new DateTime(year, month, day);
            // The day count is fractional because DateTime.Now includes the time of day; with 4
            // nights the start may lie at most 11 days in the past.
            TimeSpan ts = dtbeg - DateTime.Now;
            double days = ts.TotalDays;
            if (days < -GetNights() - 7) return false;
            if (days > 365) return false;

            if(name==null || name.Length<3 || name.Length>50) return false;
            int powerSum = 0;
            // Unlike the filter's loop, this one does not stop at a zero byte; it counts every
            // entry with a non-zero type, so a byte of type 0 adds no power even if its high bits
            // are set.
            for (int i = 0; i < 8; i++)
            {
                // Each byte is a fun type in its low 5 bits and a power from 0 to 7 in its high 3
                // bits; e.g. 0x6D is type 13 with power 3.
                byte fun = (byte)((funType >> (i * 8)) & 255);
                if ((fun & 31) > 0) powerSum += (fun >> 5);
            }
            // Example: powers 7, 7, 7, 7 and 2 sum to 30 and pass; eight entries could reach at
            // most 56.
            if (powerSum != 30) return false;
            if (name.IndexOf('+') > -1) return false;
            

            return true;
        }
        /// <summary>
        /// The result depends only on lat and lng, so two tournaments at the same coordinates get
        /// the same name.
        /// </summary>
        public string GetDefaultPropositionsName()
        {
            // For example lat 50.1, lng -14.2 gives "n5010000wm1420000.alp"; the separators are
            // stripped so culture does not change the name.
            return ("n" + lat.ToString("F5") + "w" + lng.ToString("F5")).Replace("-", "m").Replace(".", "").Replace(",", "") + ".alp";
        }

        /// <summary>
        /// Copies the same six fields that Write stores.
        /// </summary>
        public void CopyFrom(TournamentHeader th)
        {
            lat = th.lat;
            lng = th.lng;
            header = th.header;
            name = th.name;
            funType = th.funType;
            lcid = th.lcid;
        }
        /// <summary>
        /// Field order is lat, lng, header, funType, lcid, name; Read must match it.
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            // lat and lng go out as 4-byte floats, header and funType as 8-byte ulongs and lcid as
            // a 4-byte int, with the name last through FastReader.WriteString.
            writer.Write(lat);
            writer.Write(lng);
            writer.Write(header);
            writer.Write(funType);
            writer.Write(lcid);
            FastReader.WriteString(writer, name);
        }
        /// <summary>
        /// Reads into this instance and overwrites every field, including lcid's culture default.
        /// </summary>
        public void Read(FastReader reader)
        {
            lat = reader.ReadFloat();
            lng = reader.ReadFloat();
            header = reader.ReadUInt64();
            funType = reader.ReadUInt64();
            lcid = reader.ReadInt32();
            name = reader.ReadString();
        }
        /// <summary>
        /// Bit layout: year-2017 in 58..63, month 54..57, day 49..53, nights 45..48, inverted
        /// reputation 35..44, limitation 34, update time 26..33, type 23..25, ID 0..19. Values that
        /// overflow their field spill into neighbouring fields.
        /// </summary>
        public void InitializeHeader(float latitude, float longitude, int year, int month, int day,
            int nightsBetween1stAndLastRound, int updateOfPropositionsTime, bool someLimitation, int tournamentReputation,
            int tournamentID, int tournamentType, string tournamentName, int lcidValue)
        {
            lat = latitude;
            lng = longitude;
            lcid = lcidValue;
            // Starting from 0 means no bits from an earlier header survive a second call.
            header = 0UL;
            // Example: a year 3 above 2017 with month 5 stores 3 in bits 58..63 and 5 in bits
            // 54..57; the 6-bit field fits the years 2017 to 2080.
            header |= (((ulong)year - 2017) << 58);
            header |= (ulong)month << 54; //mesic
            header |= (ulong)day << 49; //den
            header |= (ulong)nightsBetween1stAndLastRound << 45; //noci od 1.kola do posledniho kola NOVE
            // Reputation is stored as 1023-r, so a higher reputation sorts lower when headers are
            // compared as numbers; r must be 0..1023.
            header |= ((ulong)(1023 - tournamentReputation) << 35); //reputace turnaje NOVE
            // When bit 34 is set, some limitation applies; GetLimitation reads it back, and
            // TournamentFilter matches it against its two limitation flags.
            if (someLimitation) header |= (1UL << 34); //omezeni, cim je bit 0, tim mensi restrikce jsou kladeny
            // The update time and the type are ORed without masking, so they must be 0..255 and
            // 0..7.
            header |= ((ulong)updateOfPropositionsTime << 26);
            header |= ((ulong)tournamentType << 23);
            // A cast ID above 20 bits (1048575) overwrites the type and update fields;
            // SetTournamentID has the same limit.
            header |= (uint)tournamentID;
            name = tournamentName;
        }

        public void SetUpdateTime(int time)
        {
            // Clears the 8-bit update field before ORing, so the old value does not mix with the
            // new one; time must be 0..255.
            ulong restorer = 255UL << 26;
            restorer = ~restorer;
            header &= restorer;
            header |= ((ulong)time << 26);
        }
        public void SetTournamentID(int id)
        {
            // 1048575 is 2^20-1: clearing the low 20 bits before ORing leaves every higher field
            // intact for IDs in range.
            ulong restorer = 1048575UL;
            restorer = ~restorer;
            header &= restorer;
            header |= (uint)id;
        }
        /// <summary>
        /// Each getter shifts its field down to bit 0 and masks it to the field's width: 7 for 3
        /// bits, 63 for 6, 15 for 4, 31 for 5, 1023 for 10, 255 for 8 and 1048575 for 20.
        /// </summary>
        public int GetTournamentType()
        {
            return (int)((header >> 23) & 7);
        }
        public int GetYear()
        {
            return 2017 + (int)((header >> 58) & 63);
        }
        public int GetMonth()
        {
            return (int)((header >> 54) & 15);
        }
        public int GetDay()
        {
            return (int)((header >> 49) & 31);
        }
        public int GetNights()
        {
            return (int)((header >> 45) & 15);
        }
        /// <summary>
        /// Undoes the 1023-r inversion, so a header with all reputation bits clear reads as
        /// reputation 1023.
        /// </summary>
        public int GetReputation()
        {
            return 1023 - (int)((header >> 35) & 1023);
        }
        public bool GetLimitation()
        {
            return ((header >> 34) & 1) == 1;
        }
        public int GetUpdateTime()
        {
            return (int)((header >> 26) & 255);
        }
        public int GetTournamentID()
        {
            // The ID field is 20 bits wide, so the IDs read back range over 0..1048575.
            return (int)(header & 1048575);
        }

    }
}
