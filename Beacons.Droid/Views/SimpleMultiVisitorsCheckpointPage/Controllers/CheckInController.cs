/*
 * Colors the current visitor's time icon and text in the sidebar of
 * SimpleMultiVisitorsCheckpointActivity from three indicator frames of the new visitor: on time,
 * too early and too late. Bind finds both views and subscribes one handler to the Exists property
 * of each indicator. It then calls the handler once, so the views match the current state before
 * any change arrives.
 */
using Android.Widget;
using Beacons.Core.ViewModels.SimpleMultiVisitorsCheckpointPage;
using Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage;
using EnCore.Presentation;

namespace Beacons.Droid.Views.SimpleMultiVisitorsCheckpointPage.Controllers
{
    public class CheckInController : BindingController<SimpleMultiVisitorsCheckpointActivity, SimpleMultiVisitorsCheckpointPageVM>
    {
        private ImageView _timeImage;
        private TextView _timeText;

        protected override void Bind()
        {
            _timeImage = View.FindViewById<ImageView>(Resource.Id.sidebar_current_visitor_time_image);
            _timeText = View.FindViewById<TextView>(Resource.Id.sidebar_current_visitor_time_text);

            SubscribeOnPropertyChanged(Frame.NewVisitor.OnTimeIndicator, nameof(Frame.NewVisitor.OnTimeIndicator.Exists), OnTimeIndicatorsChanged);
            SubscribeOnPropertyChanged(Frame.NewVisitor.TooEarlyIndicator, nameof(Frame.NewVisitor.TooEarlyIndicator.Exists), OnTimeIndicatorsChanged);
            SubscribeOnPropertyChanged(Frame.NewVisitor.TooLateIconIndicator, nameof(Frame.NewVisitor.TooLateIconIndicator.Exists), OnTimeIndicatorsChanged);
            OnTimeIndicatorsChanged();
        }

        /// <summary>
        /// Checks the indicators in a fixed order. When more than one exists, on time wins over too
        /// early, and too early wins over too late. If none exists, the image and color keep
        /// whatever was set last.
        /// </summary>
        private void OnTimeIndicatorsChanged()
        {
            if (Frame.NewVisitor.OnTimeIndicator.Exists)
            {
                _timeImage.SetImageResource(Resource.Drawable.ic_t_check_orange_24dp);
                _timeText.SetTextColor(View.Resources.GetColor(Resource.Color.accent_orange));
            }
            else if (Frame.NewVisitor.TooEarlyIndicator.Exists)
            {
                _timeImage.SetImageResource(Resource.Drawable.ic_time_red_24dp);
                _timeText.SetTextColor(View.Resources.GetColor(Resource.Color.text_warning_orange));
            }
            else if (Frame.NewVisitor.TooLateIconIndicator.Exists)
            {
                _timeImage.SetImageResource(Resource.Drawable.ic_t_late_red_24dp);
                _timeText.SetTextColor(View.Resources.GetColor(Resource.Color.text_warning_red));
            }
        }
    }

}
