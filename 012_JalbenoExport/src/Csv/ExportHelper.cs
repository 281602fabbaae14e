/*
 * Static extension helpers that turn data-class values into CSV cell text and describe CSV files
 * and columns through metadata. For values, a default DateTime becomes an empty string, dates and
 * times use fixed patterns, bools become "0" or "1", and line breaks become a literal backslash-n,
 * except read-only multi-line text, which gets <br>. GetProductionFieldDataExportValue and
 * GetProductionFieldTypeExportDataType switch on the same field data types to give a cell value
 * and its type token. For metadata, localized names are read through reflection from a type's
 * public static ResourceManager property, one LocalizedValue per culture, and the column factories
 * build on them. No method keeps state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;
using System.Text;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.Csv;

public static class ExportHelper
{
  /// <summary>
  /// A null user gives an empty cell instead of null.
  /// </summary>
  public static string GetUserName(this Jalbeno.DataClasses.Security.ts_DataUser? user)
  {
    return user == null ? string.Empty : user.UserName;
  }

  /// <summary>
  /// The default DateTime (0001-01-01 00:00) counts as "no date" and gives an empty string; other
  /// values give a four-digit year, month and day joined by hyphens.
  /// </summary>
  public static string GetInvariantLongDate(this DateTime date)
  {
    return (date == default(DateTime)) ? string.Empty : date.ToString("yyyy-MM-dd");
  }

  /// <summary>
  /// Date and time to the minute, joined by a literal 'T'; seconds are dropped and the default
  /// value gives an empty string.
  /// </summary>
  public static string GetInvariantLongDateTime(this DateTime date)
  {
    return (date == default(DateTime)) ? string.Empty : date.ToString("yyyy-MM-ddTHH:mm");
  }

  /// <summary>
  /// Only 24-hour hours and minutes; the date part is dropped.
  /// </summary>
  public static string GetTime(this DateTime date)
  {
    return (date == default(DateTime)) ? string.Empty : date.ToString("HH:mm");
  }

  /// <summary>
  /// false gives "0" and true gives "1".
  /// </summary>
  public static string ConvertBoolToString(this bool value)
  {
    return (!value) ? "0" : "1";
  }

  /// <summary>
  /// A null value gives an empty string; otherwise the DateTime overload runs, so the default date
  /// is empty as well.
  /// </summary>
  public static object GetInvariantLongDate(this DateTime? date)
  {
    return date.HasValue ? GetInvariantLongDate(date.Value) : string.Empty;
  }

  public static object GetInvariantLongDateTime(this DateTime? date)
  {
    return date.HasValue ? GetInvariantLongDateTime(date.Value) : string.Empty;
  }

  /// <summary>
  /// Uses the value's own ToString, so the output depends on the current culture; null gives an
  /// empty string.
  /// </summary>
  public static string GetStringValue<T>(this T? data) where T : struct
  {
    return data.HasValue ? data.Value.ToString() : string.Empty;
  }

  /// <summary>
  /// The first contact entry (by sort order) of the medium of the stage's person that is not secret; with commercialOnly
  /// only business entries count. Empty without person or entry.
  /// </summary>
  public static string GetCommunicationData(this Jalbeno.DataClasses.Dispo.ts_DataLocation location, Jalbeno.DataClasses.Personal.ts_DataCommunicationType.KomTyp medium, bool commercialOnly = false)
    => location?.Person?.ComEntries.OrderBy(n => n.Sort)
         .FirstOrDefault(n => n.PersKTyp?.Medium == medium && (!commercialOnly || n.PersKTyp.IsCommercial) && !n.IsSecret)?.DataValue ?? string.Empty;

  /// <summary>
  /// CRLF is replaced first, so "a\r\nb" becomes a, backslash, n, b with one escape, not two; a
  /// lone CR or LF is then escaped too, which keeps the value on one CSV line. Null and empty input
  /// come back unchanged.
  /// </summary>
  public static string ConvertLineBreaks(this string text)
  {
    if (string.IsNullOrEmpty(text)) return text;

    return text.Replace("\r\n", "\\n").Replace("\r", "\\n").Replace("\n", "\\n");
  }

  /// <summary>
  /// Same replacement order as ConvertLineBreaks, so "a\r\nb" becomes "a&lt;br&gt;b"; null and
  /// empty input come back unchanged.
  /// </summary>
  public static string ConvertLineBreaksToHtmlBR(string text)
  {
    if (string.IsNullOrEmpty(text)) return text;

    return text.Replace("\r\n", "<br>").Replace("\r", "<br>").Replace("\n", "<br>");
  }

  /// <summary>
  /// Read-only multi-line fields get &lt;br&gt; and all other field types get escaped line breaks;
  /// a null field gives an empty string.
  /// </summary>
  public static string ConvertLineBreaksByFieldType(Jalbeno.DataClasses.Personal.ts_DataPersonFieldData? pf)
  {
    if (pf == null) return string.Empty;

    var pfValue = pf.TextValue;
    return pf.PersDataCategory.DataType == Jalbeno.DataClasses.FieldDataType.ReadonlyMultiLineText
             ? ConvertLineBreaksToHtmlBR(pfValue)
             : ConvertLineBreaks(pfValue);
  }

  /// <summary>
  /// An export without UTF-8 support gets Encoding.Default. Otherwise ExportFormat is a 1-based
  /// index into SupportedExportFormats (ExportFormat 2 gives formats[1]). A null list, an index out
  /// of range, a format that is not an ICsvExportFileFormat, or a format asking for a byte order
  /// mark gives Encoding.UTF8, which writes the BOM preamble; only a CSV format with
  /// UseByteOrderMark false gives UTF-8 without BOM.
  /// </summary>
  public static Encoding GetFileEncoding(Jalbeno.DataClasses.Plan.IPlanExport settings, CsvActivityExportBase export)
  {
    if (!export.SupportsUtf8)
      return Encoding.Default;

    var formats = export.SupportedExportFormats;
    var exportFormatIndex = settings.ExportFormat - 1;

    if (formats is null || exportFormatIndex < 0 || exportFormatIndex >= formats.Length)
      return Encoding.UTF8;

    if (formats[exportFormatIndex] is not ICsvExportFileFormat csvExportFileFormat || csvExportFileFormat.UseByteOrderMark)
      return Encoding.UTF8;

    return new UTF8Encoding(false); // do not use BOM
  }

  /// <summary>
  /// Date maps to the DateTime CSV type; every type without its own case, such as text, option or
  /// lookup, falls back to String.
  /// </summary>
  public static Jalbeno.Framework.Csv.MetaData.CsvDataType ConvertFieldTypeToCsvDataType(Jalbeno.DataClasses.FieldDataType type)
  {
    switch (type)
    {
      case Jalbeno.DataClasses.FieldDataType.Int:
        return Jalbeno.Framework.Csv.MetaData.CsvDataType.Int;
      case Jalbeno.DataClasses.FieldDataType.Double:
        return Jalbeno.Framework.Csv.MetaData.CsvDataType.Double;
      case Jalbeno.DataClasses.FieldDataType.Boolean:
        return Jalbeno.Framework.Csv.MetaData.CsvDataType.Boolean;
      case Jalbeno.DataClasses.FieldDataType.Date:
        return Jalbeno.Framework.Csv.MetaData.CsvDataType.DateTime;
      default:
        return Jalbeno.Framework.Csv.MetaData.CsvDataType.String;
    }
  }

  /// <summary>
  /// Gets the property from the lambda and reads its DisplayAttribute name, localized through the
  /// attribute's resource type. Returns null when the body is not a member access or the member has
  /// no DisplayAttribute or no ResourceType. The culture key is the two-letter language, so de-CH
  /// gives "de"; cultures without a text are left out, so the array can be empty.
  /// </summary>
  [Jalbeno.Framework.Annotations.CanBeNull]
  public static Jalbeno.Framework.Csv.MetaData.LocalizedValue[] CreateLocalizedNamesForProperty<T>(Expression<Func<T, object>> property, params CultureInfo[] cultures)
  {
    var memberE = property.Body as MemberExpression;
    if (memberE == null)
    {
      // A value-type property such as an int or enum is boxed to object, so the body is a Convert
      // node and the member sits in its Operand.
      var unaryE = property.Body as UnaryExpression;
      if (unaryE != null)
        memberE = unaryE.Operand as MemberExpression;
    }
    if (memberE == null) return null;

    var displayAttribute = memberE.Member.GetCustomAttribute<DisplayAttribute>();
    if (displayAttribute == null) return null;
    if (displayAttribute.ResourceType == null) return null;
    var resourceManagerProperty = displayAttribute.ResourceType.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.Static);
    // The resource type must have a public static ResourceManager property; otherwise the
    // null-forgiving calls throw a NullReferenceException.
    var resourceManager = (ResourceManager)resourceManagerProperty!.GetGetMethod()!.Invoke(null, null);

    return cultures.Select(c => new Framework.Csv.MetaData.LocalizedValue { Culture = c.TwoLetterISOLanguageName, Value = resourceManager.GetString(displayAttribute.Name!, c) })
                   .Where(v => !string.IsNullOrEmpty(v.Value))
                   .ToArray();
  }

  /// <summary>
  /// resourceTypeName is resolved with Type.GetType, so it needs a name it can load, such as an
  /// assembly-qualified one; empty names or a type that cannot be found give null. Cultures without
  /// a text are left out.
  /// </summary>
  [Jalbeno.Framework.Annotations.CanBeNull]
  public static Jalbeno.Framework.Csv.MetaData.LocalizedValue[] CreateLocalizedNamesForResourceEntry(string resourceTypeName, string resourceEntryName, params CultureInfo[] cultures)
  {
    if (string.IsNullOrEmpty(resourceTypeName)
        || string.IsNullOrEmpty(resourceEntryName)) return null;

    var resourceType = Type.GetType(resourceTypeName);
    if (resourceType == null) return null;

    var resourceManagerProperty = resourceType.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.Static);
    var resourceManager = (ResourceManager)resourceManagerProperty!.GetGetMethod()!.Invoke(null, null);

    return cultures.Select(c => new Framework.Csv.MetaData.LocalizedValue
                   {
                     Culture = c.TwoLetterISOLanguageName,
                     Value = resourceManager.GetString(resourceEntryName, c)
                   })
      .Where(v => !string.IsNullOrEmpty(v.Value))
      .ToArray();
  }

  /// <summary>
  /// The entry of the resource manager in each culture; cultures without a text are left out.
  /// </summary>
  public static Jalbeno.Framework.Csv.MetaData.LocalizedValue[] CreateLocalizedNames(ResourceManager resourceManager, string resourceEntryName, params CultureInfo[] cultures)
  {
    // There is no null check here, so resourceManager must be set.
    return cultures.Select(c => new Framework.Csv.MetaData.LocalizedValue
                   {
                     Culture = c.TwoLetterISOLanguageName,
                     Value = resourceManager.GetString(resourceEntryName, c)
                   })
      .Where(v => !string.IsNullOrEmpty(v.Value))
      .ToArray();
  }

  [Jalbeno.Framework.Annotations.CanBeNull]
  public static Jalbeno.Framework.Csv.MetaData.LocalizedValue[] CreateLocalizedNamesForDataClassResourceEntry(string resourceEntryName, params CultureInfo[] cultures)
  {
    // The data-class resources are found by their assembly-qualified name; null comes back if that
    // type cannot be loaded.
    return CreateLocalizedNamesForResourceEntry("Jalbeno.DataClasses.Properties.Resources, TS_DataClasses", resourceEntryName, cultures);
  }

  /// <summary>
  /// Returns null when the type has no MasterDataTypeInfoAttribute. With several, the first one
  /// shown in no particular module or in PlzMaster wins, else the first in the list. A resource
  /// text may hold names split by '|', and only the first part is kept ("A|B" gives "A"); a missing
  /// text becomes empty and the culture is dropped.
  /// </summary>
  public static Jalbeno.Framework.Csv.MetaData.LocalizedValue[] CreateLocalizedNamesForType(Type type, params CultureInfo[] cultures)
  {
    var typeInfoAttributes = type.GetAttributes<Jalbeno.DataClasses.AttributeClasses.MasterDataTypeInfoAttribute>().ToList();
    if (typeInfoAttributes.Count == 0) return null;

    Jalbeno.DataClasses.AttributeClasses.MasterDataTypeInfoAttribute typeInfoAttribute;
    if (typeInfoAttributes.Count > 1)
    {
      // only one MasterDataTypeInfoAttribute should be visible in the frontend and we need display names only for this one
      typeInfoAttribute = typeInfoAttributes.FirstOrDefault(a => a.ShowInModule == Jalbeno.DataClasses.ts_Module.None || a.ShowInModule.HasFlag(Jalbeno.DataClasses.ts_Module.PlzMaster))
        ?? typeInfoAttributes[0];
    }
    else
    {
      typeInfoAttribute = typeInfoAttributes[0];
    }
    if (typeInfoAttribute == null) return null;

    var resourceManager = GetResourceManager(typeInfoAttribute);

    return cultures.Select(c =>
              new Jalbeno.Framework.Csv.MetaData.LocalizedValue
      {
        Culture = c.TwoLetterISOLanguageName,
        Value = (resourceManager.GetString(typeInfoAttribute.DisplayNameResourceName, c) ?? string.Empty).Split('|').FirstOrDefault()
      }).Where(v => !string.IsNullOrEmpty(v.Value))
        .ToArray();
  }

  /// <summary>
  /// The attribute's ResourceType must be set and must have a public static ResourceManager
  /// property.
  /// </summary>
  private static ResourceManager GetResourceManager(Jalbeno.DataClasses.AttributeClasses.MasterDataTypeInfoAttribute masterDataTypeInfoAttribute)
  {
    var resourceManagerPropertyInfo = masterDataTypeInfoAttribute.ResourceType!
                                     .GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.Static);
    return (ResourceManager)resourceManagerPropertyInfo!.GetGetMethod()!.Invoke(null, null);
  }

  /// <summary>
  /// A date-only column: a DateTime column with the short-date format "d".
  /// </summary>
  public static Jalbeno.Framework.Csv.MetaData.CsvColumn CreateDateCsvColumn<T>(string name, Expression<Func<T, object>> propertyExpression, CultureInfo[] cultures)
  {
    return CreateDateTimeCsvColumn(name, propertyExpression, cultures, "d");
  }

  /// <summary>
  /// The colon is escaped because custom TimeSpan formats take no unescaped literals; header names
  /// come from the property's DisplayAttribute.
  /// </summary>
  public static Jalbeno.Framework.Csv.MetaData.CsvColumn CreateTimeCsvColumn<T>(string name, Expression<Func<T, object>> propertyExpression, CultureInfo[] cultures)
  {
    return new Jalbeno.Framework.Csv.MetaData.CsvColumn
    {
      Name = name,
      DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.TimeSpan,
      Format = @"hh\:mm",
      LocalizedNames = CreateLocalizedNamesForProperty(propertyExpression, cultures),
    };
  }

  /// <summary>
  /// format is a standard DateTime format string; the default "g" is the general short date and
  /// time.
  /// </summary>
  public static Jalbeno.Framework.Csv.MetaData.CsvColumn CreateDateTimeCsvColumn<T>(string name, Expression<Func<T, object>> propertyExpression, CultureInfo[] cultures, string format = "g")
  {
    return new Jalbeno.Framework.Csv.MetaData.CsvColumn
    {
      Name = name,
      DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.DateTime,
      Format = format,
      LocalizedNames = CreateLocalizedNamesForProperty(propertyExpression, cultures),
    };
  }

  /// <summary>
  /// Header names come from the DisplayAttribute of ts_DataClass.UserNameModified.
  /// </summary>
  public static Jalbeno.Framework.Csv.MetaData.CsvColumn CreateLastModifiedByCsvColumn(CultureInfo[] cultures)
  {
    return new Jalbeno.Framework.Csv.MetaData.CsvColumn
    {
      Name = "LastModifiedBy",
      DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.String,
      LocalizedNames = CreateLocalizedNamesForProperty<Jalbeno.DataClasses.ts_DataClass>(d => d.UserNameModified, cultures),
    };
  }

  public static Jalbeno.Framework.Csv.MetaData.CsvColumn CreateLastModifiedOnCsvColumn(CultureInfo[] cultures)
  {
    // The column holds a DateTime but uses the date-only format "d".
    return CreateDateTimeCsvColumn<Jalbeno.DataClasses.ts_DataClass>("LastModifiedOn", d => d.LastModifiedValue, cultures, "d");
  }

  /// <summary>
  /// Unlike the other name builders, this keeps one entry per culture in the input order and
  /// filters nothing, so Value is null where no localized text exists; only the first localized
  /// value per culture is used.
  /// </summary>
  public static Jalbeno.Framework.Csv.MetaData.LocalizedValue[] CreateLocalizedNamesForEnumValue<TEnum>(TEnum enumValue, CultureInfo[] cultures) where TEnum : Enum
  {
    var temporaryResult = new LocalizedValue[cultures.Length];

    for (int count = 0; count < cultures.Length; count++)
    {
      temporaryResult[count] = new LocalizedValue
      {
        Value = ts_Tools.GetLocalizedEnumValues(cultures[count], enumValue)
                        .Select(v => v.Value)
                        .FirstOrDefault(),
        Culture = cultures[count].TwoLetterISOLanguageName
      };
    }

    return temporaryResult;
  }

  /// <summary>
  /// Null field data or a null value gives an empty string. Otherwise DataValue is cast to the type
  /// its field data type implies, so a mismatch throws InvalidCastException, and a data type
  /// without a case throws. Int uses the invariant culture, bool gives "0"/"1", and a date gives
  /// year-month-day.
  /// </summary>
  public static string GetProductionFieldDataExportValue(Jalbeno.DataClasses.Dispo.IProductionFieldData? fieldData)
  {
    if (fieldData == null || fieldData.DataValue == null)
    {
      return string.Empty;
    }

    switch (fieldData.ProductionFieldType.DataType)
    {
      case Jalbeno.DataClasses.FieldDataType.Text:
      case Jalbeno.DataClasses.FieldDataType.MultiLineText:
      case Jalbeno.DataClasses.FieldDataType.Image:
      case Jalbeno.DataClasses.FieldDataType.ImageWithText:
        return ConvertLineBreaks((string)fieldData.DataValue);
      case Jalbeno.DataClasses.FieldDataType.MultiLookUp:
        // A multi-lookup value is a string array joined with ", ", so {"a","b"} gives "a, b".
        return Jalbeno.Framework.Extensions.IEnumerableExtensions.JoinToString((string[])fieldData.DataValue, ", ", n => n);
      case Jalbeno.DataClasses.FieldDataType.ReadonlyMultiLineText:
        return ConvertLineBreaksToHtmlBR((string)fieldData.DataValue);
      case Jalbeno.DataClasses.FieldDataType.Int:
        return ((int)fieldData.DataValue).ToString(CultureInfo.InvariantCulture);
      case Jalbeno.DataClasses.FieldDataType.Double:
        // "F" uses the current culture's default decimal count and separator; with two digits,
        // 3.14159 gives "3.14".
        return ((double)fieldData.DataValue).ToString("F");
      case Jalbeno.DataClasses.FieldDataType.Boolean:
        return ConvertBoolToString((bool)fieldData.DataValue);
      case Jalbeno.DataClasses.FieldDataType.Date:
        return GetInvariantLongDate((DateTime)fieldData.DataValue);
      case Jalbeno.DataClasses.FieldDataType.Option:
        // The stored option is mapped to its output text first, and then its line breaks are
        // escaped.
        return ConvertLineBreaks(GetOptionValue(fieldData));
      default:
        throw Jalbeno.DataClasses.UnexpectedEnumValueException.Build(fieldData.ProductionFieldType.DataType);
    }
  }

  /// <summary>
  /// Finds the lookup entry whose Value matches DisplayText, ignoring case, and returns its
  /// OutputText; the field settings must be LookupOptionsFieldSettings and a match must exist, or a
  /// NullReferenceException follows.
  /// </summary>
  private static string GetOptionValue(Jalbeno.DataClasses.Dispo.IProductionFieldData fieldData)
  {
    var lookupOptions = (fieldData.FieldType.FieldSettings as Jalbeno.DataClasses.Personal.LookupOptionsFieldSettings)!;
    return lookupOptions.LookupValues
      .FirstOrDefault(n => n.Value.Equals(fieldData.DisplayText, StringComparison.InvariantCultureIgnoreCase))!
      .OutputText;
  }

  /// <summary>
  /// Type tokens for the same cases as GetProductionFieldDataExportValue: option and read-only
  /// multi-line values are written as strings, and MultiLookUp is "STRING[]" though its value is
  /// written as one joined string. Unknown types throw just as that method does.
  /// </summary>
  public static string GetProductionFieldTypeExportDataType(Jalbeno.DataClasses.FieldDataType fieldDataType)
  {
    switch (fieldDataType)
    {
      case Jalbeno.DataClasses.FieldDataType.Text:
      case Jalbeno.DataClasses.FieldDataType.MultiLineText:
      case Jalbeno.DataClasses.FieldDataType.Image:
      case Jalbeno.DataClasses.FieldDataType.ImageWithText:
      case Jalbeno.DataClasses.FieldDataType.ReadonlyMultiLineText:
      case Jalbeno.DataClasses.FieldDataType.Option:
        return "STRING";
      case Jalbeno.DataClasses.FieldDataType.MultiLookUp:
        return "STRING[]";
      case Jalbeno.DataClasses.FieldDataType.Int:
        return "INT";
      case Jalbeno.DataClasses.FieldDataType.Double:
        return "DOUBLE";
      case Jalbeno.DataClasses.FieldDataType.Boolean:
        return "BOOL";
      case Jalbeno.DataClasses.FieldDataType.Date:
        return "DATE";
      default:
        throw Jalbeno.DataClasses.UnexpectedEnumValueException.Build(fieldDataType);
    }
  }
}
