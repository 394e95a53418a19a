/*
 * When the component starts, logs the language ID, language, region, currency code and currency
 * symbol that PreciseLocale reports.
 */
using UnityEngine;

public class PreciseLocaleText : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        Debug.Log(string.Format("LANGUAGE ID: {0} " +
        "\nLANGUAGE: {1} " +
        "\n REGION: {2} " +
        "\n CURRENCY CODE: {3} " +
        "\n CURRENCY SYMBOL: {4}",
        PreciseLocale.GetLanguageID(), PreciseLocale.GetLanguage(), PreciseLocale.GetRegion(), PreciseLocale.GetCurrencyCode(), PreciseLocale.GetCurrencySymbol()));
    }
}
