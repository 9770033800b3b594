/*
 * Binds the comment step of joining a line. OK stays disabled while the comment is null or empty,
 * and Ignore always continues with a null comment. The line's join mode picks the next step: SMS
 * and email open a page that carries all collected visitor data plus the comment, and ScreenCall
 * joins the line directly and closes the view.
 */
using System;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.Extentions;
using ConnectionBase.Entities;

namespace Beacons.Core.ViewModels.Comments.Controllers
{
	public class BindingController : EnCore.Presentation.BindingController<ICommentsPageView, CommentsPageVM>
	{
		/// <summary>
		/// Copy of View taken in Bind and used by JoinLine across its awaits.
		/// </summary>
		ICommentsPageView _view;

		protected override void Bind()
		{
			_view = View;
			Frame.OkButton.Execute = () => ShowNextPage(false);
			Frame.IgnoreButton.Execute = () => ShowNextPage(true);
			// The OK state is evaluated again on every change to the comment text, and once right
			// away for the initial text.
			SubscribeOnPropertyChanged(Frame.Comment, nameof(Frame.Comment.Text), UpdateOkButton);
			UpdateOkButton();
		}

		private void UpdateOkButton()
		{
			if (Frame.Comment.Text.IsNullOrEmpty())
				Frame.OkButton.ShowButDisable();
			else
				Frame.OkButton.ShowAndEnable();
		}

		private void ShowNextPage(bool ignoreComment)
		{
			var comment = Frame.Comment.Text;
			if (ignoreComment)
				comment = null;

			// For any join mode other than these three cases, nothing happens.
			switch (Frame.JoinMode)
			{
				case LineJoinMode.Sms:
					View?.OpenEnterPhoneNumberPage(
						new EnterPhoneNumber.EnterPhoneNumberPageVM(Frame.Line, Frame.Name, Frame.Surname, Frame.Language, 
							Frame.Visitors, Frame.ServicesIds, Frame.TimeSlotId, comment));
					break;

				case LineJoinMode.Email:
					View?.OpenEnterEmailPage(
						new EnterEmailPage.EnterEmailPageVM(Frame.Line, Frame.Name, Frame.Surname, Frame.Language,
							Frame.Visitors, Frame.ServicesIds, Frame.TimeSlotId, comment));
					break;
				case LineJoinMode.ScreenCall:
					JoinLine(comment);
					break;
			}
		}

		void DisableButtons()
		{
			Frame.OkButton.ShowButDisable();
			Frame.IgnoreButton.ShowButDisable();
		}

		void EnableButtons()
		{
			UpdateOkButton();
			Frame.IgnoreButton.ShowAndEnable();
		}

		async void JoinLine(string comment)
		{
			try
			{
				_view.ShowInProgressMessage(Language.Translate(TranslationKey.NightClubCheckpoint_JoiningInProgress));
				DisableButtons();
				// The comment is trimmed only on this path; a null comment stays null through the
				// null-conditional.
				await Frame.Line.JoinLine(LineJoinMode.ScreenCall, Frame.Visitors, null, null, Frame.Language, Frame.Name, Frame.Surname, Frame.ServicesIds, Frame.TimeSlotId, comment?.Trim());
				_view?.Close();
			}
			catch (InvallidStateException ex)
			{
				// Errors of this type are turned into a message by HandleErrorCodeException; every
				// other exception goes through AppCenterManager, which shows a generic error.
				var errorMessage = ex.HandleErrorCodeException();
				Frame.ShowError(errorMessage);
			}
			catch (Exception ex)
			{
				AppCenterManager.ReportIfNeededAndContinue(ex, (x) => Frame.ShowError(Language.Translate(TranslationKey.Monitoring_DataLoading_UnknownError)));
			}
			finally
			{
				// Runs after success too. EnableButtons calls UpdateOkButton, so OK stays disabled
				// if the comment is empty.
				_view.HideInProgressMessage();
				EnableButtons();
			}
		}

		ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
	}
}
