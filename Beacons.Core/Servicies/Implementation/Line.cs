/*
 * Wraps one line's server data and loads, on request, what depends on it: appointments for a date,
 * service date-times and free time slots; it also sends a join request. Setting LineData rebuilds
 * Services from the data's services, each tagged with the line's id, and fires a change. The
 * loaders store their results in properties and fire their own changes, except time slots, which
 * are returned. Every request goes through Api.Request using LineData's ids, so LineData must be
 * set before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Models;
using ZalveLix.SyncApi.Management;

namespace Beacons.Core.Servicies.Implementation
{
    public class Line : BaseNotifyPropertyChanged, ILine
    {
        private LineDTO _lineData;

        public List<ICheckpoint> Checkpoints { get; internal set; } = new List<ICheckpoint>();

        public LineDTO LineData
        {
            get
            {
                return _lineData;
            }
            set
            {
                // Assigning the value already held returns early, so Services are not rebuilt and
                // no change fires.
                if (_lineData == value)
                {
                    return;
                }
                _lineData = value;
                // Null data or a null service list leaves Services null, not an empty array.
                Services = value?.Services?.Select(x => (ILineService)new LineService(x, value.Id)).ToArray();
                FirePropertyChanged(nameof(LineData));
            }
        }

        public IAppointment[] Appointments { get; private set; }

        public ILineService[] Services { get; private set; }

        public ServiceDateTimeDTO[] ServiceDateTimes { get; private set; }

        public Line(LineDTO data)
        {
            this.LineData = data;
        }

        public async Task LoadAppointments(DateTime date)
        {
            // The request gets the full date passed in, while each Appointment gets only
            // date.Date, the midnight of that day.
            var appointments = await Api.Request(x => x.GetAppointments(LineData.ShopId, LineData.Id, date));
            // A null result leaves Appointments null.
            Appointments = appointments?.Select(x => (IAppointment)new Appointment(x, date.Date)).ToArray();
            FirePropertyChanged(nameof(Appointments));
        }

        public async Task LoadServiceDateTimes(long[] servicesIds)
        {
            // Sends the first service id as text, or null when there is none; for example, [7, 9]
            // sends "7".
            ServiceDateTimes = await Api.Request(x => x.GetServiceDateTimes(LineData.Id, GetServiceId(servicesIds)?.ToString()));
            FirePropertyChanged(nameof(ServiceDateTimes));
        }

        public Task JoinLine(LineJoinMode joinMode, int visitorsCount, string phone, string email, string language, string name, string surname, long[] servicesIds, long? timeSlotId, string comment)
        {
            // long.Parse throws on a non-numeric ShopId or Id before any request is made.
            var request = new JoinLineRequest
            {
                StoreId = long.Parse(LineData.ShopId),
                LineId = long.Parse(LineData.Id),
                VisitorsCount = visitorsCount,
                PhoneNumber = phone,
                Email = email,
                Language = language,
                CustomerFirstName = name,
                CustomerLastName = surname,
                ServiceId = GetServiceId(servicesIds),
                Comments = comment,
                Mode = joinMode.ToString(),
                TimeSlotId = timeSlotId
            };
            // The request task is returned, not awaited, so failures reach the caller.
            return Api.Request(x => x.JoinLine(request));
        }

        public async Task<TimeSlotDTO[]> LoadTimeSlots(int visitors, long[] servicesIds, string zipCode)
        {
            var request = new TimeSlotsRequest
            {
                StoreId = long.Parse(LineData.ShopId),
                LineId = long.Parse(LineData.Id),
                RequiredCapacity = visitors,
                ServiceId = GetServiceId(servicesIds)
            };
            var result = await Api.Request(x => x.TimeSlots(request));
            // Keeps only free slots and copies id, start and stop into TimeSlotDTO.
            return result.GetFreeTimeSlots()
                .Select(x => new TimeSlotDTO { Id = x.Id, IntervalStartTime = x.StartTime, IntervalStopTime = x.StopTime })
                .ToArray();
        }

        // The server takes one service per request
        private static long? GetServiceId(long[] servicesIds)
        {
            // For example, null or [] gives null, and [4, 2] gives 4.
            return servicesIds == null || servicesIds.Length == 0 ? (long?)null : servicesIds[0];
        }
    }
}
