/*
 * Holds one line service's DTO together with the id of its parent line, and raises
 * property-changed when the DTO is replaced.
 */
using Beacons.Core.Models;

namespace Beacons.Core.Servicies.Implementation
{
    public class LineService : BaseNotifyPropertyChanged, ILineService
    {
        private string _parentLineId;
        private LineServiceDTO _lineServiceData;

        public LineServiceDTO LineServiceData
        {
            get
            {
                return _lineServiceData;
            }
            set
            {
                // Notification fires only when the new value is not == the current one.
                if (_lineServiceData == value)
                {
                    return;
                }
                _lineServiceData = value;
                FirePropertyChanged(nameof(LineServiceData));
            }
        }

        public LineService(LineServiceDTO data, string parentLineId)
        {
            this.LineServiceData = data;
            this._parentLineId = parentLineId;
        }
    }
}
