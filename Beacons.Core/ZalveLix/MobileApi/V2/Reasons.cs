/*
 * Lists the reasons a request can be rejected, for bad arguments or for an invalid state.
 * InvalidStateReason starts with None, so its default value means no reason.
 */
namespace ZalveLix.MobileApi.V2
{
    public enum InvalidRequestArgumentsReason
    {
        UnknownPositionReservationCode,
        PositionAlreadyServed,
        PositionServiceStarted,
        MobileCodeNotAuthentic,
        AppointmentTimeSlotInPast,
        TimeSlotIsNotFree
    }

    public enum InvalidStateReason
    {
        None,
        Line_QueueAlreadyStarted,
        Position_IsAlreadyInQueue,
        TimeSlot_IsNotFree
    }
}
