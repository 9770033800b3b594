/*
 * Lets a vendor answer a request by picking a delay from immediately up to 25 minutes. Each button
 * sends either an accept or a refuse, depending on the page's availability type, with the delay in
 * seconds. The view closes afterwards whatever the outcome. A timer started in Bind refuses with a
 * five-minute delay and closes the view if no button is pressed within 30 seconds. The shared
 * _anyReaction flag is what stops that timer.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Languages;
using Beacons.Core.Models;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.SelectCheckpoint;
using EnCore.Presentation;
using static Beacons.Core.Extentions.AppCenterManager;

namespace Beacons.Core.ViewModels.SelectAvailabilityDuration.Controllers
{
    public class BindingController : EnCore.Presentation.BindingController<ISelectAvailabilityDurationPageView, SelectAvailabilityDurationPageVM>
    {
        /// <summary>
        /// Set by the first button press and checked once by NoReactionTimer; it is never reset.
        /// </summary>
        bool _anyReaction;
        protected override void Bind()
        {
            Frame.ImmediatelyButton.Execute = ()=> OnIntervalClick(Frame.ImmediatelyButton, 0);
            Frame.OneMinuteButton.Execute = ()=> OnIntervalClick(Frame.OneMinuteButton, 1);
            Frame.ThreeMinutesButton.Execute = ()=> OnIntervalClick(Frame.ThreeMinutesButton, 3);
            Frame.FiveMinutesButton.Execute = ()=> OnIntervalClick(Frame.FiveMinutesButton, 5);
            Frame.TenMinutesButton.Execute = ()=> OnIntervalClick(Frame.TenMinutesButton, 10);
            Frame.FifteenMinutesButton.Execute = ()=> OnIntervalClick(Frame.FifteenMinutesButton, 15);
            Frame.TwentyMinutesButton.Execute = ()=> OnIntervalClick(Frame.TwentyMinutesButton, 20);
            Frame.TwentyFiveMinutesButton.Execute =()=> OnIntervalClick(Frame.TwentyFiveMinutesButton, 25);
            NoReactionTimer();
        }

        /// <summary>
        /// The minutes value is converted to seconds before sending. For example, 3 becomes 180 and
        /// 0 stays 0.
        /// </summary>
        private async void OnIntervalClick(Beacons.Core.ViewModels._common.LoadingMultiLanguageButtonFrame button, int minitesValue)
        {
            try
            {
                _anyReaction = true;
                button.LoadingIndicator.Exists = true;
                // Every button is disabled while the request runs, so a second delay can't be sent
                // alongside it.
                DisableButtons();
                if (Frame.AvailabilityType == AvailabilityType.ImComing)
                {
                    await Application.VendorAccepts(Frame.Position.StoreId.ToString(), Frame.Position.LineId.ToString(), Frame.CheckpointId, (int)TimeSpan.FromMinutes(minitesValue).TotalSeconds);
                    // For a delay over one minute on a position not identified as the mobile app,
                    // the checkpoint selection page opens for that position. The return still runs
                    // finally, so this view is closed after the new page is shown.
                    if (minitesValue > 1 && Frame.Position.PositionIdentity != PositionIdentity.MobileApp)
                    {
                        var position = Application.Positions.FirstOrDefault(x => x.PositionData.PositionId == Frame.Position.PositionId);
                        if (position != null)
                        {
                            View.ShowSelectCheckpoints(new SelectCheckpointPageVM(position.ForceNearToCheckpoint));
                            return;
                        }
                    }
                }
                else
                {
                    await Application.VendorRefuses(Frame.Position.StoreId.ToString(), Frame.Position.LineId.ToString(), Frame.CheckpointId, (int)TimeSpan.FromMinutes(minitesValue).TotalSeconds);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported and swallowed, and the finally block still closes the view.
                ex.ReportIfNeededAndContinue();
            }
            finally
            {
                button.LoadingIndicator.Exists = false;
				EnableButtons();
                View.Close();
            }
        }

		void DisableButtons()
		{
			// The immediate button is disabled, and later re-enabled, only for the ImComing type.
			if (Frame.AvailabilityType == AvailabilityType.ImComing)
				Frame.ImmediatelyButton.ShowButDisable();
			Frame.OneMinuteButton.ShowButDisable();
			Frame.ThreeMinutesButton.ShowButDisable();
			Frame.FiveMinutesButton.ShowButDisable();
			Frame.TenMinutesButton.ShowButDisable();
			Frame.TwentyMinutesButton.ShowButDisable();
			Frame.FifteenMinutesButton.ShowButDisable();
            Frame.TwentyFiveMinutesButton.ShowButDisable();
        }
		void EnableButtons()
		{
			if (Frame.AvailabilityType == AvailabilityType.ImComing)
				Frame.ImmediatelyButton.ShowAndEnable();
			Frame.OneMinuteButton.ShowAndEnable();
			Frame.ThreeMinutesButton.ShowAndEnable();
			Frame.FiveMinutesButton.ShowAndEnable();
			Frame.TenMinutesButton.ShowAndEnable();
			Frame.TwentyMinutesButton.ShowAndEnable();
			Frame.FifteenMinutesButton.ShowAndEnable();
            Frame.TwentyFiveMinutesButton.ShowAndEnable();
        }

		async void NoReactionTimer()
        {
            // Waits 30 seconds with no cancellation. The check below still runs if a click already
            // closed the view, and then does nothing.
            await Task.Delay(30 * 1000);
            if (!_anyReaction)
            {
                try
                {
                    // The automatic refusal always uses a five-minute delay, that is 300 seconds.
                    await Application.VendorRefuses(Frame.Position.StoreId.ToString(), Frame.Position.LineId.ToString(), Frame.CheckpointId, (int)TimeSpan.FromMinutes(5).TotalSeconds);
                }
                catch (Exception ex)
                {
                    ex.ReportIfNeededAndContinue();
                }
                finally
				{
					View.Close();
				}
            }
        }

		private ILanguagePack Language
		{
			get { return System.Service<ILanguageService>.GetInstance().CurrentLanguage; }
		}
	}
}
