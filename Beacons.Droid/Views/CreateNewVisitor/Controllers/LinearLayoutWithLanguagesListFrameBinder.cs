/*
 * Builds one column per language item, each holding a flag image above the upper-cased language
 * code, and appends the columns to the bound LinearLayout in data-source order. The first column's
 * label starts in bg_underline_invalid as the selected one, and the rest start in
 * underline_active. Clicking a column reports its item through Frame.ItemClick, then resets every
 * label and gives the clicked label the highlight colour.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Beacons.Core.ViewModels.CreateNewVisitor;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.CreateNewVisitor.Controllers
{
    public class LinearLayoutWithLanguagesListFrameBinder : BindingController<LinearLayout, ListFrame<LanguageItemVM>>
    {
        protected override void Bind()
        {
            bool isFirst = true;
            foreach (var item in Frame.DataSource)
            {
                LinearLayout linearLayout1 = new LinearLayout(View.Context)
                {
                    Orientation = Orientation.Vertical,
                };

                ImageView imageView = new ImageView(View.Context);

                // Codes other than the four listed fall back to the en flag, while the label still
                // shows the item's own code, e.g. "es" shows the en flag above "ES".
                switch (item.Language)
                {
                    case "en":
                        imageView.SetImageResource(Resource.Drawable.en_flag_icon);
                        break;
                    case "fr":
                        imageView.SetImageResource(Resource.Drawable.fr_flag_icon);
                        break;
                    case "de":
                        imageView.SetImageResource(Resource.Drawable.de_flag_icon);
                        break;
                    case "it":
                        imageView.SetImageResource(Resource.Drawable.it_flag_icon);
                        break;
                    default:
                        imageView.SetImageResource(Resource.Drawable.en_flag_icon);
                        break;
                }
                imageView.SetPadding((int)((float)32).DpToPx(), 0, 0, 0);
                linearLayout1.AddView(imageView);

                TextView textView = new TextView(View.Context);
                textView.Text = item.Language.ToUpper();
                if (isFirst)
                {
                    textView.SetTextColor(View.Resources.GetColor(Resource.Color.bg_underline_invalid));
                }
                else
                {
                    textView.SetTextColor(View.Resources.GetColor(Resource.Color.underline_active));
                }
                textView.ApplyTypeface(Font.RobotoMedium);
                // The label is as wide as the flag's drawable plus the image's 32dp left padding.
                // With the same left padding, the centred code lines up under the flag.
                textView.SetWidth(imageView.Drawable.IntrinsicWidth + imageView.PaddingLeft + imageView.PaddingRight);
                textView.SetPadding((int)((float)32).DpToPx(), 0, 0, 0);
                textView.Gravity = GravityFlags.CenterHorizontal;
                linearLayout1.AddView(textView);

                linearLayout1.Click += (sender, e) =>
                {
                    Frame.ItemClick?.Invoke(item);

                    // The reset walks every child of View and takes child index 1 as the label.
                    // View must therefore contain only columns built here, with the image added
                    // first and the text second.
                    for (int i = 0; i < View.ChildCount; i++)
                    {
                        var viewF = View.GetChildAt(i) as LinearLayout;
                        var txtView = viewF.GetChildAt(1) as TextView;
                        txtView.SetTextColor(View.Resources.GetColor(Resource.Color.underline_active));
                    }
                    textView.SetTextColor(View.Resources.GetColor(Resource.Color.bg_underline_invalid));
                };

                View.AddView(linearLayout1);
                // Cleared after the first pass, so only the first column gets the initial
                // highlight.
                isFirst = false;
            }
        }
    }
}
