/*
 * Holds the login page frames: title, URL, login and password editors, login button, loading
 * indicator, language selector with its hint, and a settings command. The constructor prefills the
 * URL from AppSettings.Url and falls back to a built-in address when that setting is null or
 * reading it throws. It prefills the login from AppSettings.Login. The commands and language
 * options start empty and are filled by LoginPageController.
 */
using EnCore;
using EnCore.Presentation;
using Beacons.Core.ViewModels._common;
using EnCore.Presentation.Frames;
using Beacons.Core.Servicies;
using Beacons.Core.Languages;

namespace Beacons.Core.ViewModels.LoginPage
{
	[RunsAfterAll]
	public class LoginPageVM : PageVM
    {
		public MultiLanguageLabel Title { get; private set; }

        public MultiLanguageTextEditorFrame ServerUrl { get; private set; }
		public MultiLanguageTextEditorFrame Login { get; private set; }
		public MultiLanguageTextEditorFrame Password { get; private set; }
		public MultiLanguageButton LoginButton { get; private set; }
		public IndicatorFrame LoadingIndicator { get; private set; }
		public SelectorFrame<ILanguage> LanguageItems { get; private set; }
		public MultiLanguageLabel LanguageHint { get; private set; }
		public CommandFrame ShowSettings { get; private set; }

		public LoginPageVM()
        {
			Title = new MultiLanguageLabel { Key = TranslationKey.Login_Title };
			// Default server address, used when no URL is saved or the saved one cannot be read.
			string zalveLixServer = "https://admin.queueserver.example";

			ServerUrl = new MultiLanguageTextEditorFrame
			{
				Key = TranslationKey.Monitoring_LoginPage_ServerUrl,
			};
			try
			{
				if (AppSettings.Url != null)
				{
					ServerUrl.Text = AppSettings.Url;
				}
				else
				{
					ServerUrl.Text = zalveLixServer;
				}
			}
			catch
			{
				ServerUrl.Text = zalveLixServer;
			}
			
			// This AppSettings read is outside the try above, so only the URL read has the
			// fallback.
			Login = new MultiLanguageTextEditorFrame
			{
				Key = TranslationKey.Monitoring_LoginPage_LoginHint,
				Text = AppSettings.Login
			};
			Password = new MultiLanguageTextEditorFrame
			{
				Key = TranslationKey.Monitoring_LoginPage_PasswordHint,
			};
			LoginButton = new MultiLanguageButton { Key = TranslationKey.Monitoring_LoginPage_LoginButton };
			LoadingIndicator = new IndicatorFrame { Exists = false };
			LanguageItems = new SelectorFrame<ILanguage>();
			LanguageHint = new MultiLanguageLabel { Key = TranslationKey.Monitoring_LoginPage_Language };
			ShowSettings = new CommandFrame();
		}
	}
}
