/*
 * Drives the floating hint labels and underline colours of the four proxy text fields on the
 * settings screen. Bind first copies the view model's display text into the fields and places each
 * hint. It then hooks focus events and subscribes to hint-text and field-text changes. Unbind
 * clears the cached hint states and detaches the focus handlers. A focus change recolours the
 * underline and slides the hint only when the field is empty. A text change re-runs
 * UpdateHintsPositions, which uses _hintStates so that only a hint whose raised or lowered state
 * has actually changed gets a zero-duration slide.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Content;
using Beacons.Core;
using Beacons.Core.ViewModels.Authentication;
using Beacons.Core.ViewModels._common;
using Camera2Barcode;
using Camera2Barcode.Views;
using EnCore.Presentation;
using EnCore.Presentation.Frames;
using EnCore.SystemExtentions;
using Beacons.Core.ViewModels.Settings;
using Beacons.Droid.Views.Settings;

namespace Beacons.Droid.Views.Settings.Controllers
{
    public class HintAnimationController : BindingController<SettingsActivity, SettingsPageVM>
    {
        /// <summary>
        /// Holds, for each hint label, whether it is currently raised (true) or lowered (false), so
        /// InitMoveHint can skip hints that are already in place. It is cleared in Unbind, so the
        /// next Bind treats every hint as lowered again.
        /// </summary>
        private Dictionary<TextView, bool> _hintStates = new Dictionary<TextView, bool>();

        protected override void Bind()
        {
            // The fields are filled before the first UpdateHintsPositions call so that fields that
            // already have text get their hint raised on that pass. A null display text becomes an
            // empty field.
            View.ProxyAddressField.Text = Frame.ProxyPanel.Address.DisplayText ?? string.Empty;
            View.ProxyPortField.Text = Frame.ProxyPanel.Port.DisplayText ?? string.Empty;
            View.ProxyLoginField.Text = Frame.ProxyPanel.Login.DisplayText ?? string.Empty;
            View.ProxyPasswordField.Text = Frame.ProxyPanel.Password.DisplayText ?? string.Empty;

            // On this first pass no hint is in _hintStates yet, so each one counts as lowered, and
            // only fields that have text or focus get a slide-up.
            UpdateHintsPositions();

            View.ProxyAddressField.FocusChange += View_ProxyAddressField_FocusChange;
            View.ProxyPortField.FocusChange += View_ProxyPortField_FocusChange;
            View.ProxyLoginField.FocusChange += View_ProxyLoginField_FocusChange;
            View.ProxyPasswordField.FocusChange += View_ProxyPasswordField_FocusChange;

            SubscribeOnPropertyChanged(Frame.ProxyPanel.Address, nameof(Frame.ProxyPanel.Address.Hint), OnProxyAddressHintTextChanged);
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Port, nameof(Frame.ProxyPanel.Port.Hint), OnProxyPortHintTextChanged);
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Login, nameof(Frame.ProxyPanel.Login.Hint), OnProxyLoginHintTextChanged);
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Password, nameof(Frame.ProxyPanel.Password.Hint), OnProxyPasswordHintTextChanged);

            // Each hint handler is called once by hand so that the labels show the current hint
            // text before any change notification arrives.
            OnProxyAddressHintTextChanged();
            OnProxyPortHintTextChanged();
            OnProxyLoginHintTextChanged();
            OnProxyPasswordHintTextChanged();

            // A text change on any one field re-evaluates all four hints. The _hintStates check
            // keeps the unchanged ones from animating again.
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Address, nameof(Frame.ProxyPanel.Address.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Port, nameof(Frame.ProxyPanel.Port.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Login, nameof(Frame.ProxyPanel.Login.Text), UpdateHintsPositions);
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Password, nameof(Frame.ProxyPanel.Password.Text), UpdateHintsPositions);
        }

        private void OnProxyAddressHintTextChanged()
        {
            View.ProxyAddressHint.Text = Frame.ProxyPanel.Address.Hint;
        }

        private void OnProxyPortHintTextChanged()
        {
            View.ProxyPortHint.Text = Frame.ProxyPanel.Port.Hint;
        }

        private void OnProxyLoginHintTextChanged()
        {
            View.ProxyLoginHint.Text = Frame.ProxyPanel.Login.Hint;
        }

        private void OnProxyPasswordHintTextChanged()
        {
            View.ProxyPasswordHint.Text = Frame.ProxyPanel.Password.Hint;
        }

        /// <summary>
        /// Each focus handler recolours the underline first and then slides the hint, using the
        /// layout ids of that field's underline, edit field and hint.
        /// </summary>
        private void View_ProxyAddressField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.login_proxy_address_underline, e.HasFocus);
            MoveHint(Resource.Id.proxy_address_field, Resource.Id.proxy_address_hint, e.HasFocus);
        }

        private void View_ProxyPortField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.login_proxy_port_underline, e.HasFocus);
            MoveHint(Resource.Id.proxy_port_field, Resource.Id.proxy_port_hint, e.HasFocus);
        }

        private void View_ProxyLoginField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.login_proxy_login_underline, e.HasFocus);
            MoveHint(Resource.Id.proxy_login_field, Resource.Id.proxy_login_hint, e.HasFocus);
        }

        private void View_ProxyPasswordField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            UpdateUnderline(Resource.Id.login_proxy_password_underline, e.HasFocus);
            MoveHint(Resource.Id.proxy_password_field, Resource.Id.proxy_password_hint, e.HasFocus);
        }

        /// <summary>
        /// The colour is chosen in priority order: isInvalidField selects red regardless of focus,
        /// and otherwise focus selects the focused or plain underline colour. The resource is
        /// resolved through ContextCompat and applied as a solid ColorDrawable background.
        /// </summary>
        private void UpdateUnderline(int underlineId, bool hasFocus, bool isInvalidField = false)
        {
            // Any exception is swallowed, for example when the underline id is missing and
            // FindViewById returns null, so the focus handler still goes on to MoveHint.
            try
            {
                var underline = View.FindViewById<View>(underlineId);
                int colorId;
                if (isInvalidField)
                {
                    colorId = Resource.Color.red;
                }
                else
                {
                    colorId = hasFocus ? Resource.Color.font_underline_color_focused : Resource.Color.font_underline_color;
                }
                var colorRes = new Android.Graphics.Color(ContextCompat.GetColor(View.BaseContext, colorId));
                underline.Background = new ColorDrawable(colorRes);
            }
            catch (Exception)
            { }
        }

        private void UpdateHintsPositions()
        {
            InitMoveHint(View.ProxyAddressField, View.ProxyAddressHint);
            InitMoveHint(View.ProxyPortField, View.ProxyPortHint);
            InitMoveHint(View.ProxyLoginField, View.ProxyLoginHint);
            InitMoveHint(View.ProxyPasswordField, View.ProxyPasswordHint);
        }

        private void InitMoveHint(AndroidX.AppCompat.Widget.AppCompatEditText textField, TextView hint)
        {
            // A hint seen for the first time is treated as lowered (false).
            var isFramIsSetted = _hintStates.GetOrAdd(hint, key => false);

            // A hint should be raised when its field has text or has focus. For example, an empty
            // but focused field gives true, so a cached false leads to storing true and sliding
            // up.
            var isTextSet = !textField.Text.IsNullOrEmpty() || textField.IsFocused;
            // When the desired state matches the cached one, no animation is started, so repeated
            // text notifications do not replay slides.
            if (isTextSet == isFramIsSetted)
            {
                return;
            }

            _hintStates[hint] = isTextSet;

            if (isTextSet)
            {
                Animation animSlideUp = AnimationUtils.LoadAnimation(View, Resource.Animation.slide_up);
                // A zero duration moves the hint without a visible transition. This pass only
                // corrects placement, while MoveHint uses the animation's own duration for
                // user-driven focus changes.
                animSlideUp.Duration = 0;
                hint.StartAnimation(animSlideUp);
            }
            else
            {
                Animation animSlideDown = AnimationUtils.LoadAnimation(View, Resource.Animation.slide_down);
                animSlideDown.Duration = 0;
                hint.StartAnimation(animSlideDown);
            }
        }

        /// <summary>
        /// A field that has text keeps its hint where it is whatever the focus, so only empty
        /// fields slide their hint up on focus and down on blur.
        /// </summary>
        private void MoveHint(int textFieldId, int hintId, bool hasFocus)
        {
            if (!View.FindViewById<TextView>(textFieldId).Text.IsNullOrEmpty())
            {
                return;
            }

            var hint = View.FindViewById<View>(hintId);

            var anim = AnimationUtils.LoadAnimation(View, hasFocus ? Resource.Animation.slide_up : Resource.Animation.slide_down);
            hint.StartAnimation(anim);
        }

        /// <summary>
        /// The cache is cleared before detaching the handlers so that a later Bind recomputes every
        /// hint from scratch. The base unbind runs last.
        /// </summary>
        protected override void Unbind()
        {
            _hintStates.Clear();

            View.ProxyAddressField.FocusChange -= View_ProxyAddressField_FocusChange;
            View.ProxyPortField.FocusChange -= View_ProxyPortField_FocusChange;
            View.ProxyLoginField.FocusChange -= View_ProxyLoginField_FocusChange;
            View.ProxyPasswordField.FocusChange -= View_ProxyPasswordField_FocusChange;

            base.Unbind();
        }
    }
}
