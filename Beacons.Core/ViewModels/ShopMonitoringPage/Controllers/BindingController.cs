/*
 * Drives the shop monitoring page. On Bind it stores the shop's monitoring id, subscribes to line
 * and position updates, and keeps the page's list of line rows in step with the application's
 * current lines. Line updates add, refresh or remove rows by line id, while position updates only
 * refresh each row's person count. A scheduled ten-second action hides the loading indicator if no
 * lines arrive, and the retry button shows it again and restarts that timer. Unbind stops repeated
 * message loading on the current positions and detaches the handlers and subscriptions that Bind
 * set up.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.LineMonitoringPage;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.ShopMonitoringPage.Controllers
{
    public class BindingController: BindingController<IShopMonitoringPageView, ShopMonitoringPageVM>
    {
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
        protected override void Bind()
        {
            // Stored before subscribing so that other controllers reading the monitoring id from
            // settings see this shop.
            AppSettings.MonitoringId = Frame.Shop.MonitoringId;
            Application.SubscribeOnPositionsChanged(Frame.Shop.MonitoringId);

            Frame.Items.ItemClick = ShowLineMontoringPage;
            // The handler is attached before the subscription is requested, and lines already
            // present are rendered straight away below, so neither early nor existing data is
            // missed.
            Application.CurrentLinesUpdated += OnLinesChanged;
            SubscribeOnLinesChanged();
            if (Application.CurrentLines != null && Application.CurrentLines.Count > 0)
            {
                OnLinesChanged();
            }

            Application.PositionsUpdated += OnPositionsUpdated;
            OnPositionsUpdated();
            Frame.RetryButton.Execute = OnRetryButton;
            // Hides the loading indicator after 10000 ms whether or not lines have arrived.
            EnCore.Timer.Main.SheduleAction(StopLoadingIndicator, 10000);
        }

        private void OnPositionsUpdated()
        {
            Frame.Items.DataSource.Foreach(x => x.UpdatePositionsCount());
        }

        /// <summary>
        /// Declared async void so Bind does not wait for it; any failure is shown on the page as a
        /// translated error instead of propagating.
        /// </summary>
        private async void SubscribeOnLinesChanged()
        {
            try
            {
                await Application.SubscribeOnLinesChanged();
            }
            catch (Exception)
            {
                Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
            }
        }

        private void OnRetryButton()
        {
            Frame.LoadingIndicator.Exists = true;
            EnCore.Timer.Main.SheduleAction(StopLoadingIndicator, 10000);
        }

        private void StopLoadingIndicator()
        {
            Frame.LoadingIndicator.Exists = false;
        }

        /// <summary>
        /// Merges the current lines into the existing row collection in place rather than replacing
        /// it, so existing rows keep their identity. Example: rows for ids A and B with current
        /// lines B and C: B is updated, C is added, then A is removed, leaving B and C.
        /// </summary>
        private void OnLinesChanged()
        {
            Frame.LoadingIndicator.Exists = false;
            var currentLines = new System.Collections.Generic.List<ILine>(Application.CurrentLines);
            if(currentLines == null)
                return;

            if (Frame.Items.DataSource != null)
            {
                foreach (var line in currentLines)
                {
                    LineItemVM itemVM = Frame.Items.DataSource.FirstOrDefault(x => x.Line.LineData.Id == line.LineData.Id);

                    if (itemVM == null)
                    {
                        Frame.Items.DataSource.Add(new LineItemVM(line));
                    }
                    else
                    {
                        itemVM.Update(line);
                    }

                }

                // Iterates over a copy because rows are removed from the data source inside the
                // loop.
                var dataSource = new ObservableCollection<LineItemVM>(Frame.Items.DataSource);
                foreach (var item in dataSource)
                {
                    if (currentLines.FirstOrDefault(x => x.LineData.Id == item.Line.LineData.Id) == null)
                    {
                        Frame.Items.DataSource.Remove(item);
                    }
                }
            }
            else
            {
                // The first update, with no collection yet, builds one row per current line.
                var dataSource = new ObservableCollection<LineItemVM>(currentLines.Select(x => new LineItemVM(x)));
                Frame.Items.DataSource = dataSource;
            }
        }

        /// <summary>
        /// Makes the tapped line the application's current line before opening its page; nothing
        /// opens when no view is attached.
        /// </summary>
        private void ShowLineMontoringPage(LineItemVM itemVM)
        {
            Application.ChangeCurrentLine(itemVM.Line.LineData.Id);
            View?.ShowLinePage(new LineMonitoringPageVM(itemVM.Line.LineData));
        }

        /// <summary>
        /// Positions are copied with ToList before stopping each one's repeated message loading. A
        /// failure while unsubscribing from lines is ignored so the rest of the teardown still
        /// runs.
        /// </summary>
        protected override async void Unbind()
        {
            if (!Application.Positions.IsNullOrEmpty())
            {
                foreach (var position in Application.Positions.ToList())
                {
                    position.StopRepeatedLoadMessages();
                }
            }

            Application.CurrentLinesUpdated -= OnLinesChanged;
            try
            {
                await Application.UnSubscribeOnLines();
            }
            catch (Exception)
            {
            }
            Application.PositionsUpdated -= OnPositionsUpdated;
            Application.UnSubscribeOnPositions();
            base.Unbind();
        }
    }
}
