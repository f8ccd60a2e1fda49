/*
 * Numbered static accessors that the panels call for text such as font family names; every
 * accessor shown returns string.Empty.
 */
namespace App.Resources
{
    /// <summary>
    /// Stand-in for the table that hides this program's own strings (control names, font names,
    /// resource names, tool names and messages). The owner's rule forbids decoding them, putting
    /// plain text in their place or writing a working decoder, so every entry returns an empty
    /// string. What needs a hidden value (labels, protocol names, the certificate run, the icon's
    /// resource name) gets this empty string and stays as it is.
    /// </summary>
    internal static class StringTable
    {
        internal static string CachedString0() => string.Empty;
        internal static string CachedString3() => string.Empty;
        internal static string CachedString4() => string.Empty;
        internal static string CachedString5() => string.Empty;
        internal static string CachedString6() => string.Empty;
        internal static string CachedString7() => string.Empty;
        internal static string CachedString8() => string.Empty;
        internal static string CachedString9() => string.Empty;
        internal static string CachedString10() => string.Empty;
        internal static string CachedString11() => string.Empty;
        internal static string CachedString12() => string.Empty;
        internal static string CachedString13() => string.Empty;
        internal static string CachedString14() => string.Empty;
        internal static string CachedString15() => string.Empty;
        internal static string CachedString16() => string.Empty;
        internal static string CachedString17() => string.Empty;
        internal static string CachedString18() => string.Empty;
        internal static string CachedString19() => string.Empty;
        internal static string CachedString20() => string.Empty;
        internal static string CachedString21() => string.Empty;
        internal static string CachedString22() => string.Empty;
        internal static string CachedString23() => string.Empty;
        internal static string CachedString24() => string.Empty;
        internal static string CachedString25() => string.Empty;
        internal static string CachedString26() => string.Empty;
        internal static string CachedString27() => string.Empty;
        internal static string CachedString28() => string.Empty;
        internal static string CachedString29() => string.Empty;
        internal static string CachedString30() => string.Empty;
        internal static string CachedString31() => string.Empty;
        internal static string CachedString32() => string.Empty;
        internal static string CachedString33() => string.Empty;
        internal static string CachedString34() => string.Empty;
        internal static string CachedString35() => string.Empty;
        internal static string CachedString36() => string.Empty;
        internal static string CachedString37() => string.Empty;
        internal static string CachedString38() => string.Empty;
        internal static string CachedString39() => string.Empty;
        internal static string CachedString40() => string.Empty;
        internal static string CachedString41() => string.Empty;
        internal static string CachedString42() => string.Empty;
        internal static string CachedString43() => string.Empty;
        internal static string CachedString44() => string.Empty;
        internal static string CachedString45() => string.Empty;
        internal static string CachedString46() => string.Empty;
        internal static string CachedString47() => string.Empty;
        internal static string CachedString74() => string.Empty;
        internal static string CachedString75() => string.Empty;
        internal static string CachedString76() => string.Empty;
        internal static string CachedString77() => string.Empty;
        internal static string CachedString78() => string.Empty;
        internal static string CachedString79() => string.Empty;
        internal static string CachedString80() => string.Empty;
        internal static string CachedString81() => string.Empty;
        internal static string CachedString82() => string.Empty;
        internal static string CachedString83() => string.Empty;
        internal static string CachedString84() => string.Empty;
        internal static string CachedString85() => string.Empty;
        internal static string CachedString86() => string.Empty;
        internal static string CachedString87() => string.Empty;
        internal static string CachedString88() => string.Empty;
        internal static string CachedString89() => string.Empty;
        internal static string CachedString90() => string.Empty;
        internal static string CachedString91() => string.Empty;
        internal static string CachedString92() => string.Empty;
        internal static string CachedString93() => string.Empty;
        internal static string CachedString94() => string.Empty;
        internal static string CachedString95() => string.Empty;
        internal static string CachedString96() => string.Empty;
        internal static string CachedString97() => string.Empty;
        internal static string CachedString98() => string.Empty;
        internal static string CachedString99() => string.Empty;
        internal static string CachedString100() => string.Empty;
        internal static string CachedString101() => string.Empty;
        internal static string CachedString102() => string.Empty;
        internal static string CachedString103() => string.Empty;
        internal static string CachedString104() => string.Empty;
        internal static string CachedString105() => string.Empty;
        internal static string CachedString106() => string.Empty;
        internal static string CachedString107() => string.Empty;
        internal static string CachedString108() => string.Empty;
        internal static string CachedString109() => string.Empty;
        internal static string CachedString110() => string.Empty;
        internal static string CachedString111() => string.Empty;
        internal static string CachedString112() => string.Empty;
        internal static string CachedString113() => string.Empty;
        internal static string CachedString114() => string.Empty;
        internal static string CachedString115() => string.Empty;
        internal static string CachedString116() => string.Empty;
        internal static string CachedString117() => string.Empty;
        internal static string CachedString118() => string.Empty;
        internal static string CachedString119() => string.Empty;
        internal static string CachedString120() => string.Empty;
        internal static string CachedString121() => string.Empty;
        internal static string CachedString122() => string.Empty;
        internal static string CachedString123() => string.Empty;
        internal static string CachedString124() => string.Empty;
        internal static string CachedString125() => string.Empty;
        internal static string CachedString126() => string.Empty;
        internal static string CachedString127() => string.Empty;
        internal static string CachedString128() => string.Empty;
        internal static string CachedString129() => string.Empty;
        internal static string CachedString130() => string.Empty;
        internal static string CachedString131() => string.Empty;
        internal static string CachedString132() => string.Empty;
        internal static string CachedString133() => string.Empty;
        internal static string CachedString134() => string.Empty;
        internal static string CachedString135() => string.Empty;
        internal static string CachedString136() => string.Empty;
        internal static string CachedString137() => string.Empty;
        internal static string CachedString138() => string.Empty;
        internal static string CachedString139() => string.Empty;
        internal static string CachedString140() => string.Empty;
        internal static string CachedString141() => string.Empty;
        internal static string CachedString142() => string.Empty;
        internal static string CachedString143() => string.Empty;
        internal static string CachedString144() => string.Empty;
        internal static string CachedString145() => string.Empty;
        internal static string CachedString146() => string.Empty;
        internal static string CachedString147() => string.Empty;
        internal static string CachedString148() => string.Empty;
        internal static string CachedString149() => string.Empty;
        internal static string CachedString150() => string.Empty;
        internal static string CachedString151() => string.Empty;
    }
}
