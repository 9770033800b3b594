/*
 * Animates the visitor-code entry screen between two states. In the split state the four code
 * layouts move apart, the numeric layout slides in and shows, the hint fades out and the root
 * background fades in. The joined state reverses each of those moves and makes the codes list
 * scrollable again. Bind puts the views at their start offsets and then splits at once; after
 * that, each click on the container or the header toggles the state. _inProcess is set before
 * every batch of animations and cleared on the UI thread when all of them finish, so clicks during
 * an animation are ignored.
 */
using System;
using System.Threading.Tasks;
using Beacons.Core.ViewModels.EnterVisitorCodePage;
using Android.OS;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Droid.Views.EnterVisitorCodePage.Controllers
{
	[RunsAfterAll]
	public class CodeTextViewsPositionsController : BindingController<EnterVisitorCodeActivity, EnterVisitorCodePageVM>
	{
		/// <summary>
		/// True from the start of a split or join until its combined animation task completes; the
		/// click handler checks it first.
		/// </summary>
		bool _inProcess;
		Android.Views.View _backgroundView;
		/// <summary>
		/// Sets start positions directly, without animation; the hint shares the first layout's
		/// initial offset.
		/// </summary>
		protected override void Bind()
		{
			View.CodeHint.TranslationX = View.Resources.GetDimension(Resource.Dimension.FirstLayoutInitialTranslationX);
			View.FirstLayout.TranslationX = View.Resources.GetDimension(Resource.Dimension.FirstLayoutInitialTranslationX);
			View.SecondLayout.TranslationX = View.Resources.GetDimension(Resource.Dimension.SecondLayoutInitialTranslationXEarning);
			View.ThirdLayout.TranslationX = View.Resources.GetDimension(Resource.Dimension.ThirdLayoutInitialTranslationXEarning);
			View.FourthLayout.TranslationX = View.Resources.GetDimension(Resource.Dimension.ForthLayoutInitialTranslationXEarning);
			// Starts the numeric layout 350 dp below its place; SplitCodeViews then moves it by
			// -350 and shows it.
			View.NumericLayout.TranslationY = 350f.DpToPx();
			_backgroundView = View.FindViewById<Android.Views.View>(Resource.Id.root);
			View.ContainerLayout.Click += ContainerLayout_Click;
			View.HeaderView.Click += ContainerLayout_Click;
			// Runs the split at once, so the screen opens split, with scrolling of the codes list
			// locked.
			SplitCodeViews();
		}

		void ContainerLayout_Click(object sender, System.EventArgs e)
		{
			if (_inProcess)
			{
				return;
			}

			// The current state is read from the first layout's position. Both sides are truncated
			// to int, so sub-pixel differences vanish: 120.4 and 120.9 both become 120. A position
			// that matches neither dimension, such as one mid-animation, gives the click no
			// effect.
			if ((int)View.FirstLayout.TranslationX == (int)View.Resources.GetDimension(Resource.Dimension.FirstLayoutInitialTranslationX))
			{
				SplitCodeViews();
			}
			else if ((int)View.FirstLayout.TranslationX == (int)View.Resources.GetDimension(Resource.Dimension.FirstLayoutInitialTranslationXEarning))
			{
				JoinCodeViews();
			}
		}

		private void MakeScrollable(bool scrollable) {
			// The layout manager is null until RecyclerViewController has set one, or when it has
			// another type; in that case nothing changes.
			var _layoutManager = View?.CodesRecyclerView?.GetLayoutManager() as RecyclerViewController.CustomStaggeredGridLayoutManager;
			if (_layoutManager != null) {
				if (!scrollable)
				{
					// Scrolls back to the first item before locking, so the list is not frozen
					// part-way down.
					_layoutManager.ScrollToPositionWithOffset(0, 0);
				}
				_layoutManager.IsScrollable = scrollable;
			}
		}

		void SplitCodeViews()
		{
			_inProcess = true;
			MakeScrollable(false);
			// Dimensions are read in pixels and converted to dp for the move helpers;
			// JoinCodeViews passes the same distances negated.
			var fistLayoutTransition = View.FirstLayout.MoveHorizontalAsync(View.Resources.GetDimension(Resource.Dimension.FirstLayoutTranslationXEarning).PxToDp());
			var secondLayoutTransition = View.SecondLayout.MoveHorizontalAsync(View.Resources.GetDimension(Resource.Dimension.SecondLayoutTranslationXEarning).PxToDp());
			var thirdLayoutTransition = View.ThirdLayout.MoveHorizontalAsync(View.Resources.GetDimension(Resource.Dimension.ThirdLayoutTranslationXEarning).PxToDp());
			var forthLayoutTransition = View.FourthLayout.MoveHorizontalAsync(View.Resources.GetDimension(Resource.Dimension.ForthLayoutTranslationXEarning).PxToDp());
			var numericLayoutTransition = View.NumericLayout.MoveVerticalAndShowAsync(-350);
			var hintFade = View.CodeHint.AlphaAsync(0);
			var bgFade = _backgroundView.AlphaAsync(1f);
			// The continuation runs on the scheduler of the calling thread's synchronization
			// context, so the flag and the hint change on that thread only after every animation
			// has finished.
			Task.WhenAll(fistLayoutTransition,
				secondLayoutTransition,
				thirdLayoutTransition,
				forthLayoutTransition,
				numericLayoutTransition,
				hintFade,
				bgFade)
					.ContinueWith(task =>
					{
						_inProcess = false;
						// The controller's View can be gone by the time the animations end; then
						// only the flag is reset.
						if (View == null)
						{
							return;
						}

						// The hint is hidden only after its fade to 0 has completed.
						View.CodeHint.Visibility = Android.Views.ViewStates.Gone;
					}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		void JoinCodeViews()
		{
			_inProcess = true;
			// The hint is made visible before it fades in, but only when the first code field is
			// empty.
			if (View.FirstTextView.Text.IsNullOrEmpty())
			{
				View.CodeHint.Visibility = Android.Views.ViewStates.Visible;
			}
			// Asks the view model to clear the entered code before the views rejoin.
			Frame.ClearCode();
			MakeScrollable(true);
			var fistLayoutTransition = View.FirstLayout.MoveHorizontalAsync(-View.Resources.GetDimension(Resource.Dimension.FirstLayoutTranslationXEarning).PxToDp());
			var secondLayoutTransition = View.SecondLayout.MoveHorizontalAsync(-View.Resources.GetDimension(Resource.Dimension.SecondLayoutTranslationXEarning).PxToDp());
			var thirdLayoutTransition = View.ThirdLayout.MoveHorizontalAsync(-View.Resources.GetDimension(Resource.Dimension.ThirdLayoutTranslationXEarning).PxToDp());
			var forthLayoutTransition = View.FourthLayout.MoveHorizontalAsync(-View.Resources.GetDimension(Resource.Dimension.ForthLayoutTranslationXEarning).PxToDp());
			var numericLayoutTransition = View.NumericLayout.MoveVerticalAndHideAsync(350);
			var hintFade = View.CodeHint.AlphaAsync(1);
			var bgFade = _backgroundView.AlphaAsync(0);
			Task.WhenAll(fistLayoutTransition,
				secondLayoutTransition,
				thirdLayoutTransition,
				forthLayoutTransition,
				numericLayoutTransition,
				hintFade,
				bgFade)
					.ContinueWith(task => { _inProcess = false; }, TaskScheduler.FromCurrentSynchronizationContext());
		}

		protected override void Unbind()
		{
			// Detaches the handler from both views before the base unbinding.
			View.ContainerLayout.Click -= ContainerLayout_Click;
			View.HeaderView.Click -= ContainerLayout_Click;
			base.Unbind();
		}
	}
}
