/*
 * Lists the language packs available to the program, one instance each, in a shared static array.
 */
namespace Beacons.Core.Languages
{
    public static class LanguageSettings
    {
        public static LanguagePack[] LanguagePacks = new LanguagePack[] {
            new EnglishLanguagePack(),
            new FrenchLanguagePack(),
            new RussianLanguagePack(),
        };
    }
}
