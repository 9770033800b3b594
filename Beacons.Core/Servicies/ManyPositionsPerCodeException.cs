/*
 * Exception that records a reservation code and a positions count. No message is passed to the
 * base class, so the overridden ToString is what shows both values.
 */
using System;
namespace Beacons.Core.Servicies
{
    public class ManyPositionsPerCodeException : Exception
    {
        public string ReservationCode { get; private set; }
        public int PositionsNumber { get; private set; }

        public ManyPositionsPerCodeException(string reservationCode, int positionsNumber)
        {
            ReservationCode = reservationCode;
            PositionsNumber = positionsNumber;
        }

        public override string ToString()
        {
            return $"ManyPositionsPerCodeException, reservation code = {ReservationCode}, positions count = {PositionsNumber}";
        }
    }
}
