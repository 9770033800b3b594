/*
 * Renders the row used for any list item whose type key matches no other cell: a text and a
 * progress bar layout. CreateContentView caches both views, and Bind attaches the item's frames to
 * them.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using EnCore.Presentation;
using Beacons.Core.ViewModels.LineMonitoringPage;

namespace Beacons.Droid.Views.LineMonitoringPage
{
	public class NobodyCustomerCell : BindableCell<NobodyCustomerItemVM>
	{
		private TextView _text;
		private RelativeLayout _progressBarLayout;

		public NobodyCustomerCell(Context context) : base(context)
		{
		}

		public override void Bind(NobodyCustomerItemVM viewModel, ItemPositionEnum itemPosition)
		{
			this._text.BindFrame(viewModel.NobodyText);
			this._progressBarLayout.BindFrame(viewModel.LoadBar);
			SetupTypefaces();
		}

		private void SetupTypefaces()
		{
			// Medium weight, unlike the regular body text of the checkpoint and customer rows.
			this._text.ApplyTypeface(Font.RobotoMedium);
		}

		public override View CreateContentView()
		{
			var itemView = View.Inflate(this.Context, Resource.Layout.nobody_customer_cell, null);
			_text = itemView.FindViewById<TextView>(Resource.Id.customer_text);
			_progressBarLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.progress_bar_layout);
			return itemView;
		}
	}
}
