/*
 * A list item for one line service. It holds the service and shows its name. It carries
 * IsSelected, which the choice controller toggles, and Selectable, which is set from whether the
 * line allows several services. Update refreshes the name and Selectable in place and leaves
 * IsSelected unchanged.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Beacons.Core.Servicies;

namespace Beacons.Core.ViewModels.ServicesChoice
{
    public class ServiceItemVM : ItemVM
    {
        public TextFrame Name { get; private set; }

        public IndicatorFrame IsSelected { get; private set; }

        public IndicatorFrame Selectable { get; private set; }

        internal ILineService Service { get; private set; }

        public ServiceItemVM(ILineService service, bool selectable)
        {
            Service = service;
            Name = new TextFrame { Text = Service.LineServiceData.Name };
            IsSelected = new IndicatorFrame();
            Selectable = new IndicatorFrame { Exists = selectable };
        }

        internal void Update(ILineService service, bool selectable)
        {
            Service = service;
            Name.Text = Service.LineServiceData.Name;
            Selectable.Exists = selectable;
        }
    }
}
