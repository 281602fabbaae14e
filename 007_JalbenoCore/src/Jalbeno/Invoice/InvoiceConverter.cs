/*
 * Maps an invoice data object to named values for document output through two converters.
 * InvoiceConverter exposes the invoice's id, number, date and note. It also routes the
 * "recipient.", "sums." and "costUnit." prefixes to sub-converters for the recipient contact, the
 * computed totals and a cost unit. InvoiceDocumentConverter has no fields of its own. It hands out
 * an InvoiceConverter and routes "InvoicePosition." and "InvoiceSums." to converters over the
 * positions and totals. It also offers an "InvoicePositions" child converter. All lookup tables
 * are static, built once per type and shared by every instance, with keys matched
 * case-insensitively.
 */
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Invoice
{
  public class InvoiceConverter : ConverterBase<ts_DataInvoice>
  {
    private static readonly Dictionary<string, IConverterField> FieldsLookup;
    private static readonly Dictionary<string, Func<ts_DataInvoice, IConverter>> SubConverterLookup;
    private static readonly List<Func<ts_DataInvoice, IConverter>> DirectSubConverterList;

    static InvoiceConverter()
    {
      // Fields are keyed by their Name, ignoring case; two fields with the same name would make
      // ToDictionary throw when the type is first used.
      FieldsLookup = new IConverterField[]
        {
          new DynamicNumberConverterField<ts_DataInvoice>( "Id", Resources.InvoiceConverter_InvoiceId_Description,
            data => data.InvoiceId ),
          new DynamicNumberConverterField<ts_DataInvoice>( "Number", Resources.InvoiceConverter_Invoicenumber_Description,
            data => data.Invoicenumber ),
          new DynamicDateTimeConverterField<ts_DataInvoice>( "Date", Resources.InvoiceConverter_InvoiceDate_Description,
            data => data.InvoiceDate ),
          new DynamicConverterField<ts_DataInvoice>( "Note", Resources.InvoiceConverter_Note_Description,
            (data, sett, dict) => data.Note ),
        }.ToDictionary( a => a.Name, a => a, StringComparer.OrdinalIgnoreCase );

      // Each factory gets the invoice, which may be null. A null invoice still gives a converter
      // of the same kind, built without data. An invoice with no recipient gives an EmptyConverter
      // instead.
      SubConverterLookup = new Dictionary<string, Func<ts_DataInvoice, IConverter>>( StringComparer.OrdinalIgnoreCase )
        {
          {
            "recipient.", invoice =>
              {
                if ( invoice == null )
                  return new ContactConverter();

                if ( invoice.Recipient == null )
                  return new EmptyConverter();

                return new ContactConverter( invoice.Recipient );
              }
          },
          {
            "sums.", invoice =>
              {
                if ( invoice == null )
                  return new InvoiceSumsConverter( null );

                // The totals are not stored on the invoice; a new InvoicePriceCalculator computes
                // them from it on every call.
                return new InvoiceSumsConverter( new InvoicePriceCalculator( invoice ) );
              }
          },
          {
            "costUnit.", invoice =>
            {
              // Uses the cost unit of the first position that has one. For positions [none, A, B]
              // the result is A. With a null invoice or no such position, a CostUnitConverter
              // without data is returned.
              var position = invoice?.InvoicePositions.FirstOrDefault( n => n.CostUnit != null );
              if ( invoice != null && position?.CostUnit != null )
                return new CostUnitConverter( position.CostUnit );

              return new CostUnitConverter();
            }
          }
        };

      DirectSubConverterList = new List<Func<ts_DataInvoice, IConverter>>
        {
          ( data) =>
            {
              if ( data == null )
                return new InvoicePositionConverter( ( ts_DataInvoicePosition )null );

              return new InvoicePositionConverter( data.InvoicePositions );
            }
        };
    }

    public InvoiceConverter( [CanBeNull] ts_DataInvoice data ) : base( data )
    {
    }

    public override string FieldNamePrefix => "Invoice.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;

    public override Dictionary<string, Func<ts_DataInvoice, IConverter>> SubConverter => SubConverterLookup;
  }

  public class InvoiceDocumentConverter : ConverterBase<ts_DataInvoice>
  {
    /// <summary>
    /// Stays empty, so this converter resolves no fields under its own prefix; values come from the
    /// converters it hands out.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = 
      new Dictionary<string, IConverterField>( StringComparer.OrdinalIgnoreCase );
    private static readonly List<Func<ts_DataInvoice, IConverter>> DirectSubConverterList;
    private static readonly Dictionary<string, Func<ts_DataInvoice, IConverter>> SubConverterLookup;

    static InvoiceDocumentConverter()
    {
      // A null invoice and a real one both produce an InvoiceConverter, so invoice fields are
      // always reachable through this entry.
      DirectSubConverterList = new List<Func<ts_DataInvoice, IConverter>>
        {
          ( data ) =>
            {
              if ( data == null )
                return new InvoiceConverter( null );

              return new InvoiceConverter( data );
            }
        };

      SubConverterLookup = new Dictionary<string, Func<ts_DataInvoice, IConverter>>( StringComparer.OrdinalIgnoreCase )
        {
          {
            "InvoicePosition.", ( data ) =>
            {
              // As in InvoiceConverter, this and the sums entry below check for a null
              // invoice.
              if ( data == null )
                return new InvoicePositionConverter( ( ts_DataInvoicePosition )null );

              // The list overload wraps all positions of the invoice, even when there are none.
              return new InvoicePositionConverter( data.InvoicePositions );
            }
          },
          {
            "InvoiceSums.", ( data ) =>
              {
                if ( data == null )
                  return new InvoiceSumsConverter( null );

                return new InvoiceSumsConverter( new InvoicePriceCalculator( data ) );
              }
          }
        };
    }

    public InvoiceDocumentConverter( [CanBeNull] ts_DataInvoice data ) : base( data )
    {
    }

    public override string FieldNamePrefix => "InvoiceDocument.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;

    protected override List<Func<ts_DataInvoice, IConverter>> DirectSubConverter => DirectSubConverterList;

    public override Dictionary<string, Func<ts_DataInvoice, IConverter>> SubConverter => SubConverterLookup;

    /// <summary>
    /// Builds a new dictionary on each call. The factory reads CurrentItem only when it is invoked,
    /// not when the dictionary is built.
    /// </summary>
    public override IDictionary<string, Func<IConverter>> GetChildConverter()
    {
      return new Dictionary<string, Func<IConverter>>( StringComparer.OrdinalIgnoreCase )
        {
          {
            "InvoicePositions", () =>
              {
                if ( CurrentItem == null )
                  return new InvoicePositionConverter( ( ts_DataInvoicePosition )null );

                var pos = CurrentItem.InvoicePositions;

                // An invoice with no positions gives an EmptyConverter here, whereas the
                // "InvoicePosition." sub-converter wraps the empty list.
                if ( pos.Count > 0 )
                  return new InvoicePositionConverter( pos );

                return new EmptyConverter();
              }
          }
        };
    }
  }
}
