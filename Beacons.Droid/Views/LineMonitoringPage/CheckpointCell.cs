/*
 * Renders one checkpoint row of the line monitoring list. CreateContentView inflates the
 * checkpoint layout and caches its child views in fields. Bind then attaches the item's name,
 * status and management frames to those views, so it works only after CreateContentView has run.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EnCore.Presentation;
using Java.Lang;
using Beacons.Core.Models;
using Beacons.Core.ViewModels.LineMonitoringPage;
using System;
using Object = Java.Lang.Object;

namespace Beacons.Droid.Views.LineMonitoringPage
{
	public class CheckpointCell : BindableCell<CheckpointItemVM>
	{
		private TextView _name;
		private TextView _status;
		private RelativeLayout _eyeClickArea;
		private ImageView _eye;

		/// <summary>
		/// Set again on every Bind, so it always holds the item currently shown in this cell.
		/// </summary>
		private CheckpointItemVM _viewModel;

		public CheckpointCell(Context context) : base(context)
		{
		}

		public override void Bind(CheckpointItemVM viewModel, ItemPositionEnum itemPosition)
		{
			this._viewModel = viewModel;
			_name.BindFrame(_viewModel.Name);
			_status.BindFrame(_viewModel.Status);
			// The management frame is bound to the click area around the eye, not to the eye
			// image; the image is set by CheckpointStateBindingController.
			_eyeClickArea.BindFrame(_viewModel.ShowCheckpointManagement);
			SetupTypefaces();
		}

		private void SetupTypefaces()
		{
			this._name.ApplyTypeface(Font.RobotoRegular);
			this._status.ApplyTypeface(Font.RobotoRegular);
		}

		public override View CreateContentView()
		{
			var itemView = View.Inflate(this.Context, Resource.Layout.checkpoint_item_cell, null);
			_name = itemView.FindViewById<TextView>(Resource.Id.check_point_title);
			_status = itemView.FindViewById<TextView>(Resource.Id.status);
			_eyeClickArea = itemView.FindViewById<RelativeLayout>(Resource.Id.eye_click_area);
			_eye = itemView.FindViewById<ImageView>(Resource.Id.eye);
			return itemView;
		}
	}
}
