/*
 * Page model for one shop's beacon list. It keeps the shop, fills its title from the shop's name,
 * and starts with an empty item list that BeaconListController fills once the data arrives.
 */
using EnCore.Legacy;
using EnCore.Presentation.Frames;
using Models;
using System.Collections.Generic;

namespace Beacons.Core.ViewModels.BeaconListPage
{
    public class BeaconListPageVM : DataPageVM<List<BeaconDTO>>
    {
        public ListFrame<BeaconItemVM> Items { get; private set; }
        public TextFrame ShopName { get; set; }
        public ShopDTO Shop { get; private set; }

        public BeaconListPageVM(ShopDTO shop)
        {
            Shop = shop;
            Items = new ListFrame<BeaconItemVM>();
            // Shop is dereferenced here, so the constructor needs a non-null ShopDTO.
            ShopName = new TextFrame { Text = Shop.Name };
        }
    }
}
