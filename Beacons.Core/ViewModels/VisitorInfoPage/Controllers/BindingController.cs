/*
 * Wires the visitor info page's buttons to the current position. Add and Remove change the
 * presented person count. Postpone and Remove-from-line act on the position and then close the
 * view. Chat opens a chat page for the position. Each working handler turns its indicator on and
 * disables its button under one rule name, does the work synchronously, then reverses both.
 * Because the work is synchronous, the busy state is set and cleared within a single call.
 */
using Beacons.Core.Languages;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.VisitorInfoPage.Controllers
{
    public class BindingController :
        EnCore.Presentation.BindingController<IVisitorInfoPageView, VisitorInfoPageVM>
    {
        /// <summary>
        /// One rule name for every button, so each ShowAndEnable releases exactly the disable set
        /// by the matching ShowButDisable.
        /// </summary>
        string _rule = "REQUEST_IN_PROCESS_RULE";

        protected override void Bind()
        {
            Frame.AddPersonButton.Execute = () =>
            {
                Frame.AddPersonLoadingIndicator.Exists = true;
                Frame.AddPersonButton.ShowButDisable(rule: _rule);

                AddPerson();

                Frame.AddPersonLoadingIndicator.Exists = false;
                Frame.AddPersonButton.ShowAndEnable(rule: _rule);
            };

            Frame.RemovePersonButton.Execute = () =>
            {
                Frame.RemovePersonLoadingIndicator.Exists = true;
                Frame.RemovePersonButton.ShowButDisable(rule: _rule);

                RemovePerson();

                Frame.RemovePersonLoadingIndicator.Exists = false;
                Frame.RemovePersonButton.ShowAndEnable(rule: _rule);
            };

            Frame.PostponeButton.Execute = () =>
            {
                Frame.PostponeButton.ShowButDisable(rule: _rule);
                Frame.PostponeLoadingIndicator.Exists = true;

                // Postpone runs before the button is restored and the view closes.
                Frame.Position.Postpone();
    
                Frame.PostponeButton.ShowAndEnable(rule: _rule);
                Frame.PostponeLoadingIndicator.Exists = false;

                // Null-conditional, so the handler still finishes when no view is attached.
                View?.Close();
            };

            Frame.RemoveFromLineButton.Execute = () =>
            {
                Frame.RemoveFromLineLoadingIndicator.Exists = true;
                Frame.RemoveFromLineButton.ShowButDisable(rule: _rule);

                Frame.Position.RemoveFromLine();

                Frame.RemoveFromLineButton.ShowAndEnable(rule: _rule);
                Frame.RemoveFromLineLoadingIndicator.Exists = false;

                View?.Close();
            };

            Frame.ChatButton.Execute = () =>
            {
                // The chat page receives the same position object this page works on.
                View?.ShowChat(new ChatPage.ChatPageVM(Frame.Position));
            };
        }

        /// <summary>
        /// Pushes the new count to the position before updating the label. For example, 2 becomes
        /// 3, and no upper limit is applied.
        /// </summary>
        void AddPerson()
        {
            var count = Frame.PresentedPersonsCount.Value;
            count++;
            Frame.Position.ChangePersonsQuantity(count);
            Frame.PresentedPersonsCount.Value = count;
        }

        void RemovePerson()
        {
            var count = Frame.PresentedPersonsCount.Value;
            // The count never drops below 1: at 1 nothing happens, while 3 becomes 2. Only a real
            // change is sent to the position.
            if (count > 1)
            {
                count--;
                Frame.Position.ChangePersonsQuantity(count);
                Frame.PresentedPersonsCount.Value = count;
            }
        }
    }
}
