/*
 * Combines a language with a read-only lookup from translation key to text.
 */
using System.Collections.Generic;
using Beacons.Core.Languages;

namespace Beacons.Core.Servicies
{
	public interface ILanguagePack : ILanguage, IReadOnlyDictionary<TranslationKey, string>
	{
	}
}
