/*
 * Copies a multi-language button frame's Text into a TextView at bind and again on each Text
 * change.
 */
using Android.Widget;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation;

namespace Beacons.Droid.Binders
{
    public class TextViewWithMultiLanguageButtonBinder : BindingController<TextView, MultiLanguageButton>
    {
        protected override void Bind()
        {
            UpdateText();
            SubscribeOnPropertyChanged(Frame, nameof(Frame.Text), UpdateText);
        }

        void UpdateText()
        {
            View.Text = Frame.Text;
        }
    }
}
