/*
 * Supplies the page's data: the download step asks the page's line for time slots matching its
 * visitor count and service ids.
 */
using Beacons.Core.Extentions;
using Beacons.Core.Models;
using ConnectionBase.Entities;
using EnCore.Legacy;
using System;
using System.Threading.Tasks;

namespace Beacons.Core.ViewModels.AvailableTime.Controllers
{
    public class LoadingController : DataPageLoadController<AvailableTimePageVM, TimeSlotDTO[]>
    {
        protected override async Task<TimeSlotDTO[]> DownloadData()
        {
            return await Frame.Line.LoadTimeSlots(Frame.Visitors, Frame.ServicesIds);
        }
    }
}
