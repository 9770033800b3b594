/*
 * Renders the row for the "nullCheckpoint" type key as a single text view. CreateContentView
 * caches the view, and Bind attaches the item's NobodyText frame to it and reapplies the medium
 * font each time.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using EnCore.Presentation;
using Beacons.Core.ViewModels.LineMonitoringPage;

namespace Beacons.Droid.Views.LineMonitoringPage
{
	public class NullCheckpointCell : BindableCell<NullCheckpointItemVM>
	{
		private TextView _text;

		public NullCheckpointCell(Context context) : base(context)
		{
		}

		public override void Bind(NullCheckpointItemVM viewModel, ItemPositionEnum itemPosition)
		{
			this._text.BindFrame(viewModel.NobodyText);
			SetupTypefaces();
		}

		private void SetupTypefaces()
		{
			this._text.ApplyTypeface(Font.RobotoMedium);
		}

		public override View CreateContentView()
		{
			var itemView = View.Inflate(this.Context, Resource.Layout.null_checkpoint_cell, null);
			_text = itemView.FindViewById<TextView>(Resource.Id.nobody_checkpoint_text);
			return itemView;
		}
	}
}
