/*
 * Advances this checkpoint's queue by one step, among positions on its line and checkout. It
 * finishes service for the first position in ServiceStarted; if there is none and nobody is
 * currently called, it calls the in-line position with the smallest WaitingTimeToCall. A failure
 * of either action shows a generic unknown-error message instead of propagating.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using EnCore.Presentation;
using System;
using System.Linq;

namespace Beacons.Core.ViewModels.CheckpointMonitoringPage.Controllers
{
    public class FlickButtonController : BindingController<ICheckpointMonitoringPageView, CheckpointMonitoringPageVM>
    {
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;

        protected override void Bind()
        {
        }

        private void FinishServiceOrCallNext()
        {
            var positions = Application.Positions.Where(x => x.PositionData.LineId.ToString() == Frame.CheckpointData.LineId && x.PositionData.CheckoutId == Frame.CheckpointData.Id).ToList();
            if (positions != null)
            {
                // Finishing takes priority, and only the first position found in service is
                // finished per call.
                var serviceStartedPosition = positions.FirstOrDefault(x => x.PositionData.PositionState == PositionState.ServiceStarted);

                if (serviceStartedPosition != null)
                {
                    try
                    {
                        serviceStartedPosition.FinishService(Frame.CheckpointData.Id);
                    }
                    catch (Exception)
                    {
                        Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
                    }
                }
                else
                {
                    // Calling is skipped while any position is in a called state, including after
                    // extra time.
                    if (!positions.Any(x => x.PositionData.PositionState == PositionState.CalledToCheckPoint || x.PositionData.PositionState == PositionState.CalledToCheckPointAfterExtraTime))
                    {
                        // Positions are ordered before filtering; e.g. with waiting times 5, 2 and
                        // 9 where only the 5 and the 9 are in line, the 5 is called.
                        var positionToCall = positions.OrderBy(x => x.PositionData.WaitingTimeToCall)
                                                      .FirstOrDefault(x => x.PositionData.PositionState == PositionState.InLine || x.PositionData.PositionState == PositionState.InLineExtraTime);
                        if (positionToCall != null)
                        {
                            try
                            {
                                positionToCall.Call(Frame.CheckpointData.Id);
                            }
                            catch (Exception)
                            {
                                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
                            }
                        }
                    }
                }
            }
        }
    }
}
