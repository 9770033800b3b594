/*
 * Mirrors the proxy checkbox and the four proxy fields into AppSettings as the user edits them.
 * Bind runs the checkbox handler once after subscribing, so the panel's visibility and the stored
 * flag match the starting state. The field handlers run only on later edits.
 */
using System;
using System.Text.RegularExpressions;
using EnCore.Presentation;
using EnCore.SystemExtentions;

namespace Beacons.Core.ViewModels.Settings.Controllers
{
    public class ProxyController : FrameController<SettingsPageVM>
    {
        protected override void Bind()
        {
            SubscribeOnPropertyChanged(Frame.UseProxyCheckBox, nameof(Frame.UseProxyCheckBox.Checked), OnUseProxyStateChanged);
            OnUseProxyStateChanged();
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Address, nameof(Frame.ProxyPanel.Address.Text), OnProxyAddressChanged);
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Port, nameof(Frame.ProxyPanel.Port.Text), OnProxyPortChanged);
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Login, nameof(Frame.ProxyPanel.Login.Text), OnProxyLoginChanged);
            SubscribeOnPropertyChanged(Frame.ProxyPanel.Password, nameof(Frame.ProxyPanel.Password.Text), OnProxyPasswordChanged);
        }

        private void OnProxyAddressChanged()
        {
            // All whitespace is removed and null is taken as empty, so " my host " is stored as
            // "myhost". The stripped value goes only to AppSettings; the editor keeps the text as
            // typed.
            AppSettings.ProxyAddress = Regex.Replace(Frame.ProxyPanel.Address.Text ?? "", @"\s+", "");
        }

        private void OnProxyPortChanged()
        {
            AppSettings.ProxyPort = Regex.Replace(Frame.ProxyPanel.Port.Text ?? "", @"\s+", "");
        }

        private void OnProxyLoginChanged()
        {
            AppSettings.ProxyLogin = Regex.Replace(Frame.ProxyPanel.Login.Text ?? "", @"\s+", "");
        }

        private void OnProxyPasswordChanged()
        {
            AppSettings.ProxyPassword = Regex.Replace(Frame.ProxyPanel.Password.Text ?? "", @"\s+", "");
        }

        private void OnUseProxyStateChanged()
        {
            // The branch reads Checked.Value, so Checked must hold a value. The stored flag uses
            // GetValueOrDefault, which maps null to false.
            if (Frame.UseProxyCheckBox.Checked.Value)
                Frame.ProxyPanel.ShowAndEnable();
            else
                Frame.ProxyPanel.Hide();
            AppSettings.UseProxy = Frame.UseProxyCheckBox.Checked.GetValueOrDefault();
        }
    }
}
