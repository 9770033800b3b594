/*
 * Exposes one navigation call, CloseAllAfterAppoitments, to the new-customer view model.
 */
namespace Beacons.Core.ViewModels.CreateNewCustomerPage
{
    public interface ICreateNewCustomerPageView
    {
        void CloseAllAfterAppoitments();
    }
}
