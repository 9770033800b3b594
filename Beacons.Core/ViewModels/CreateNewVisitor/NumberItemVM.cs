/*
 * List item showing one visitor count as text; the new-visitor controller parses that text back
 * into a number when the item is clicked.
 */
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Core.ViewModels.CreateNewVisitor
{
    public class NumberItemVM : ItemVM
    {
        public TextFrame Number { get; private set; }

        public NumberItemVM(int number)
        {
            Number = new TextFrame
            {
                Text = number.ToString()
            };
        }
    }
}
