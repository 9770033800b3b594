/*
 * Filters the shop list by name as the user types, and hides the search box when there are five
 * items or fewer (five hides it, six shows it). Bind snapshots Items.DataSource and takes a new
 * snapshot whenever Frame.Data changes. It applies the current search text once before subscribing
 * to it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using EnCore;
using EnCore.Presentation;
using EnCore.SystemExtentions;

namespace Beacons.Core.ViewModels.ShopListPage.Controllers
{
    [RunsAfterAll]
    public class SearchController : FrameController<ShopListPageVM>
    {
        private ObservableCollection<ShopItemVM> _tmpItems;

        protected override void Bind()
        {
            UpdateItems();
            SubscribeOnValueChanged(Frame.Data, UpdateItems);
            OnSearchTextChanged();
            SubscribeOnPropertyChanged(Frame.Search, nameof(Frame.Search.Text), OnSearchTextChanged);
        }

        private void UpdateItems()
        {
            _tmpItems = Frame.Items.DataSource?.ToObservableCollection();
            if (_tmpItems.Count <= 5)
            {
                Frame.Search.Hide();
                return;
            }
            Frame.Search.ShowAndEnable();
        }

        private void OnSearchTextChanged()
        {
            if (Frame.Search.Text.IsNullOrEmpty())
            {
                Frame.Items.DataSource = _tmpItems;
                return;
            }
            // Both the name and the query are decomposed to FormD, stripped of non-ASCII
            // characters and lowercased, then compared by substring match, so "cafe" finds "Café".
            // A query with no ASCII characters becomes empty and matches every item.
            Frame.Items.DataSource = _tmpItems
                .Where(x => new string(x.ShopName.Text.Normalize(NormalizationForm.FormD)
                    .Where(c => c < 128)
                    .ToArray()).ToLower().Contains(new string(Frame.Search.Text.Normalize(NormalizationForm.FormD)
                        .Where(c => c < 128)
                        .ToArray()).ToLower()))
                .ToObservableCollection();
        }
    }
}
