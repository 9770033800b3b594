/*
 * Drives the login page. On bind it initializes the device service, fills the language selector,
 * wires the settings and login commands, and calls Application.TryLoginBySid at once. Login strips
 * whitespace from the URL and login fields and saves them with the device id into AppSettings. It
 * then sends the credentials through Application.Login and opens the shop list on success. LoadOn
 * and LoadOff wrap each attempt, locking the input frames while the indicator shows. Failures
 * become translated error messages, and a network failure offers Login itself as the retry action.
 */
using System;
using EnCore;
using Beacons.Core.Common;
using System.Net.Http;
using EnCore.Presentation;
using Beacons.Core.ViewModels.ShopListPage;
using Beacons.Core.Servicies;
using Beacons.Core.Languages;
using Beacons.Core.ViewModels.Settings;
using System.Collections.ObjectModel;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation.Frames;
using Models;
using Beacons.Core.Models;
using System.Text.RegularExpressions;

namespace Beacons.Core.ViewModels.LoginPage.Controllers
{
	[RunsAfterAll]
	public class LoginPageController : BindingController<ILoginPageView, LoginPageVM>
	{
		/// <summary>
		/// Language last picked in the selector. Login sends its Key as the request language, and
		/// Bind sets it once through UpdateChoosenLanguage before any login can run.
		/// </summary>
		private ILanguage _selectedLanguage;

		protected override void Bind()
		{
			DeviceService.Initialize();
			// Items must exist before the subscription and the first UpdateChoosenLanguage, which
			// indexes into Items with SelectedItemIndex.
			UpdateLanguagesItems();
			SubscribeOnPropertyChanged(Frame.LanguageItems, nameof(Frame.LanguageItems.SelectedItemIndex), UpdateChoosenLanguage);
			UpdateChoosenLanguage();

			Frame.ShowSettings.Execute = ShowSettings;
			Frame.LoginButton.Execute = Login;
			TryLoginBySid();
		}

		private void ShowSettings()
		{
			View?.ShowSettingsPage(new SettingsPageVM());
		}

		/// <summary>
		/// Reads the selected option and switches the app language. It runs at bind and on every
		/// SelectedItemIndex change.
		/// </summary>
		private async void UpdateChoosenLanguage()
		{
			_selectedLanguage = Frame.LanguageItems.Items[Frame.LanguageItems.SelectedItemIndex].Value;
			await LanguageService.ChangeCurrentLanguage(_selectedLanguage);
		}

		/// <summary>
		/// Adds one option per supported language and records the index of the one equal to
		/// CurrentLanguage. With languages [A, B, C] and current B, the index is 1. If none
		/// matches, index 0 is selected.
		/// </summary>
		private void UpdateLanguagesItems()
		{
			var options = new ObservableCollection<SelectorOption<ILanguage>>();
			int i = 0;
			int current = 0;
			foreach (var language in LanguageService.SupportedLanguages)
			{
				if (language == LanguageService.CurrentLanguage)
				{
					current = i;
				}
				options.Add(new SelectorOption<ILanguage>(language, language.Name));
				i++;
			}
			Frame.LanguageItems.Items = options;
			Frame.LanguageItems.SelectedItemIndex = current;
		}

		/// <summary>
		/// A false result leaves the page as it is. Any exception shows the wrong-SID message, and
		/// the loading state is cleared in both cases.
		/// </summary>
		private void TryLoginBySid()
		{
			LoadOn();
			try
			{
				if(Application.TryLoginBySid())
				{
                    Frame.ServerUrl.Text = AppSettings.Url;
					ShowShopListPage();
                } 
			}
			catch
			{
				Frame.ShowError(LanguagePackExtentionMessage.Translate(LanguageService.CurrentLanguage, TranslationKey.LoginPage_WrongSID));
			}
			LoadOff();
		}

		private ILanguageService LanguageService
		{
			get { return Service<ILanguageService>.GetInstance(); }
		}

		private IMonitoringApi Api
		{
			get { return Service<IMonitoringApi>.GetInstance(); }
		}

		private IDeviceService DeviceService
		{
			get { return Service<IDeviceService>.GetInstance(); }
		}

		/// <summary>
		/// An empty URL or login returns silently, before any loading state is shown.
		/// </summary>
		private async void Login()
		{
            if (Frame.ServerUrl.Text.IsNullOrEmpty() ||
                Frame.Login.Text.IsNullOrEmpty() )
            {
                return;
            }

            try
            {			    
                string deviceId = DeviceService.DeviceId;
			    if (string.IsNullOrEmpty(deviceId))
			    {
				    // This throw reaches the outer catch, which only initializes the device
				    // service again. No message is shown, and LoadOn has not yet run.
				    throw new Exception("No permission for read phone state");
			    }

				Frame.ServerUrl.Text = Regex.Replace(Frame.ServerUrl.Text ?? "", @"\s+", "");
				Frame.Login.Text = Regex.Replace(Frame.Login.Text ?? "", @"\s+", "");
			    LoadOn();

                // These settings are saved before the request, so they persist even when login
                // fails.
                AppSettings.InstallationId = deviceId;
                AppSettings.Url = Frame.ServerUrl.Text;
			    AppSettings.Login = Frame.Login.Text;
			   
			    try
			    {
				    if(!IsValidFields())
				    {
					    throw new Exception("Поля ввода не заполнены!");
				    }

				    // Token is read from AppSettings as stored; this method does not set it.
				    await Application.Login(new UserLoginDTO
				    {

					    Email = Frame.Login.Text,
					    Password = Frame.Password.Text,
					    Token = AppSettings.Token,
					    Udid = deviceId,
					    Language = _selectedLanguage.Key.ToString()
				    });
				// The code after await may resume off the UI thread, so navigation is sent back to
				// it.
				RunOnUIThread(ShowShopListPage);
			    }
			    catch (ProxyServerException)
			    {
				    Frame.ShowError(LanguagePackExtentionMessage.Translate(LanguageService.CurrentLanguage, TranslationKey.Monitoring_LoginPage_ProxyError));
			    }
			    catch (HttpRequestException)
			    {
				    string message = LanguagePackExtentionMessage.Translate(LanguageService.CurrentLanguage, TranslationKey.Monitoring_LoginPage_FailedToReachTheServer);
				    string retryHint = LanguagePackExtentionMessage.Translate(LanguageService.CurrentLanguage, TranslationKey.Monitoring_Error_Retry);
				    string cancelHint = LanguagePackExtentionMessage.Translate(LanguageService.CurrentLanguage, TranslationKey.Monitoring_Error_Cansel);
				    // Login as the retry callback reruns the whole flow, including reading the
				    // device id and fields again.
				    Frame.ShowError(message, (Action)null, Login, retryHint, cancelHint);
			    }
			    catch (Exception)
			    {
				    // Also catches the IsValidFields exception above, so empty fields show the
				    // wrong-login text too.
				    Frame.ShowError(LanguagePackExtentionMessage.Translate(LanguageService.CurrentLanguage, TranslationKey.Monitoring_LoginPage_WrongLogin));
			    }
			    finally
			    {
				    LoadOff();
			    }
            } 
            catch (Exception)
            {
				DeviceService.Initialize();
            }            
            
        }

		private bool IsValidFields()
		{
			return Frame.ServerUrl.Text.IsNullOrEmpty()== false && Frame.Login.Text.IsNullOrEmpty()==false;
		}

		private void ShowShopListPage()
		{
			View.ShowShopListPage(new ShopListPageVM());
		}


		/// <summary>
		/// ShowButDisable keeps the four frames visible but locked. LoadOff reverses exactly these
		/// frames and the indicator.
		/// </summary>
		private void LoadOn()
		{
			Frame.LoadingIndicator.Exists = true;
			Frame.Login.ShowButDisable();
			Frame.LoginButton.ShowButDisable();
			Frame.Password.ShowButDisable();
			Frame.ServerUrl.ShowButDisable();
		}

		private void LoadOff()
		{
			Frame.LoadingIndicator.Exists = false;
			Frame.Login.ShowAndEnable();
			Frame.LoginButton.ShowAndEnable();
			Frame.Password.ShowAndEnable();
			Frame.ServerUrl.ShowAndEnable();
		}
	}
}
