/*
 * Wraps one shop record as a list row, exposing its name, description and unread-message count as
 * frames the list binds to and can refresh in place.
 */
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using Models;

namespace Beacons.Core.ViewModels.ShopListPage
{
    public class ShopItemVM : ItemVM
    {
        public TextFrame ShopName { get; private set; }
        public TextFrame Description { get; private set; }
        public ShopDTO Shop { get; private set; }
        public MessagesIndicatorFrame UnreadMessages { get; private set; }

        /// <summary>
        /// Frames are created once here; later refreshes go through Update and reuse the same frame
        /// instances.
        /// </summary>
        public ShopItemVM(ShopDTO shop)
        {
            Shop = shop;
            ShopName = new TextFrame { Text = shop.Name };
            Description = new TextFrame { Text = shop.Description };
            UnreadMessages = new MessagesIndicatorFrame { Value = shop.UnreadMessages };
        }

        /// <summary>
        /// Swaps the stored record and rewrites the text of the existing name and description
        /// frames, so views bound to those instances show the new values; only these two frames are
        /// touched here.
        /// </summary>
        public void Update(ShopDTO shop)
        {
            Shop = shop;
            ShopName.Text = Shop.Name;
            Description.Text = Shop.Description;
        }
    }
}
