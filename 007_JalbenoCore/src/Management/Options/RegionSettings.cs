/*
 * Plain regional settings: a Land value for Bundesland, a country record, and the currency symbol,
 * ISO code and name, which are kept as independent strings with no cross-checks.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    /// Beinhaltet regionale Einstellungen, wie Bundesland, Land, Währung
    /// </summary>
    public class RegionSettings
    {
        public Land Bundesland { get; set; }
        public ts_DataCountry Country { get; set; }

        public string CurrencySymbol { get; set; }

        public string CurrencyISOCode { get; set; }

        public string CurrencyName { get; set; }
    }
}
