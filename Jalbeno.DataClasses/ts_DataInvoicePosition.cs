using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>A position of an invoice: quantity times net price, taxed at the rate of its tax (table InvoicePositions).</summary>
    [ts_Table("InvoicePositionId", "InvoicePositions", "InvoicePosition")]
    public class ts_DataInvoicePosition : ts_DataBase
    {
        public int InvoicePositionId => Get<int>("InvoicePositionId");
        public int InvoiceId { get => Get<int>("InvoiceId"); set => Set("InvoiceId", value); }
        public short Position { get => Get<short>("Position"); set => Set("Position", value); }
        public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public decimal? NetPrice { get => Get<decimal?>("NetPrice"); set => Set("NetPrice", value); }
        /// <summary>Taxed at the reduced rate.</summary>
        public bool ReducedTax { get => Get<bool>("ReducedTax"); set => Set("ReducedTax", value); }
        public int? TaxId { get => Get<int?>("TaxId"); set => Set("TaxId", value); }
        public ts_DataTaxes Taxes => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTaxes_C, ts_DataTaxes>(TaxId);
        public int? CostUnitId { get => Get<int?>("CostUnitId"); set => Set("CostUnitId", value); }
        public ts_DataCostUnit CostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(CostUnitId);

        /// <summary>The tax rate in percent (null without a tax).</summary>
        public decimal? Tax => Taxes is { } t ? (decimal)t.SalesTaxValue : null;
        public decimal? TotalNetPrice => NetPrice * Quantity;
        /// <summary>The tax amount of the position, 0 without a tax or a price.</summary>
        public decimal TaxValue => (TotalNetPrice ?? 0) * (Tax ?? 0) / 100;
        private bool IsForeignTax => Taxes is { } t && (t.SalesTaxType & ts_DataTaxes.TaxType.Foreign) != 0;
        public decimal TaxValueForeign => IsForeignTax ? TaxValue : 0;
        public decimal TaxValueReduced => !IsForeignTax && ReducedTax ? TaxValue : 0;
        public decimal TaxValueStandard => !IsForeignTax && !ReducedTax ? TaxValue : 0;
        public decimal? TotalTaxPrice => TotalNetPrice + TaxValue;
    }
}
