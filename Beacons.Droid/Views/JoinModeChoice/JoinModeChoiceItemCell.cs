/*
 * Row for one join mode. CreateContentView inflates the row layout and keeps its name TextView.
 * Bind connects that view to the item's Name frame and sets its font.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EnCore.Presentation.Bindings;
using EnCore.Presentation;
using Beacons.Core.Entities.Location;
using Beacons.Core.ViewModels.JoinModeChoice;

namespace Beacons.Droid.Views.JoinModeChoice
{
    public class JoinModeChoiceItemCell : BindableCell<JoinModeItemVM>
    {
        public JoinModeChoiceItemCell(Context context) : base(context)
        {
        }

        private TextView _name;

        public override void Bind(JoinModeItemVM viewModel, ItemPositionEnum itemPosition)
        {
            // _name is assigned only in CreateContentView, so Bind depends on that method having
            // run first.
            _name.BindFrame(viewModel.Name);
            SetupTypefaces();
        }

        private void SetupTypefaces()
        {
            _name.ApplyTypeface(Font.RobotoRegular);
        }

        public override View CreateContentView()
        {
            var content = View.Inflate(Context, Resource.Layout.join_mode_choice_item, null);

            _name = content.FindViewById<TextView>(Resource.Id.item_name_field);

            return content;
        }
    }
}
