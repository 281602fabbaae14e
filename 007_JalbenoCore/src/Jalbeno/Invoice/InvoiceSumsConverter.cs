/*
 * Exposes totals computed by an InvoicePriceCalculator as number fields: the tax total split into
 * standard, reduced and foreign parts, the net total and the end price total. The invoice
 * converters create it with a calculator for the current invoice, or with null when there is no
 * invoice.
 */
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Invoice
{
  public class InvoiceSumsConverter : ConverterBase<InvoicePriceCalculator>
  {
    /// <summary>
    /// FieldNamePrefix reports this string, not the "sums." or "InvoiceSums." keys under which the
    /// invoice converters reach this converter.
    /// </summary>
    private readonly string m_fieldNamePrefix = "BorrowSetSums.";
    private static readonly Dictionary<string, IConverterField> FieldsLookup;

    static InvoiceSumsConverter()
    {
      // Each field reads one property of the calculator when it is resolved; names match
      // case-insensitively.
      FieldsLookup = new IConverterField[]
        {
          new DynamicNumberConverterField<InvoicePriceCalculator>( "TaxTotal",
            Resources.InvoiceSumsConverter_TaxesValue_Description, data => data.TaxTotal ),
          new DynamicNumberConverterField<InvoicePriceCalculator>( "TaxTotalStandard",
            Resources.InvoiceSumsConverter_TaxesValueStandard_Description, data => data.TaxTotalStandard ),
          new DynamicNumberConverterField<InvoicePriceCalculator>( "TaxTotalReduced",
            Resources.InvoiceSumsConverter_TaxesValueReduced_Description, data => data.TaxTotalReduced ),
          new DynamicNumberConverterField<InvoicePriceCalculator>( "TaxTotalForeign",
            Resources.InvoiceSumsConverter_TaxesValueForeign_Description, data => data.TaxTotalForeign ),
          new DynamicNumberConverterField<InvoicePriceCalculator>( "NetTotal",
            Resources.InvoiceSumsConverter_TotalWithoutTaxes, data => data.NetTotal ),
          new DynamicNumberConverterField<InvoicePriceCalculator>( "EndPriceTotal",
            Resources.InvoiceSumsConverter_EndPrice_Description, data => data.EndPriceTotal  ),
        }.ToDictionary( f => f.Name, f => f, StringComparer.OrdinalIgnoreCase );
    }

    /// <summary>
    /// Accepts null, since both invoice converters pass null for a missing invoice.
    /// </summary>
    public InvoiceSumsConverter( [CanBeNull] InvoicePriceCalculator data) : base( data )
    {
    }

    public override string FieldNamePrefix => m_fieldNamePrefix;

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;
  }
}
