/*
 * Packs a (Lib, Id) pair into a UInt64 in two decimal layouts and converts between them. The big
 * form puts Lib in front as Lib * 10000000 + Id, and the ulong form puts Id in front as Id * 10000
 * + Lib. Each conversion parses one layout into the tuple and then rebuilds the other. String
 * overloads go through UInt64.Parse, which throws on null or non-numeric text.
 */
using System;

namespace EvviVel.Assistance
{
    public static class IdConverter
    {
        /// <summary>
        /// In the ulong form Id is shifted by this factor, so Lib keeps only the low four decimal
        /// digits and must stay below 10000 to survive a round trip.
        /// </summary>
        public const UInt64 ULongIdShifdt = 10000;
        /// <summary>
        /// In the big form Lib is shifted by this factor, so Id must stay below 10000000 to be read
        /// back unchanged.
        /// </summary>
        public const UInt64 BigIdShifdt = 10000000;
        public static UInt64 ConvertBigIdToUlongId(string value)
        {
            var id = ParseBigId(value);
            return GetUlongId(id.Lib, id.Id);
        }
        public static UInt64 ConvertBigIdToUlongId(UInt64 value)
        {
            var id = ParseBigId(value);
            return GetUlongId(id.Lib, id.Id);
        }
        public static UInt64 ConvertUlongIdToBigId(string value)
        {
            var id = ParseUlongId(value);
            return GetBigId(id.Lib, id.Id);
        }
        public static UInt64 ConvertUlongIdToBigId(UInt64 value)
        {
            var id = ParseUlongId(value);
            return GetBigId(id.Lib, id.Id);
        }
        public static UInt16 ExtractLibFromBigId(string value)
        {
            return ParseBigId(value).Lib;
        }
        public static UInt32 ExtractIdFromBigId(string value)
        {
            return ParseBigId(value).Id;
        }
        public static UInt16 ExtractLibFromBigId(UInt64 value)
        {
            return ParseBigId(value).Lib;
        }
        public static UInt32 ExtractIdFromBigId(UInt64 value)
        {
            return ParseBigId(value).Id;
        }

        public static (UInt16 Lib, UInt32 Id) ParseBigId(string value)
        {
            return ParseBigId(UInt64.Parse(value));
        }
        public static (UInt16 Lib, UInt32 Id) ParseBigId(UInt64 value)
        {
            // Example: 30000042 / 10000000 gives Lib 3, and 30000042 - 30000000 leaves Id 42.
            UInt16 lib = (ushort)(value / BigIdShifdt);
            UInt32 id = (uint)(value - lib*BigIdShifdt);
            return (lib, id);
        }
        public static UInt64 GetBigId(UInt16 lib, UInt32 id)
        {
            return (lib * BigIdShifdt) + id;
        }


        public static UInt16 ExtractLibFromUlongId(string value)
        {
            return ParseUlongId(value).Lib;
        }
        public static UInt32 ExtractIdFromUlongId(string value)
        {
            return ParseUlongId(value).Id;
        }
        public static UInt16 ExtractLibFromUlongId(UInt64 value)
        {
            return ParseUlongId(value).Lib;
        }
        public static UInt32 ExtractIdFromUlongId(UInt64 value)
        {
            return ParseUlongId(value).Id;
        }

        public static (UInt16 Lib, UInt32 Id) ParseUlongId(string value)
        {
            return ParseUlongId(UInt64.Parse(value));
        }
        public static (UInt16 Lib, UInt32 Id) ParseUlongId(UInt64 value)
        {
            // Example: 420003 / 10000 gives Id 42 and the remainder 3 is Lib, so big id 30000042
            // maps to ulong id 420003.
            UInt32 id = (uint)(value / ULongIdShifdt);
            UInt16 lib = (ushort)(value - id * ULongIdShifdt);
            return (lib, id);
        }
        public static UInt64 GetUlongId(UInt16 lib, UInt32 id)
        {
            return (id * ULongIdShifdt) + lib;
        }
    }
}
