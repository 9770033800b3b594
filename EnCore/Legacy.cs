/*
 * A page model for data fetched when the page is bound, and the controller that fetches it.
 * DataPageLoadController binds to the page frame alongside any view. On Bind it points the error
 * panel's retry command at Load and starts a load. Load hides the panel, shows the indicator and
 * awaits DownloadData. It stores the result only while the controller is still bound, shows an
 * error text on failure, and hides the indicator in every case.
 */
using global::System;
using global::System.Net.Http;
using global::System.Threading.Tasks;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace EnCore.Legacy
{
    /// <summary> A page whose data is downloaded when it is bound. </summary>
    public interface IDataPageVM : IPageVM
    {
        IndicatorFrame DataLoadingIndicator { get; }

        DataLoadErrorPanelFrame DataLoadErrorPanel { get; }
    }

    public class DataLoadErrorPanelFrame : Frame
    {
        public DataLoadErrorPanelFrame()
        {
            // Starts hidden. Load shows it only after a failed download.
            Hide();
        }

        public TextFrame ErrorMessage { get; } = new TextFrame();

        public CommandFrame RetryCommand { get; } = new CommandFrame();
    }

    public class DataPageVM<T> : PageVM, IDataPageVM
    {
        public ValueFrame<T> Data { get; } = new ValueFrame<T>();

        public IndicatorFrame DataLoadingIndicator { get; } = new IndicatorFrame();

        public DataLoadErrorPanelFrame DataLoadErrorPanel { get; } = new DataLoadErrorPanelFrame();
    }

    /// <summary>
    /// Downloads the page's data on Bind: shows the loading indicator, then either sets Data.Value
    /// or shows the error panel, whose retry command downloads again.
    /// </summary>
    public abstract class DataPageLoadController<TPage, TData> : BindingController<object, TPage> where TPage : DataPageVM<TData>
    {
        /// <summary>
        /// Cleared on Unbind, so a download that finishes afterwards does not write Data.
        /// </summary>
        bool _bound;

        protected abstract Task<TData> DownloadData();

        protected virtual string NoNetworkConnectionError => "No network connection";

        protected override void Bind()
        {
            _bound = true;
            // Replaces any earlier Execute. Unbind sets it to null, so retry then does nothing.
            Frame.DataLoadErrorPanel.RetryCommand.Execute = () => Load();
            Load();
        }

        protected override void Unbind()
        {
            _bound = false;
            Frame.DataLoadErrorPanel.RetryCommand.Execute = null;
            base.Unbind();
        }

        /// <summary>
        /// async void is used because nothing awaits Load. Every exception from DownloadData is
        /// caught inside, so none escapes to the caller.
        /// </summary>
        async void Load()
        {
            // Captured before the await, so the rest of the load works on this page.
            var page = Frame;
            page.DataLoadErrorPanel.Hide();
            page.DataLoadingIndicator.Exists = true;
            try
            {
                var data = await DownloadData();
                if (_bound)
                    page.Data.Value = data;
            }
            catch (Exception ex)
            {
                // Any HttpRequestException in the chain gives the fixed network text. Other errors
                // show their own message.
                page.DataLoadErrorPanel.ErrorMessage.Text = IsNetworkError(ex) ? NoNetworkConnectionError : ex.Message;
                page.DataLoadErrorPanel.ShowAndEnable();
            }
            finally
            {
                // Runs after success, after failure, and also when the controller was unbound
                // during the download.
                page.DataLoadingIndicator.Exists = false;
            }
        }

        static bool IsNetworkError(Exception ex)
        {
            // Walks the InnerException chain. For example, an exception wrapping an
            // HttpRequestException counts as a network error.
            for (; ex != null; ex = ex.InnerException)
                if (ex is HttpRequestException)
                    return true;
            return false;
        }
    }
}
