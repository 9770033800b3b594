/*
 * List item carrying one language code, which the new-visitor controller reads when the item is
 * clicked.
 */
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.CreateNewVisitor
{
    public class LanguageItemVM : ItemVM
    {
        public string Language { get; private set; }

        public LanguageItemVM(string language)
        {
            Language = language;
        }
    }
}
