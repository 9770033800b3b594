/*
 * Keeps an ImageView's flag image in step with a frame that holds a language key. Bind paints the
 * image for the current value right away, then subscribes so each later change of the frame's
 * value paints it again. The mapping from key to drawable is a fixed switch, so adding a language
 * means adding a case here as well as a flag drawable.
 */
using Android.Widget;
using Beacons.Core.Languages;
using EnCore.Presentation;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Binders
{
    public class ImageViewWithValueLangaugeKeyBinder : BindingController<ImageView, ValueFrame<LanguageKey>>
    {
        protected override void Bind()
        {
            // Run once before subscribing so the image is right from the start, not only after the
            // first change.
            OnLanguageChanged();
            SubscribeOnValueChanged(Frame, OnLanguageChanged);
        }
        void OnLanguageChanged()
        {
            // A binding with no view has nothing to paint, so it just returns.
            if (View == null)
            {
                return;
            }
            switch (Frame.Value)
            {
                case LanguageKey.Cs: View.SetImageResource(Resource.Drawable.flag_czech); break;
                case LanguageKey.En: View.SetImageResource(Resource.Drawable.flag_en); break;
                case LanguageKey.Pl: View.SetImageResource(Resource.Drawable.flag_pl); break;
                case LanguageKey.Ru: View.SetImageResource(Resource.Drawable.flag_ru); break;
                case LanguageKey.Sk: View.SetImageResource(Resource.Drawable.flag_slovakia); break;
                case LanguageKey.Ua: View.SetImageResource(Resource.Drawable.flag_ua); break;
                case LanguageKey.Ro: View.SetImageResource(Resource.Drawable.flag_rom); break;
                case LanguageKey.De: View.SetImageResource(Resource.Drawable.flag_de); break;
                case LanguageKey.Hu: View.SetImageResource(Resource.Drawable.flag_hun); break;
                case LanguageKey.Hr: View.SetImageResource(Resource.Drawable.flag_hr); break;
                // Any key without its own case gets the same Czech flag as Cs.
                default: View.SetImageResource(Resource.Drawable.flag_czech); break;
            }
        }
    }
}
