using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The legacy layer's shared state: the connection the loaders use, the master-data cache and the security
    /// context of the current user. The program sets <see cref="aktConnection"/> at start (from ConnectionInfo).
    /// </summary>
    public static class ts_evt
    {
        private static TsDBA s_connection;

        /// <summary>The current connection. Setting it (again) makes table and column names be read anew.</summary>
        public static TsDBA aktConnection
        {
            get => s_connection;
            set
            {
                s_connection = value;
                value?.ClearSchema();
            }
        }

        public static DataCache DataCache { get; } = new DataCache();

        /// <summary>Calendar and stage lookups over the master-data cache.</summary>
        public static BasicCache BasicCache { get; } = new BasicCache();

        public static ts_Security Security { get; set; } = new ts_Security();

        /// <summary>The compatibility mode documents are written in (the communication settings' choice).</summary>
        public static string DocumentCompatibilityModeId { get; set; } = "Office97To2003CompatibilityMode";

        /// <summary>The folder document templates are stored under (the communication settings' TemplatePath).</summary>
        public static string TemplatePath { get; set; }

        /// <summary>The font of printed tables (a new font on each read, see DefaultReportFonts).</summary>
        public static System.Drawing.Font DefaultFontTable => DefaultReportFonts.DefaultTableFont;

        /// <summary>Whether a confirmed contract date whose cast starts at another time (same day) counts as changed (the contract settings' choice).</summary>
        public static bool ConsiderStartTimeOfContractDatesOnToDoChecking { get; set; }

        /// <summary>The month up to which the settlements have been received (global setting LohnExport/VerrechnungsErhaltenBis).</summary>
        public static System.DateTime VerrechnungsErhaltenBis => ts_DataSetting_C.GetGlobalSetting("LohnExport", nameof(VerrechnungsErhaltenBis), System.DateTime.MinValue);

        /// <summary>
        /// The owner-group module a licensed product covers. Only Dispo names a module of its own; every other
        /// product (the Jalbeno editions, the API, fees, AAC, payment files) covers none.
        /// </summary>
        public static ts_Module ConvertProductToModule(JalbenoProduct product)
            => product == JalbenoProduct.Dispo ? ts_Module.Dispo : ts_Module.None;

        /// <summary>
        /// The house currency, in which amounts without a currency of their own are kept: the currency of the current
        /// culture's region (of Germany, the product's home, when the culture names no region).
        /// </summary>
        private static System.Globalization.RegionInfo HouseRegion
        {
            get
            {
                var culture = System.Globalization.CultureInfo.CurrentCulture;
                try { return new System.Globalization.RegionInfo(culture.IsNeutralCulture || culture.Name.Length == 0 ? "de-DE" : culture.Name); }
                catch (System.ArgumentException) { return new System.Globalization.RegionInfo("de-DE"); }
            }
        }

        /// <summary>The house's country: the Countries row of the current culture's region (a new row of that code when the table has none).</summary>
        public static Personal.ts_DataCountry Country
            => System.Linq.Enumerable.FirstOrDefault(DataCache.GetMasterDataList<Personal.ts_DataCountry_C, Personal.ts_DataCountry>(), n => n.TwoLetterCode == HouseRegion.TwoLetterISORegionName)
               ?? new Personal.ts_DataCountry { TwoLetterCode = HouseRegion.TwoLetterISORegionName };

        public static string CurrencyName => HouseRegion.CurrencyNativeName;
        public static string CurrencySymbol => HouseRegion.CurrencySymbol;
        public static string CurrencyISOCode => HouseRegion.ISOCurrencySymbol;

        /// <summary>The font family of printed documents (as the report fonts).</summary>
        public static string DefaultFontFamily => "Arial";
        /// <summary>The normal text font of printed documents.</summary>
        public static System.Drawing.Font DefaultFont => new System.Drawing.Font(DefaultFontFamily, 10f);

        /// <summary>Empties the master-data cache and the names read from the database.</summary>
        public static void ClearCache()
        {
            DataCache.Clear();
            s_connection?.ClearSchema();
        }
    }
}
