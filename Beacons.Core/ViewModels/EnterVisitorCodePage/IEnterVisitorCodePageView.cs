/*
 * Lets the visitor-code view model scan an NFC card, open check-in or position info, close, and
 * show an already-in-service message whose OK click runs the supplied callback.
 */
using System;
using System.Threading.Tasks;

namespace Beacons.Core.ViewModels.EnterVisitorCodePage
{
    public interface IEnterCodeVisitorPageView
    {
        void Close();

        Task<string> ScanNfcCard();

        void ShowCheckInPage(CheckInPage.CheckInPageVM viewModel);

        void ShowAlreadyInService(string message, Action onOkClick);

        void OpenPositionInfoPage(PositionInfo.PositionInfoPageVM viewModel);
    }
}
