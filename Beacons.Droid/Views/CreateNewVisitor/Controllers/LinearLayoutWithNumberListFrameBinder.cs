/*
 * Lays out one button per number item in two horizontal rows appended to the bound LinearLayout.
 * The first four items go to the top row and any further items go to the second. The first button
 * starts in text_app as the selected one. A click reports its item through Frame.ItemClick, turns
 * every button back to black_app, and gives the clicked one text_app.
 */
using Android.Views;
using Android.Widget;
using Beacons.Core.ViewModels.CreateNewVisitor;
using EnCore.Presentation;
using EnCore.Presentation.Bindings;
using EnCore.Presentation.Frames;

namespace Beacons.Droid.Views.CreateNewVisitor.Controllers
{
    public class LinearLayoutWithNumberListFrameBinder : BindingController<LinearLayout, ListFrame<NumberItemVM>>
    {
        protected override void Bind()
        {
            LinearLayout ll1 = new LinearLayout(View.Context);
            ll1.Orientation = Orientation.Horizontal;

            LinearLayout ll2 = new LinearLayout(View.Context);
            ll2.Orientation = Orientation.Horizontal;
            for (int i = 0; i < Frame.DataSource.Count; i++)
            {
                Button button = new Button(View.Context);
                button.SetBackgroundResource(Resource.Drawable.number_button);
                button.SetTextColor(View.Resources.GetColor(Resource.Color.black_app));
                button.Gravity = GravityFlags.Center;
                button.Text = Frame.DataSource[i].Number.Text;
                button.SetTextSize(Android.Util.ComplexUnitType.Sp, 18);
                LinearLayout.LayoutParams p = new LinearLayout.LayoutParams((int)((float)58).DpToPx(), (int)((float)44).DpToPx());

                p.SetMargins(0, 0, (int)((float)16).DpToPx(), (int)((float)10).DpToPx());
                button.LayoutParameters = p;

                // Copied into a local declared inside the loop because a C# for loop shares i
                // across iterations. A click lambda capturing i would read its final value instead
                // of this item's index.
                var item = Frame.DataSource[i];

                if (i == 0)
                {
                    button.SetTextColor(View.Resources.GetColor(Resource.Color.text_app));
                }

                button.Click += (sender, e) =>
                {
                    Frame.ItemClick?.Invoke(item);

                    // Every child of View is treated as a row of buttons, so View must hold only
                    // the two rows added below.
                    for (int j = 0; j < View.ChildCount; j++)
                    {
                        LinearLayout btnLinear = View.GetChildAt(j) as LinearLayout;
                        for (int k = 0; k < btnLinear.ChildCount; k++)
                        {
                            var btn = btnLinear.GetChildAt(k) as Button;
                            btn.SetTextColor(View.Resources.GetColor(Resource.Color.black_app));
                        }
                    }

                    button.SetTextColor(View.Resources.GetColor(Resource.Color.text_app));

                };

                // With six items, indices 0 to 3 fill the first row and 4 and 5 the second. Both
                // rows are added even when the second stays empty.
                if (i < 4)
                {
                    ll1.AddView(button);
                    continue;
                }
                ll2.AddView(button);
            }
            View.AddView(ll1);
            View.AddView(ll2);
        }
    }
}
