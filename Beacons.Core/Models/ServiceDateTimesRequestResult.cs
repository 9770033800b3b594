/*
 * Wraps the dates and their times returned by a request; Data is null unless set.
 */
namespace Beacons.Core.Models
{
    public class ServiceDateTimesRequestResult
    {
        public ServiceDateTimeDTO[] Data { get; set; }
    }
}
