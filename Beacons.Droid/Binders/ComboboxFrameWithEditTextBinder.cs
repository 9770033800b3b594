/*
 * Shows a combobox frame as a read-only AppCompatEditText that opens a popup menu of option
 * descriptions when it gains focus. Bind hooks focus and attach events and refreshes the field
 * whenever the frame's Text or Active property changes. Choosing a menu item writes the matching
 * option index back to the frame. Either a choice or a dismissal ends in Unsubscribe, which clears
 * focus and tears down the popup so that the next focus gain can build a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Text;
using AndroidX.AppCompat.Widget;
using EnCore; 
using EnCore.IOC;
using EnCore.Presentation; 

namespace Beacons.Droid.Binders
{
    [RunsAfterAll]
    public class ComboboxFrameWithEditTextBinder : BindingController<AndroidX.AppCompat.Widget.AppCompatEditText, Core.ViewModels._common.ComboboxFrame>
    {
        PopupMenu _popupMenu;

        protected override void Bind()
        { 
            // With no input type the field takes no typed text and serves only as the trigger for
            // the popup.
            View.InputType = InputTypes.Null; 
            View.FocusChange += View_FocusChange;
            View.ViewAttachedToWindow += View_ViewAttachedToWindow;
            SubscribeOnPropertyChanged(Frame, "Text", UpdateViewText);
            SubscribeOnPropertyChanged(Frame, "Active", OnInputActivationChanged);
            UpdateViewText();
        }

        void View_ViewAttachedToWindow(object sender, Android.Views.View.ViewAttachedToWindowEventArgs e)
        {
            // Posting defers the refresh to the view's message queue, so it runs after the attach
            // has finished rather than inside the event.
            View.Post(()=>UpdateViewText());
        }

        void UpdateViewText()
        {
            if (View == null)
                return;
            View.Text = Frame.DisplayText;
        }

        void OnInputActivationChanged()
        {
            // When the input is activated with nothing selected but options available, the first
            // option becomes the default. For example, index -1 with three options becomes 0. An
            // empty option list leaves the index unchanged.
            if (Frame.SelectedValueIndex < 0 && Frame.Options.Count > 0) {
                Frame.SelectedValueIndex = 0;
            }
            UpdateViewText();
        }

        void View_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                if ((sender as Android.Views.View).Enabled)
                {
                    // A popup that is still open blocks a second one from being stacked on top
                    // when focus toggles again.
                    if (_popupMenu != null)
                        return;
                    var contextThemeWrapper = new AndroidX.AppCompat.View.ContextThemeWrapper(View.Context, Resource.Style.CustomPopupThemeOverlay);
                    _popupMenu = new PopupMenu(contextThemeWrapper, View);
                    // Options may be null, in which case the popup opens with no items. Items are
                    // added in option order, one per description.
                    new List<String>(Frame.Options?.Select(x => x.Description) ?? Enumerable.Empty<String>()).ForEach((item) => _popupMenu.Menu.Add(CharSequence.ArrayFromStringArray(new String[] { item })[0]));
                    _popupMenu.MenuItemClick += OnItemSelected;
                    _popupMenu.DismissEvent += OnDismissed;
                    _popupMenu.Show();
                }
            }
        }

        void OnDismissed(object sender, PopupMenu.DismissEventArgs e)
        {
             Unsubscribe();
        }

        void OnItemSelected(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            // The selected item is matched back to an option by its title text, so options that
            // share a description always resolve to the earliest of them.
            Frame.SelectedValueIndex = Frame.Options.IndexOf(Frame.Options.ToList().Find(x => x.Description == e.Item.TitleFormatted.ToString()));
            Unsubscribe(); 
        } 

        /// <summary>
        /// Both the item-click and dismiss paths call this, and Unbind calls it too, so the null
        /// check on the popup keeps repeated calls harmless. Clearing focus on the UI thread is
        /// what lets the next tap regain focus and reopen the menu.
        /// </summary>
        void Unsubscribe()
        { 
            RunOnUIThread(() => {
                if (View == null)
                    return;
                View.ClearFocus();
            });

            if (_popupMenu == null)
                return;

            _popupMenu.MenuItemClick -= OnItemSelected;
            _popupMenu.DismissEvent -= OnDismissed;
            _popupMenu ?.Dispose();
            _popupMenu = null;
        }

        /// <summary>
        /// View handlers are detached and any open popup is closed before the base class releases
        /// the frame subscriptions.
        /// </summary>
        protected override void Unbind()
        {
            View.ViewAttachedToWindow -= View_ViewAttachedToWindow;
            View.FocusChange -= View_FocusChange;
            
            Unsubscribe();

            base.Unbind();
        }
    }
}
