/*
 * Names four check-in outcomes: Early, OnTime, Late and InService.
 */
using EnCore;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels._common
{
    public enum CheckInType
    {
        Early,
        OnTime,
        Late,
        InService
    }
}
