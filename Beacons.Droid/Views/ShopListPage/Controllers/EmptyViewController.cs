/*
 * Drives the shop list page's empty label. Its text follows the view model's empty message, and it
 * shows only when there are no shop items and no load is running. A change of the item source and
 * a change of the loading indicator both rerun the same visibility check.
 */
using Beacons.Core.ViewModels.ShopListPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.ShopListPage.Controllers
{
    public class EmptyViewController : BindingController<ShopListPageActivity, ShopListPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnDataSourceChanged(Frame.Items, OnShopItemsChanged);
            SubscribeOnPropertyChanged(Frame.DataLoadingIndicator, nameof(Frame.DataLoadingIndicator.Exists), OnShopItemsChanged);
            OnShopItemsChanged();

            SubscribeOnPropertyChanged(Frame.EmptyDataSourceMessage, nameof(Frame.EmptyDataSourceMessage.Text), OnEmptyDataSourceMessageChanged);
            OnEmptyDataSourceMessageChanged();
        }

        private void OnEmptyDataSourceMessageChanged()
        {
            View.EmptyText.Text = Frame.EmptyDataSourceMessage.Text;
        }

        private void OnShopItemsChanged()
        {
            var isEmpty = Frame.Items.DataSource == null || Frame.Items.DataSource.Count == 0;
            // Example: no data source and no loading gives alpha 1, so the label shows; three
            // items, or any load in progress, gives alpha 0. Only alpha changes, so the label
            // keeps its space.
            View.EmptyText.Alpha = (!isEmpty || Frame.DataLoadingIndicator.Exists) ? 0 : 1;
        }
    }
}
