/*
 * Holds the current language pack and the supported languages and switches between them
 * asynchronously. Its change event carries no arguments, so handlers read CurrentLanguage to get
 * the new value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Beacons.Core.Servicies
{
	public interface ILanguageService
	{
		ILanguagePack CurrentLanguage { get; }
		event Action CurrentLanguageChanged;
		IReadOnlyCollection<ILanguage> SupportedLanguages { get; }

		Task ChangeCurrentLanguage(ILanguage newLanguage);
	}
}
