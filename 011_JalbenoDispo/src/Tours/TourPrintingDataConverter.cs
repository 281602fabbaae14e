/*
 * Exposes TourPrintingData to the field-converter framework through a "totalsum" field, a
 * "document." sub-converter and a tour converter applied directly. All lookup tables are static:
 * they are built once in the type initializer and shared by every instance. Each lambda receives
 * the data on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Tours
{
  public class TourPrintingDataConverter : ConverterBase<TourPrintingData>
  {
    private static readonly Dictionary<string, IConverterField> FieldsLookup;
    private static readonly Dictionary<string, Func<TourPrintingData, IConverter>> SubConverterLookup;
    private static readonly List<Func<TourPrintingData, IConverter>> DirectSubConverterList;

    static TourPrintingDataConverter()
    {
      // Keys come from each field's Name and compare ignoring case, so "TotalSum" also matches; a
      // duplicate Name would make ToDictionary throw.
      FieldsLookup = new IConverterField[] {
        new DynamicNumberConverterField<TourPrintingData>(
          "totalsum",
          data => data.TotalSum,
          "N2"
        )
      }.ToDictionary( f => f.Name, StringComparer.OrdinalIgnoreCase );

      SubConverterLookup = new Dictionary<string, Func<TourPrintingData, IConverter>>( StringComparer.OrdinalIgnoreCase )
      {
        { "document.", data => data == null ? new CommonDocumentDataConverter((CommonDocumentData)null) : new CommonDocumentDataConverter(new CommonDocumentData()) }
      };

      DirectSubConverterList = new List<Func<TourPrintingData, IConverter>>
      {
        data => data == null ? new TourConverter((ts_DataTour)null) : new TourConverter(data.Tour)
      };
    }

    public TourPrintingDataConverter( TourPrintingData data ) : base( data )
    {
    }

    public override string FieldNamePrefix
    {
      get
      {
        return "tourdata.";
      }
    }

    public override Dictionary<string, IConverterField> Fields
    {
      get
      {
        return FieldsLookup;
      }
    }

    public override Dictionary<string, Func<TourPrintingData, IConverter>> SubConverter
    {
      get
      {
        return SubConverterLookup;
      }
    }

    protected override List<Func<TourPrintingData, IConverter>> DirectSubConverter
    {
      get
      {
        return DirectSubConverterList;
      }
    }
  }
}
