/*
 * Exposes a monthly time-account value to the field-converter framework as named fields, most of
 * them rendered as strings. A single static table, keyed case-insensitively by field name, maps
 * each name to an extractor over ts_DataTimeAccountMonthValue and is returned through Fields. The
 * constructors only forward one value, a list or a sequence to ConverterBase. This class declares
 * no sub-converters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
	public class TimeAccountMonthValueConverter : ConverterBase<ts_DataTimeAccountMonthValue>
	{
    /// <summary>
    /// The name constants used here are declared at the end of the class; as compile-time constants
    /// they are already resolved when this static initializer runs. The source and target account
    /// names become an empty string when no different account is linked, while TimeAccount.Name is
    /// read with no such fallback. Value is numeric with "N2", so 7.5 gives two decimals, such as
    /// "7.50" in the current culture. Month uses "N0" and Year uses "D", giving plain digits. Sort
    /// uses its default ToString.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>
      {
        new DynamicEnumConverterField<ts_DataTimeAccountMonthValue>("typ", timeAccountMonth => timeAccountMonth.ZmType),
        new DynamicStringConverterField<ts_DataTimeAccountMonthValue>(ConverterField_TimeAccountName, Properties.Resources.TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_timeaccountname_Description, zm => zm.TimeAccount.Name),
        new DynamicStringConverterField<ts_DataTimeAccountMonthValue>(ConverterField_Sort, Properties.Resources.TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_sort_Description, zm => zm.Sort.ToString() ),
        new DynamicStringConverterField<ts_DataTimeAccountMonthValue>(ConverterField_FromTimeAccountName, Properties.Resources.TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_fromtimeaccount_Description, zm => zm.FromDifferentTimeAccount?.Name ?? string.Empty),
        new DynamicStringConverterField<ts_DataTimeAccountMonthValue>(ConverterField_ToTimeAccountName, Properties.Resources.TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_ToTimeAccount_Description, zm => zm.ToDifferentTimeAccount?.Name ?? string.Empty),
        new DynamicNumberConverterField<ts_DataTimeAccountMonthValue>(ConverterField_Value, Properties.Resources.TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_value_Description, v => v.DataValue, "N2"),
        new DynamicStringConverterField<ts_DataTimeAccountMonthValue>(ConverterField_Note, Properties.Resources.TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_Note_Description, zm => zm.Note),
        new DynamicStringConverterField<ts_DataTimeAccountMonthValue>(ConverterField_MonthName, zm => zm.YearMonth.GetMonthName() ),
        new DynamicStringConverterField<ts_DataTimeAccountMonthValue>(ConverterField_Month, zm => zm.YearMonth.Month.ToString("N0") ),
        new DynamicStringConverterField<ts_DataTimeAccountMonthValue>(ConverterField_Year, zm => zm.YearMonth.Year.ToString("D") ),
        new DynamicStringConverterField<ts_DataTimeAccountMonthValue>(ConverterField_YearMonth, zm => zm.YearMonth.ToString() )
      }.ToDictionary( a => a.Name, StringComparer.OrdinalIgnoreCase );

    
    
    
    public TimeAccountMonthValueConverter( [CanBeNull]ts_DataTimeAccountMonthValue data )
      : base( data )
    {
    }


    public TimeAccountMonthValueConverter( [CanBeNull]IList<ts_DataTimeAccountMonthValue> data )
      : base( data )
    {
    }


    public TimeAccountMonthValueConverter( [CanBeNull]IEnumerable<ts_DataTimeAccountMonthValue> data )
      : base( data )
    {
    }

    public override string FieldNamePrefix => "timeaccountmonth";
    public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;
    
    
    /// <summary>
    /// These names are the lookup keys. Because the dictionary ignores case, "monthName" and
    /// "monthname" resolve to the same field, and each name must stay distinct or ToDictionary
    /// throws while the type initializes.
    /// </summary>
    private const string ConverterField_TimeAccountName = "timeaccountname";
    private const string ConverterField_Sort = "sort";
    private const string ConverterField_FromTimeAccountName = "fromtimeaccountname";
    private const string ConverterField_ToTimeAccountName = "totimeaccountname";
    private const string ConverterField_Value = "value";
    private const string ConverterField_Note = "note";
    private const string ConverterField_MonthName = "monthName";
    private const string ConverterField_Month = "month";
    private const string ConverterField_Year = "year";
    private const string ConverterField_YearMonth = "yearmonth";
	}
}
