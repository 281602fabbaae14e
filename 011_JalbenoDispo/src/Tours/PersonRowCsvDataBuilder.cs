/*
 * Maps each IPersonRow to a row of eleven CSV values through a static table of accessor functions
 * handed to the CsvDataBuilder base. Every header name is empty, so columns are identified only by
 * position.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework.Csv;

namespace Jalbeno.Dispo.Tours
{
  public class PersonRowCsvDataBuilder : CsvDataBuilder<IPersonRow>
  {
    /// <summary>
    /// Returns the one static array, so every builder instance shares the same column table and
    /// order.
    /// </summary>
    protected override Tuple<string, Func<IPersonRow, object>>[] InitializeFunctions()
    {
      return m_function;
    }

    private static readonly Tuple<string, Func<IPersonRow, object>>[] m_function = {
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => "I" ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.PersonnelNumber ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.TourId ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.TourTitle ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.TourDescription ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.TourStart.ToString( "yyyyMMdd" ) ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.TourEnd.ToString( "yyyyMMdd" ) ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.Sum.ToString( "N2", CultureInfo.InvariantCulture ) ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.CostCenter ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.CostUnit ) ),
      Tuple.Create( string.Empty, new Func<IPersonRow, object>( (row) => row.CurrencySymbol ) )
    };
  }
}
