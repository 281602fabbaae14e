using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses
{
    /// <summary>A tax rate of a kind, valid in a period (table Taxes).</summary>
    [ts_Table("TaxId", "Taxes", "Tax")]
    public class ts_DataTaxes : ts_DataBase
    {
        /// <summary>The kinds of taxes (Taxes.TaxType); a contract's SalesTaxType combines them.</summary>
        [Flags]
        public enum TaxType
        {
            Foreign = 1,
            Solidarity = 2,
            ForeignTaxSoli = 4,
            ForeignTaxesExpensesInsteadArtist = 8,
        }

        public int TaxId => Get<int>("TaxId");
        public TaxType SalesTaxType { get => Get<TaxType>("TaxType"); set => Set("TaxType", value); }
        /// <summary>The rate in percent.</summary>
        public float SalesTaxValue { get => Get<float>("TaxValue"); set => Set("TaxValue", value); }
        public Zeitraum ValidPeriod => GetPeriod("ValidFrom", "ValidTo");
    }
}
