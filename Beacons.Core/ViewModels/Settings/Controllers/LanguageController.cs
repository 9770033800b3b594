/*
 * Fills the language selector from the supported languages, marks the current one, and switches
 * the app's language whenever the selection changes. Bind fills the list and sets its index before
 * subscribing, so that first assignment triggers nothing. It then applies the selection once by
 * hand.
 */
using System;
using Beacons.Core.Languages;
using EnCore.Presentation;
using Beacons.Core.Servicies;

namespace Beacons.Core.ViewModels.Settings.Controllers
{
    public class LanguageController : FrameController<SettingsPageVM>
    {
        private ILanguageService LanguageService => Service<ILanguageService>.GetInstance();
        private ILanguage _selectedLanguage;

        protected override void Bind()
        {
            UpdateLanguagesItems();
            SubscribeOnPropertyChanged(Frame.LanguageItems, nameof(Frame.LanguageItems.SelectedItemIndex), UpdateChoosenLanguage);
            UpdateChoosenLanguage();
        }

        private async void UpdateChoosenLanguage()
        {
            _selectedLanguage = Frame.LanguageItems.Items[Frame.LanguageItems.SelectedItemIndex].Value;
            await LanguageService.ChangeCurrentLanguage(_selectedLanguage);
        }

        private void UpdateLanguagesItems()
        {
            var items = new System.Collections.ObjectModel.ObservableCollection<SelectorOption<ILanguage>>();
            int index = 0;
            int currentIndex = 0;
            // Matching uses reference identity, since == on an interface type compares references.
            // Example: with en, ru and de supported and ru current, the index is 1. If none
            // matches, index 0 is selected and the first language becomes current.
            foreach (var language in LanguageService.SupportedLanguages)
            {
                if (language == LanguageService.CurrentLanguage)
                    currentIndex = index;
                items.Add(new SelectorOption<ILanguage>(language, language.Name));
                index++;
            }
            Frame.LanguageItems.Items = items;
            Frame.LanguageItems.SelectedItemIndex = currentIndex;
        }
    }
}
