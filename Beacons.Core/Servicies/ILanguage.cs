/*
 * Describes a selectable language by its key and display name.
 */
using Beacons.Core.Languages;

namespace Beacons.Core.Servicies
{
	public interface ILanguage
	{
		LanguageKey Key { get; }
		string Name { get; }

	}
}
