/*
 * Colours the four code dividers light red while the view model's WrongCode frame is in the
 * Warning state, and with the normal divider colour in any other state. Bind subscribes to changes
 * of that frame's State and then applies the current state once, so the colours are right before
 * the first change arrives.
 */
using EnCore;
using EnCore.Presentation;
using Beacons.Core.ViewModels.EnterVisitorCodePage;

namespace Beacons.Droid.Views.EnterVisitorCodePage.Controllers
{
	[RunsAfterAll]
	public class DividerColorController : BindingController<EnterVisitorCodeActivity, EnterVisitorCodePageVM>
	{
		protected override void Bind()
		{
			SubscribeOnPropertyChanged(Frame.WrongCode, nameof(Frame.WrongCode.State), OnWrongCodeStateChanged);
			OnWrongCodeStateChanged();
		}

		void OnWrongCodeStateChanged()
		{
			if (Frame.WrongCode.State == FrameState.Warning)
			{
				View.FirstDivider.SetBackgroundColor(View.GetColorSafety(Resource.Color.light_red));
				View.SecondDivider.SetBackgroundColor(View.GetColorSafety(Resource.Color.light_red));
				View.ThirdDivider.SetBackgroundColor(View.GetColorSafety(Resource.Color.light_red));
				View.FourthDivider.SetBackgroundColor(View.GetColorSafety(Resource.Color.light_red));
			}
			else
			{
				View.FirstDivider.SetBackgroundColor(View.GetColorSafety(Resource.Color.divider_color));
				View.SecondDivider.SetBackgroundColor(View.GetColorSafety(Resource.Color.divider_color));
				View.ThirdDivider.SetBackgroundColor(View.GetColorSafety(Resource.Color.divider_color));
				View.FourthDivider.SetBackgroundColor(View.GetColorSafety(Resource.Color.divider_color));
			}
		}
	}
}
