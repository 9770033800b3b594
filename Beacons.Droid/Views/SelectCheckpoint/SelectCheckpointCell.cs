/*
 * Row for one checkpoint in a selection list. The name TextView in the inflated layout is cached
 * when the view is created, then bound to the item's Name frame and given the regular font on each
 * Bind.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using EnCore.Presentation.Bindings;
using EnCore.Presentation;
using Beacons.Core.Entities.Location;
using Beacons.Core.ViewModels.SelectCheckpoint;
using Beacons.Core.ViewModels.CheckpointCommentFolder;

namespace Beacons.Droid.Views.SelectCheckpoint
{
    public class SelectCheckpointCell : BindableCell<CheckpointItemVM>
    {
        public SelectCheckpointCell(Context context) : base(context)
        {
        }

        private TextView _name;
      

        public override void Bind(CheckpointItemVM viewModel, ItemPositionEnum itemPosition)
        {
            // Relies on CreateContentView having set _name. The typeface is reapplied every time a
            // row is bound.
            _name.BindFrame(viewModel.Name);
            SetupTypefaces();
        }


        private void SetupTypefaces()
        {
           _name.ApplyTypeface(Font.RobotoRegular);
        }

        public override View CreateContentView()
        {
           
            var content = View.Inflate(Context, Resource.Layout.select_checkpoint_with_comment_item, null);


            _name = content.FindViewById<TextView>(Resource.Id.item_name_field);

            return content;
        }
    }
}
