/*
 * Shows or hides an activity's retry layout, message and button depending on whether a loading
 * page view model is still loading or already has items. Bind registers one handler for changes of
 * the loading indicator's Exists property and of the item list's data source, then calls it once
 * so the current state is applied right away. Clicking the retry button runs the frame's retry
 * command, and Unbind detaches that click handler.
 */
using Android.Views;
using Beacons.Core.Servicies.Implementation;
using Beacons.Core.ViewModels;
using Beacons.Core.ViewModels._common;
using Beacons.Droid.Views._base;
using EnCore;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using System;
using View = Android.Views.View;

namespace Beacons.Droid.Controllers
{
    public class LoadingController<T> : BindingController<ILoadingActivity, ILoadingPageVM<T>> where T : class
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.LoadingIndicator, nameof(LoadingFrame.Exists), OnLoadingIndicatorExistsChanged);
            SubscribeOnDataSourceChanged(Frame.Items, OnLoadingIndicatorExistsChanged);

            OnLoadingIndicatorExistsChanged();
        }

        private void OnLoadingIndicatorExistsChanged()
        {
            // A layout missing any of the three retry views makes this handler do nothing.
            if (View.RetryLayout == null || View.RetryMessage == null || View.RetryButton == null)
            {
                return;
            }

            // The retry UI is hidden while loading or when at least one item is present, and shown
            // only after loading ends with a null or empty list.
            if (Frame.LoadingIndicator.Exists || (Frame.Items.DataSource != null && Frame.Items.DataSource.Count > 0))
            {
                View.RetryLayout.Visibility = ViewStates.Gone;
                View.RetryMessage.Visibility = ViewStates.Gone;
                View.RetryButton.Visibility = ViewStates.Gone;
            }
            else
            {
                View.RetryLayout.Visibility = ViewStates.Visible;
                View.RetryMessage.Visibility = ViewStates.Visible;
                View.RetryButton.Visibility = ViewStates.Visible;
                View.RetryMessage.Text = Frame.RetryButton.Text;
                // Removing before adding keeps exactly one click subscription, because this
                // handler runs on every change.
                View.RetryButton.Click -= _retryButton_Click;
                View.RetryButton.Click += _retryButton_Click;
            }
        }

        private void _retryButton_Click(object sender, EventArgs e)
        {
            // A null Execute makes the click do nothing.
            Frame.RetryButton.Execute?.Invoke();
        }

        protected override void Unbind()
        {
            if (View.RetryButton != null)
            {
                View.RetryButton.Click -= _retryButton_Click;
            }

            base.Unbind();
        }
    }
}
