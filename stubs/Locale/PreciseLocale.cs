// Stand-in for the PreciseLocale plug-in, which asks the device for its locale: this reads the
// current culture instead.
using System.Globalization;

public static class PreciseLocale
{
    static RegionInfo Region()
    {
        CultureInfo.CurrentCulture.ClearCachedData();
        return RegionInfo.CurrentRegion;
    }

    public static string GetLanguageID() => CultureInfo.CurrentCulture.Name;
    public static string GetLanguage() => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    public static string GetRegion() => Region().TwoLetterISORegionName;
    public static string GetCurrencyCode() => Region().ISOCurrencySymbol;
    public static string GetCurrencySymbol() => Region().CurrencySymbol;
}
