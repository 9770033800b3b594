/*
 * Describes the shop list page: a title, the list of shop items, an empty-list message, logout and
 * settings buttons, and a search box, all on top of a data page that holds the downloaded shop
 * list. The frames are built once here and filled by the page's controllers.
 */
using System;
using System.Collections.Generic;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels._common;
using EnCore.Legacy;
using EnCore.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.ShopListPage
{
    public class ShopListPageVM : DataPageVM<List<ShopDTO>>
    {
        public MultiLanguageLabel Title { get; private set; }
        public ListFrame<ShopItemVM> Items { get; private set; }
        public MultiLanguageLabel EmptyDataSourceMessage { get; private set; }
        public MultiLanguageButton Logout { get; private set; }
        public MultiLanguageButton Settings { get; private set; }
        public MultiLanguageTextEditorFrame Search { get; private set; }
        /// <summary>
        /// Only code in this assembly can assign it. BatteryLevelController sets it in its Bind,
        /// and a null level passed to it stops that controller's periodic reports.
        /// </summary>
        public Action<int?> OnBatteryLowLevelChanged { get; internal set; }

        public ShopListPageVM()
        {
            Items = new ListFrame<ShopItemVM>();
            Logout = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_ShopListPage_Logout
            };
            Settings = new MultiLanguageButton
            {
                Key = TranslationKey.Monitoring_ShopListPage_Settings
            };
            Title = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_ShopListPage_Title
            };
            Search = new MultiLanguageTextEditorFrame
            {
                Key = TranslationKey.NightClubCheckpoint_Search
            };
            EmptyDataSourceMessage = new MultiLanguageLabel
            {
                Key = TranslationKey.Monitoring_ShopListPage_Empty
            };
        }
    }
}
