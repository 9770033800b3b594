/*
 * Page holding only a title and a message, both set as connection block-page translation keys,
 * with no buttons, actions or changing state.
 */
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.ConnectionBlockPage
{
    public class ConnectionBlockPageVM : PageVM
    {
        #region Properties

        /// <summary>
        /// Getter-only, so these labels cannot be replaced after construction.
        /// </summary>
        public MultiLanguageLabel Title { get; }
        public MultiLanguageLabel Message { get; }

        #endregion

        public ConnectionBlockPageVM()
        {
            Title = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_BlockPage_Connection_Title
            };

            Message = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_BlockPage_Connection_Message
            };
        }
    }
}
