/*
 * Fills a Spinner with the display texts of a language selector frame and keeps the spinner
 * selection and the frame's SelectedItemIndex in step both ways. Items are rebuilt on every
 * collection change, and then the frame's index is pushed into the spinner. User picks flow back
 * through the ItemSelected handler, which skips the extra position used for the blank entry.
 */
using System;
using System.Linq;
using Beacons.Droid.Views._base;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Android.Widget; 
using Android.Views;
using Beacons.Core.Servicies;

namespace Beacons.Droid.Binders
{
    public class SpinnerWithLanguagesSelectorFrameBinder : BindingController<Spinner, SelectorFrame<ILanguage>>
    {
        protected override void Bind()
        {
            SubscribeOnCollectionChanged(Frame.Items, UpdateItems);
            // The items are loaded before the frame's index is applied, so the frame's selection
            // overrides the blank position that UpdateItems sets.
            UpdateItems();
            SubscribeOnPropertyChanged(Frame, nameof(Frame.SelectedItemIndex), UpdateSelectedItem);
            UpdateSelectedItem();
            View.ItemSelected += UpdateSelectedItem;
        }

        void UpdateItems()
        {
            int CustomSpinnerFooterCount = Frame.Items.Count;
            string[] itemsList = new string[CustomSpinnerFooterCount];
            for (int i = 0; i < CustomSpinnerFooterCount; i++)
            {
                itemsList[i] = Frame.Items[i].DisplayText;
            }
            // A fresh adapter is created on every change instead of updating the old one. The cast
            // assumes the spinner's context is an Activity.
            var adapter = new SpinnerAdapter(itemsList, (Android.App.Activity)this.View.Context);
            View.Adapter = adapter;
            // Selecting position Count, one past the last language, starts the spinner on the
            // blank entry. For example, with three languages the real entries are 0 to 2 and
            // position 3 is blank.
            View.SetSelection(CustomSpinnerFooterCount);
        }
        void UpdateSelectedItem(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (View.SelectedItemPosition == Frame.Items.Count)
                return; //  That is a trick to show an empty line in a spinner, not to make spinner item unavailable.
            Frame.SelectedItemIndex = View.SelectedItemPosition;
        }
        void UpdateSelectedItem()
        {
            View.SetSelection(Frame.SelectedItemIndex);
        }
        protected override void Unbind()
        {
            // The base class releases the frame subscriptions first, and then the view handler is
            // detached.
            base.Unbind();
            View.ItemSelected -= UpdateSelectedItem;
        }
    }
}
