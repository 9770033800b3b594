/*
 * A page view model whose Title is a translatable label created along with the page. The interface
 * exposes that title to code working with IMultiLanguagePageVM.
 */
using EnCore.Presentation;
using System.Diagnostics.CodeAnalysis;
using Beacons.Core.ViewModels._common;

namespace Beacons.Core.ViewModels._common
{
    public interface IMultiLanguagePageVM : IPageVM
    {
        MultiLanguageLabel Title { get; }
    }

    public class MultiLanguagePageVM : PageVM, IMultiLanguagePageVM
    {
        public MultiLanguageLabel Title { get; private set; }

        public MultiLanguagePageVM() : base()
        {
            Title = new MultiLanguageLabel();
        }
    }
}
