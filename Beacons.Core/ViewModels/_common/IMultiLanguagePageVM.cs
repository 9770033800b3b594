/*
 * Extends the page view model contract with a multi-language title label.
 */
using EnCore.Presentation;
using EnCore.Presentation.Bindings;

namespace Beacons.Core.ViewModels._common
{
    public interface IMultiLanguagePageVM : EnCore.Presentation.IPageVM
    {
        MultiLanguageLabel Title { get; }
    }
}
