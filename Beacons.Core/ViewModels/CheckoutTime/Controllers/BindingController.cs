/*
 * Routes the checkout-time choice to the next step. The certain-time button opens the
 * available-time page. The ASAP button branches on join mode: it opens a comments page when the
 * line allows user comments, and otherwise opens the phone or email entry page, or joins the line
 * directly for screen-call joins.
 */
using System;
using Beacons.Core.Extentions;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels.AvailableTime;
using Beacons.Core.ViewModels.Comments;
using Beacons.Core.ViewModels.EnterEmailPage;
using Beacons.Core.ViewModels.EnterPhoneNumber;
using ConnectionBase.Entities;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.CheckoutTime.Controllers
{
	public class BindingController : BindingController<ICheckoutTimePageView, CheckpoutTimePageVM>
	{
		private ICheckoutTimePageView _view;

		protected override void Bind()
		{
			// The view is captured when bindings are set up, and both ShowNextPage and JoinLine
			// use it.
			_view = View;
			Frame.AsapButton.Execute = OnAsapButtonClick;
			Frame.CertainTimeButton.Execute = OnCertainTimeButtonClick;
		}

		private void OnAsapButtonClick()
		{
			ShowNextPage(true);
		}

		private void OnCertainTimeButtonClick()
		{
			ShowNextPage(false);
		}

		private void ShowNextPage(Boolean asap)
		{
			if (asap)
			{
				switch (Frame.JoinMode)
				{
					// These modes have no ASAP step, so the click returns without opening
					// anything. Modes not listed also leave the switch with no action.
					case LineJoinMode.NfcCard:
					case LineJoinMode.PaperTicket:
						return;
					case LineJoinMode.Sms:
						if (Frame.Line.LineData.AppointmentAllowUserComment)
						{
							// The comments page gets the join mode, but the phone and email pages
							// below do not. All three pages get null as their last argument.
							_view?.OpenCommentsPage(new CommentsPageVM(
								Frame.Line, Frame.JoinMode, Frame.Name,
								Frame.Surname, Frame.Language,
								Frame.Visitors, Frame.ServicesIds,
								null));
						}
						else
						{
							_view?.OpenEnterPhoneNumberPage(new EnterPhoneNumberPageVM(Frame.Line,
								Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors,
								Frame.ServicesIds, null));
						}

						return;

					case LineJoinMode.Email:
						if (Frame.Line.LineData.AppointmentAllowUserComment)
						{
							_view?.OpenCommentsPage(new CommentsPageVM(
								Frame.Line, Frame.JoinMode, Frame.Name,
								Frame.Surname, Frame.Language,
								Frame.Visitors, Frame.ServicesIds,
								null));
						}
						else
						{
							_view?.OpenEnterEmailPage(new EnterEmailPageVM(Frame.Line,
								Frame.Name, Frame.Surname, Frame.Language, Frame.Visitors,
								Frame.ServicesIds, null));
						}

						return;
					case LineJoinMode.ScreenCall:
						if (Frame.Line.LineData.AppointmentAllowUserComment)
						{
							_view?.OpenCommentsPage(new CommentsPageVM(
								Frame.Line, Frame.JoinMode, Frame.Name,
								Frame.Surname, Frame.Language,
								Frame.Visitors, Frame.ServicesIds,
								null));
						}
						else
						{
							// Without a comment step, a screen-call join asks for no contact
							// details, so the line is joined right away.
							JoinLine();
						}

						return;
				}
			}
			else
			{
				_view.OpenAvailableTimePage(new AvailableTimePageVM(
					Frame.Line, Frame.JoinMode, Frame.Name, Frame.Surname, Frame.Language,
					Frame.Visitors, Frame.ServicesIds));
			}
		}

		/// <summary>
		/// Because this is async void, nothing awaits it and its errors must be caught here. The
		/// buttons are disabled during the call, and finally hides the progress message and
		/// re-enables them on both success and failure.
		/// </summary>
		private async void JoinLine()
		{
			try
			{
				_view.ShowInProgressMessage(Language.Translate(TranslationKey.NightClubCheckpoint_JoiningInProgress));

				DisableButtons();

				await Frame.Line.JoinLine(LineJoinMode.ScreenCall, Frame.Visitors, null, null,
					Frame.Language, Frame.Name, Frame.Surname, Frame.ServicesIds, null, 
					null);

				_view?.Close();
			}
			catch (InvallidStateException ex)
			{
				// Known state errors are turned into a message from their error code. Any other
				// exception is reported and shows a generic loading error.
				var message = ex.HandleErrorCodeException();

				Frame.ShowError(message);
			}
			catch (Exception ex)
			{
				ex.ReportIfNeededAndContinue(x =>
				{
					Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError));
				});
			}
			finally
			{
				_view.HideInProgressMessage();

				EnableButtons();
			}
		}

		private void DisableButtons()
		{
			Frame.AsapButton.ShowButDisable();
			Frame.CertainTimeButton.ShowButDisable();
		}

		private void EnableButtons()
		{
			Frame.AsapButton.ShowAndEnable();
			Frame.CertainTimeButton.ShowAndEnable();
		}

		private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
	}
}
