/*
 * Loads the shop list for the page from the API and returns it as a List. Translations go through
 * the current language on every access, so error texts follow a language change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels.ShopListPage;
using EnCore;
using EnCore.Legacy;
using EnCore.Presentation;
using Models;
using Beacons.Core.Servicies;

namespace Beacons.Core.ViewModels.ShopListPage.Controllers
{
    [RunsBeforeAll]
    public class LoadingController : DataPageLoadController<ShopListPageVM, List<ShopDTO>>
    {
        private ILanguagePack Language => Service<ILanguageService>.GetInstance().CurrentLanguage;
                
        protected override async Task<List<ShopDTO>> DownloadData()
        {
            try
            {
                var data = await Api.Request(x => x.GetShopList());
                return data.ToList();
            }
            catch (Exception)
            {
                // Any failure of the request is replaced by an exception that carries only the
                // translated load error. Callers see that message, not the original cause.
                throw new Exception(Language.Translate(TranslationKey.Monitoring_DataLoading_LoadDataError));
            }
        }

        protected override string NoNetworkConnectionError =>
            Language.Translate(TranslationKey.Monitoring_DataLoading_NoNetworkConnectionError);
    }
}
