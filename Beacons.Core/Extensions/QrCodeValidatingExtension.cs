using Beacons.Core.Servicies;
using System;
using System.Buffers.Binary;

namespace Beacons.Core.Extensions
{
    /// <summary>
    /// The QR code of a position: its 4-character reservation code, then the Base64 of 17 bytes, little-endian:
    /// position id (Int64), time slot start and end (UInt32, Unix seconds UTC, 0 when the position has no time slot),
    /// visitors count (Byte).
    /// </summary>
    public static class QrCodeValidatingExtension
    {
        private const int CodeLength = 4;
        private const int DataLength = 17;

        /// <summary> The data part of the code, or null when the code is not of this format. </summary>
        public static byte[] Validate(this string qr)
        {
            // At least one character must follow the 4-character reservation code.
            if (qr == null || qr.Length <= CodeLength)
                return null;
            try
            {
                // 17 bytes are 24 Base64 characters with padding; invalid Base64 throws
                // FormatException and maps to null.
                var data = Convert.FromBase64String(qr.Substring(CodeLength));
                return data.Length == DataLength ? data : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary> The position in the data part, its times in the line's local time. </summary>
        public static ScannedPositionData GetScannedPositionData(this byte[] data, double timeZoneOffset)
        {
            // Expects the 17 bytes Validate returns; a shorter array throws. Offsets 0, 8, 12 and
            // 16 follow the layout in the class summary.
            return new ScannedPositionData
            {
                PositionId = BinaryPrimitives.ReadInt64LittleEndian(data.AsSpan(0)),
                TimeSlotStartTime = ToLineTime(BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(8)), timeZoneOffset),
                TimeSlotEndTime = ToLineTime(BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(12)), timeZoneOffset),
                VisitorsCount = data[16]
            };
        }

        private static DateTime? ToLineTime(uint unixSeconds, double timeZoneOffset)
        {
            // 0 means no time slot. Otherwise the time is UTC seconds plus the offset in hours;
            // offset 5.5 adds 5 h 30 min.
            return unixSeconds == 0 ? (DateTime?)null : DateTime.UnixEpoch.AddSeconds(unixSeconds).AddHours(timeZoneOffset);
        }
    }
}
