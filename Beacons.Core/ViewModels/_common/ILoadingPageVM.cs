/*
 * Shape for loading list pages: a retry button, a loading indicator and a list frame of
 * reference-type items.
 */
using EnCore.Presentation;

namespace Beacons.Core.ViewModels._common
{
    public interface ILoadingPageVM<T> where T : class
    {
        MultiLanguageButton RetryButton { get; }

        EnCore.Presentation.Frames.IndicatorFrame LoadingIndicator { get; }
        EnCore.Presentation.Frames.ListFrame<T> Items { get; }
    }
}
