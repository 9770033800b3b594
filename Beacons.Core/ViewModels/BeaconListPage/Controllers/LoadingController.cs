/*
 * Supplies the data for the beacon list page. It downloads the beacons of the page's shop through
 * the API, and any failure is rethrown as an exception carrying the translated load-error text. It
 * also provides the translated message for when there is no network connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Models;

namespace Beacons.Core.ViewModels.BeaconListPage.Controllers
{
    public class LoadingController : EnCore.Legacy.DataPageLoadController<BeaconListPageVM, List<BeaconDTO>>
    {
        protected override async Task<List<BeaconDTO>> DownloadData()
        {
            try
            {
                // The request cannot be cancelled, and the result is copied into a List so that it
                // matches the page's data type.
                return (await Api.Request(x => x.GetBeaconList(Frame.Shop.Id), System.Threading.CancellationToken.None)).ToList();
            }
            catch
            {
                // Any failure is replaced by an exception whose message is the translated
                // load-error text, not the original exception's message.
                throw new Exception(Language.Translate(TranslationKey.Monitoring_DataLoading_LoadDataError));
            }
        }

        protected override string NoNetworkConnectionError => Language.Translate(TranslationKey.Monitoring_DataLoading_NoNetworkConnectionError);

        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
    }
}
