// Stand-in for the PreciseLocale plug-in: the device's language, region and currency, read from .NET's
// CultureInfo and RegionInfo (a machine with no locale set reads as en-US).
using System.Globalization;

public static class PreciseLocale
{
    static CultureInfo Culture
    {
        get
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            return string.IsNullOrEmpty(culture.Name) ? CultureInfo.GetCultureInfo("en-US") : culture;
        }
    }

    static RegionInfo Region
    {
        get
        {
            try { return new RegionInfo(Culture.Name); }
            catch (System.ArgumentException) { return new RegionInfo("US"); }
        }
    }

    public static string GetLanguageID() { return Culture.Name.Replace('-', '_'); }

    public static string GetLanguage() { return Culture.TwoLetterISOLanguageName; }

    public static string GetRegion() { return Region.TwoLetterISORegionName; }

    public static string GetCurrencyCode() { return Region.ISOCurrencySymbol; }

    public static string GetCurrencySymbol() { return Region.CurrencySymbol; }
}
