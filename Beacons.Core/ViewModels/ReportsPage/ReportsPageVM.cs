/*
 * Holds the reports page content: a title read once from the current shop's name at construction,
 * a translated appointments label, and a command whose action the reports binding controller
 * assigns.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.ReportsPage
{
    public class ReportsPageVM : PageVM
    {
        public TextFrame Title { get; private set; }
        public MultiLanguageLabel Appoitments { get; private set; }
        public CommandFrame AppoitmentsCommand { get; private set; }

        public ReportsPageVM()
        {
            Title = new TextFrame() { Text = Application.CurrentShop.ShopData.Name };
            Appoitments = new MultiLanguageLabel { Key = TranslationKey.Monitoring_Reports_Appoinments };
            AppoitmentsCommand = new CommandFrame();
        }
    }
}
