/*
 * Drives the empty-list message of TerminalsManagementPageActivity. Its text follows the
 * EmptyDataSourceMessage frame, and its alpha is recomputed whenever the items data source or the
 * loading indicator changes.
 */
using Beacons.Core.ViewModels.TerminalsManagementPage;
using EnCore.Presentation;



namespace Beacons.Droid.Views.TerminalsManagementPage.Controllers
{
    public class EmptyViewController : BindingController<TerminalsManagementPageActivity, TerminalsManagementPageVM>
    {

        protected override void Bind()
        {
            SubscribeOnDataSourceChanged(Frame.Items, OnTerminalsItemsChanged);
            SubscribeOnPropertyChanged(Frame.LoadingIndicator, nameof(Frame.LoadingIndicator.Exists), OnTerminalsItemsChanged);
            OnTerminalsItemsChanged();

            SubscribeOnPropertyChanged(Frame.EmptyDataSourceMessage, nameof(Frame.EmptyDataSourceMessage.Text), OnEmptyDataSourceMessageChanged);
            OnEmptyDataSourceMessageChanged();
        }

        private void OnEmptyDataSourceMessageChanged()
        {
            View.EmptyText.Text = Frame.EmptyDataSourceMessage.Text;
        }

        private void OnTerminalsItemsChanged()
        {
            // With a null data source the alpha stays unchanged. Otherwise the message is hidden
            // (alpha 0) while items exist or loading is shown; for example, 0 items and no loading
            // gives alpha 1.
            if (Frame.Items.DataSource != null)
                View.EmptyText.Alpha = (Frame.Items.DataSource.Count > 0 || Frame.LoadingIndicator.Exists) ? 0 : 1;
        }
    }

}
