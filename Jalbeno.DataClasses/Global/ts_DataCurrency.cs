/*
 * A currency row of the table Currencies. Each property reads or writes its column through the
 * base record's Get and Set.
 */
namespace Jalbeno.DataClasses.Global
{
    /// <summary>A currency with its symbol, ISO code and default exchange rate (table Currencies).</summary>
    [ts_Table("CurrencyId", "Currencies", "Currency")]
    public class ts_DataCurrency : ts_DataBase
    {
        /// <summary>
        /// The key column named in the ts_Table attribute; it has no setter.
        /// </summary>
        public int CurrencyId => Get<int>("CurrencyId");
        public string CurrencyName { get => Get<string>("CurrencyName"); set => Set("CurrencyName", value); }
        public string CurrencySymbol { get => Get<string>("CurrencySymbol"); set => Set("CurrencySymbol", value); }
        public string CurrencyISOCode { get => Get<string>("CurrencyISOCode"); set => Set("CurrencyISOCode", value); }
        /// <summary>
        /// Nullable, so a row may hold no default rate.
        /// </summary>
        public double? DefaultCurrencyRate { get => Get<double?>("DefaultCurrencyRate"); set => Set("DefaultCurrencyRate", value); }

        /// <summary>What the currency's values count (Currencies.Unit).</summary>
        public Jalbeno.DataClasses.CashCommand.CurrencyUnit CurrencyUnit { get => Get<Jalbeno.DataClasses.CashCommand.CurrencyUnit>("Unit"); set => Set("Unit", value); }
        /// <summary>
        /// Shows the currency by its name, e.g. in lists.
        /// </summary>
        public override string ToString() => CurrencyName;
    }
}
