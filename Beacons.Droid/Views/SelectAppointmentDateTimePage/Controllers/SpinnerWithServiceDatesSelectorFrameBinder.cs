/*
 * Two-way link between a Spinner and a SelectorFrame of ServiceDateTimeDTO entries. A change to
 * the items rebuilds the adapter from their DisplayText, a change of SelectedItemIndex moves the
 * spinner, and a pick in the spinner is written back to the frame's index.
 */
using System;
using System.Linq;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Beacons.Core.Models;
using Beacons.Droid.Views._base;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.SelectAppointmentDateTimePage.Controllers
{
    public class SpinnerWithServiceDatesSelectorFrameBinder : BindingController<Spinner, SelectorFrame<ServiceDateTimeDTO>>
    {
        protected override void Bind()
        {
            SubscribeOnCollectionChanged(Frame.Items, UpdateItems);
            // The items are filled first, so the selection applied next lands on a populated
            // adapter and overrides the position UpdateItems sets.
            UpdateItems();

            SubscribeOnPropertyChanged(Frame, nameof(Frame.SelectedItemIndex), UpdateSelectedItem);
            UpdateSelectedItem();

            View.ItemSelected += UpdateSelectedItem;
        }

        private void UpdateItems()
        {
            // With no items, the previous adapter and selection are kept.
            if (Frame.Items == null || Frame.Items.Count == 0)
            {
                return;
            }

            var itemCount = Frame.Items.Count;

            var caption = new string[itemCount];
            for (var i = 0; i < itemCount; i++)
            {
                caption[i] = Frame.Items[i].DisplayText;
            }
            var dataAdapter = new SpinnerAdapter(caption, (Activity)View.Context);

            View.Adapter = dataAdapter;
            // Position itemCount is past the last caption; for 2 dates the captions are at 0 and 1
            // and the spinner goes to 2.
            View.SetSelection(itemCount);
        }

        private void UpdateSelectedItem(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Ignores that past-the-end position, so it never becomes SelectedItemIndex.
            if (View.SelectedItemPosition == Frame.Items.Count)
            {
                return;
            }
            Frame.SelectedItemIndex = View.SelectedItemPosition;
        }

        private void UpdateSelectedItem()
        {
            View.SetSelection(Frame.SelectedItemIndex);
        }

        protected override void Unbind()
        {
            // The ItemSelected handler was attached directly in Bind, so it is removed here before
            // base.Unbind.
            View.ItemSelected -= UpdateSelectedItem;
            base.Unbind();
        }
    }
}
