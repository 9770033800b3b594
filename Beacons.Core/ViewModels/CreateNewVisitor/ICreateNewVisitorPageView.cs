/*
 * Lets the create-visitor view model drive its view: start voice recognition for name or surname,
 * focus the name field, open phone, email, services, join-mode, comments, checkout-time or
 * available-time pages, close, and show or hide a progress message.
 */
namespace Beacons.Core.ViewModels.CreateNewVisitor
{
    public interface ICreateNewVisitorPageView
    {
        void OpenEnterPhoneNumberPage(EnterPhoneNumber.EnterPhoneNumberPageVM viewModel);

        void StartVoiceRecognitionOfName();

        void StartVoiceRecognitionOfSurname();

        void RequestFocusForName();

        void OpenServicesChoicePage(ServicesChoice.ServicesChoicePageVM viewModel);

        void OpenJoinModeChoicePage(JoinModeChoice.JoinModeChoicePageVM viewModel);

        void OpenCommentsPage(Comments.CommentsPageVM viewModel);

        void Close();

        void ShowInProgressMessage(string message);

        void HideInProgressMessage();

        void OpenEnterEmailPage(EnterEmailPage.EnterEmailPageVM viewModel);

        void OpenCheckoutTimePage(CheckoutTime.CheckpoutTimePageVM viewModel);

        void OpenAvailableTimePage(AvailableTime.AvailableTimePageVM viewModel);
    }
}
