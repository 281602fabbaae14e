/*
 * Turns invoice positions into named fields under the "InvoicePosition." prefix: number, quantity,
 * description, net prices, tax and end price. A converter can wrap one position, a list or any
 * sequence of positions, and the base class receives whichever was given. A "costUnit." prefix
 * routes to a converter over the position's cost unit. The field and sub-converter tables are
 * static and shared by all instances.
 */
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Invoice
{
  public class InvoicePositionConverter : ConverterBase<ts_DataInvoicePosition>
  {
    /// <summary>
    /// A null position yields a CostUnitConverter without data; otherwise the position's own
    /// CostUnit is passed on as it is.
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataInvoicePosition, IConverter>> m_subConverter = 
          new Dictionary<string, Func<ts_DataInvoicePosition, IConverter>>( StringComparer.OrdinalIgnoreCase )
            {
              {"costUnit.", ( cast ) =>
              {
                if ( cast == null )
                {
                  return new CostUnitConverter();
                }
                else
                {
                  return new CostUnitConverter( cast.CostUnit );
                }
              }}
            };

    private static readonly Dictionary<string, IConverterField> FieldsLookup;
    private static readonly List<Func<ts_DataInvoicePosition, IConverter>> DirectSubConverterList;

    static InvoicePositionConverter()
    {
      // "Pos" is formatted with "N0": no decimals, with the current culture's group separators, so
      // 1234 shows as "1,234" under English settings. "Taxes" reports the Tax value itself, while
      // "Tax" reports TaxValue; both give 0 when Tax is null.
      FieldsLookup = new IConverterField[]
        {
          new DynamicConverterField<ts_DataInvoicePosition>( "Pos", string.Empty,
            ( data, sett, dict ) => data.Position.ToString( "N0" ) ),
          new DynamicNumberConverterField<ts_DataInvoicePosition>( "Quantity", string.Empty,
            data => ( double )data.Quantity ),
          new DynamicConverterField<ts_DataInvoicePosition>( "Description", string.Empty,
            ( data, sett, dict ) => data.Description ),
          new DynamicNumberConverterField<ts_DataInvoicePosition>( "NetPrice", string.Empty,
            data => ( double? )data.NetPrice ),
          new DynamicNumberConverterField<ts_DataInvoicePosition>( "NetPriceTotal", string.Empty,
            data => ( double? )data.TotalNetPrice ),
          new DynamicNumberConverterField<ts_DataInvoicePosition>( "Taxes", string.Empty,
            data => data.Tax == null ? ( double? ) 0 : ( double? )data.Tax ),
          new DynamicNumberConverterField<ts_DataInvoicePosition>( "Tax", string.Empty,
            data => data.Tax == null ? ( double? )0 : ( double )data.TaxValue ),
          new DynamicNumberConverterField<ts_DataInvoicePosition>( "EndPrice", string.Empty,
            data => ( double? )data.TotalTaxPrice ),
        }.ToDictionary( f => f.Name, f => f, StringComparer.OrdinalIgnoreCase );
    }

    /// <summary>
    /// Callers pass null as (ts_DataInvoicePosition)null because a bare null would match all three
    /// constructors and not compile.
    /// </summary>
    public InvoicePositionConverter( [CanBeNull] ts_DataInvoicePosition data )
      : base( data )
    {
    }

    public InvoicePositionConverter( [CanBeNull] IList<ts_DataInvoicePosition> data )
      : base( data )
    {
    }

    public InvoicePositionConverter( [CanBeNull] IEnumerable<ts_DataInvoicePosition> data )
      : base( data )
    {
    }

    public override string FieldNamePrefix => "InvoicePosition.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;

    protected override List<Func<ts_DataInvoicePosition, IConverter>> DirectSubConverter => DirectSubConverterList;

    public override Dictionary<string, Func<ts_DataInvoicePosition, IConverter>> SubConverter => m_subConverter;
  }
}
