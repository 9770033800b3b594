/*
 * Eleven language keys, each named by a two-letter code.
 */
namespace Beacons.Core.Languages
{
    public enum LanguageKey
    {
        En,
        Fr,
        Ru,
        Cs,
        Pl,
        Sk,
        Ua,
        Ro,
        De,
        Hu,
        Hr
    }
}
