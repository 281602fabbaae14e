using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.XMLSchemata;
using ContractType = Jalbeno.DataClasses.Plan.ts_DataAddressPlan.ContractType;

namespace Jalbeno.Core.FieldConverter.Tools {
    /// <summary>This class exposes tool methods serving for parameter extraction and its conversion.</summary>
    public static class ConverterTools {
        private static IConverterFieldSettingsSerializerService m_converterFieldSettingsSerializerService = null;

        /// <summary>
        /// The field is created lazily with double-checked locking, so concurrent first reads build
        /// only one serializer. The setter bypasses the lock and overwrites any instance already
        /// built.
        /// </summary>
        public static IConverterFieldSettingsSerializerService ConverterFieldSettingsSerializerService {
            get {
                if (m_converterFieldSettingsSerializerService == null) {
                    lock (s_converterFieldSettingsSerializerServiceLock) {
                        if (m_converterFieldSettingsSerializerService == null) {
                            m_converterFieldSettingsSerializerService =
                                new ConverterFieldSettingsSerializer(new XmlSerializerService());
                        } // if (m_converterFieldSettingsSerializerService)
                    } // lock (s_converterFieldSettingsSerializerServiceLock)
                } // if (m_converterFieldSettingsSerializerService)
                return m_converterFieldSettingsSerializerService;
            } // get
            set => m_converterFieldSettingsSerializerService = value;
        } // public static IConverterFieldSettingsSerializerService ConverterFieldSettingsSerializerService

        #region String replacing

        /// <summary>
        /// Order matters because each pair is replaced in sequence. "\\r\\n" must come before "\\n"
        /// and "\\r", or it would turn into two line breaks. The double-backslash forms of v and s
        /// must run before the single ones, or the single pattern would consume their tail and
        /// leave a stray backslash.
        /// </summary>
        private static readonly string[,] WhiteSpaceReplacementCharacters = {
            {"\\r\\n", "\r\n"},
            {"\\n", "\r\n"},
            {"\\r", "\r\n"},
            {"\\\\v", "\v"},
            {"\\v", "\v"},
            {"\\t", "\t"},
            {"\\\\s", " "},
            {"\\s", " "}
        };

        /// <summary>Replaces all white space parameter codes (\\n[newline],\\r[carriage return], \\t[tab], \\\\s[space], \\\\v[vertical tab]) with its intended values.</summary>
        /// <param name="input">The string that should be processed</param>
        [CanBeNull]
        [ContractAnnotation("input:null => null;input:notnull => notnull")]
        public static string DecodeWhitespaceCodes([CanBeNull]string input) {
            // Null and empty input are returned unchanged, which keeps the null-in, null-out
            // contract.
            if (string.IsNullOrEmpty(input)) return input;
            var sb = new StringBuilder(input);
            // GetUpperBound(0) is the last row index, so the loop visits every pair of the
            // two-dimensional table.
            for(int i=0;i<=WhiteSpaceReplacementCharacters.GetUpperBound(0);i++){
                string source = WhiteSpaceReplacementCharacters[i, 0];
                string replacementString = WhiteSpaceReplacementCharacters[i, 1];
                sb.Replace(source, replacementString);
            }

            return sb.ToString();
        } // public static string DecodeWhitespaceCodes(string input)
        #endregion




        /// <summary>Creates a lazy function sequence that when executed outputs all values of the field the setting parameter points to for the provided data converter.</summary>
        /// <param name="setting">The setting object to execute</param>
        /// <param name="converter">The converter witch provides the data</param>
        public static IEnumerable<string> GetFieldValueIterator([NotNull] IConverterFieldSetting setting,
            [NotNull]IConverter converter) {
            // Reset runs when enumeration starts, not when this method is called, because the
            // method is an iterator. Each enumeration restarts the converter from its first
            // element and yields one string per element.
            converter.Reset();
            while (converter.MoveNext()) yield return GetFieldValue(setting, converter);
        } // public static IEnumerable<string> GetFieldValueIterator()

        private static string GetFieldValue([NotNull]IConverterFieldSetting setting, [NotNull]IConverter converter){
            var expressionConverter = new ExpressionConverter();
            // The expression converter is advanced once so that it has a current element before
            // EvaluateString is called.
            expressionConverter.MoveNext();
            StringBuilder result = new StringBuilder();
            foreach (ConverterFieldContentSetting content in setting.ListSettings) {
                string value = GetContentValue(setting, converter, content);
                // An empty value is dropped together with its surrounding format text unless
                // OutputIfEmpty is set. In that case the format is still emitted, with an empty
                // string in place of "[value]".
                if (string.IsNullOrEmpty(value) && !content.OutputIfEmpty) continue;
                value = GetContentString(value ?? string.Empty, content);
                // Evaluation runs on the already formatted string, so the format text itself can
                // hold the expression around the value.
                if (content.OutputFormat?.IndexOf("expression.eval", StringComparison.OrdinalIgnoreCase)>=0) {
                    value = expressionConverter.EvaluateString(value);
                } // if (format.OutputFormat.IndexOf("expression.eval", StringComparison.OrdinalIgnoreCase)>=0)
                result.Append(value);
            } // foreach (ConvertFieldContentSetting format in Item.ListFormat)
            return result.ToString();
        } // public string GetFieldValue(IConvertField Item, IConverter converter)

        private static string GetContentString([NotNull] string contentValue, ConverterFieldContentSetting content) {
            // A content entry with no output format contributes nothing, even when the value is
            // not empty.
            if (string.IsNullOrEmpty(content.OutputFormat)) return string.Empty;
            // Whitespace codes in the format are decoded before "[value]" is substituted, so codes
            // inside the value itself are never decoded. The match ignores case. The value is
            // inserted literally.
            return Regex.Replace(DecodeWhitespaceCodes(content.OutputFormat), @"\[value\]", m => contentValue, RegexOptions.IgnoreCase);
        } // public string GetContentString(string OutputValue, ConvertFieldContentSetting Format)

        /// <summary>Returns the value for the ConverterContentSetting (converter field, format string, ...)</summary>
        private static string GetContentValue(IConverterFieldSetting setting,
            IConverter converter, ConverterFieldContentSetting content) {
            IConverterField field = setting.FindField(content.OutputPath);
            Type type = field?.SettingsType;
            IConverterFieldSetting childFieldSetting = null;
            // Child settings are deserialized only when the path resolves to a field with a
            // settings type. Otherwise null is passed on to GetValue.
            if( type != null)
                childFieldSetting = ConverterFieldSettingsSerializerService.GetSettingsObject(content.XmlSetting,
                    type, field.InitializeNewSettings);
            converter.GetValue(content.OutputPath,out string result, string.Empty, childFieldSetting);

            result = CheckForCapitalString(converter, setting, result);
            
            return result;
        } // private string GetContentValue([NotNull] IConverterField field, [NotNull]IConverter converter, [NotNull]ConverterFieldContentSetting content)

        /// <summary>Joins all evaluated strings of the converter for the provided format, using the provided separator.</summary>
        public static string GetEvaluateStringValue([NotNull] IConverter converter, [CanBeNull] string separator,
            [CanBeNull] string format,
            JoinToStringOptions options = JoinToStringOptions.SkipNull | JoinToStringOptions.SkipEmpty | JoinToStringOptions.SkipWhiteSpace) {
            IEnumerable<string> values = converter.GetEvaluateStringIterator(format);
            separator = DecodeWhitespaceCodes(separator);
            // Each value is decoded as well as the separator, and by default null, empty and
            // whitespace-only values are skipped before joining.
            return values.JoinToString(separator, DecodeWhitespaceCodes, options);
        } // public static string GetEvaluateStringValue()

        /// <summary>
        /// The text of a list field: every element of the converter rendered through the setting's list parts and joined
        /// with its separator; a setting without list parts renders its pattern instead. Template parameters
        /// (FieldConverterParameters) go to <see cref="GetValueViaFieldConverterParameters"/>.
        /// </summary>
        public static string GetValueViaConverterFieldSetting([CanBeNull] IConverterFieldSetting setting, [NotNull] IConverter converter) {
            if (setting is FieldConverterParameters parameters) return GetValueViaFieldConverterParameters(parameters, converter);
            if (setting == null) return string.Empty;
            if (setting.ListSettings == null || setting.ListSettings.Count == 0)
                return GetEvaluateStringValue(converter, setting.Seperator, setting.Pattern);
            return GetFieldValueIterator(setting, converter)
                .JoinToString(DecodeWhitespaceCodes(setting.Seperator), JoinToStringOptions.SkipNull | JoinToStringOptions.SkipEmpty);
        } // public static string GetValueViaConverterFieldSetting()

        /// <summary>
        /// The text of a list field set by template parameters: the number of elements for "countonly_1", else the
        /// format evaluated for every element, joined with the separator (default ", "); empty without a format.
        /// </summary>
        public static string GetValueViaFieldConverterParameters([NotNull] FieldConverterParameters parameters, [NotNull] IConverter converter) {
            var listParameter = ListFieldParameter.ExtractFromFieldConverterParameters(parameters);
            if (listParameter.CountOnly) {
                var count = 0;
                converter.Reset();
                while (converter.MoveNext()) count++;
                return count.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            var format = listParameter.DataFormat;
            if (string.IsNullOrEmpty(format)) return string.Empty;
            var options = JoinToStringOptions.SkipNull | JoinToStringOptions.SkipEmpty | JoinToStringOptions.SkipWhiteSpace;
            if (listParameter.DistinctOutput) options |= JoinToStringOptions.MakeDistinct;
            return GetEvaluateStringValue(converter, listParameter.Separator, format, options);
        } // public static string GetValueViaFieldConverterParameters()

        /// <summary>
        /// The list parts of a setting written as a template format for a Word field: each part's output format with
        /// "[value]" replaced by the field token "[path]" ("[path:pattern]" when the part's settings carry a pattern).
        /// </summary>
        public static string GetFormatValueForWord([NotNull] IConverterFieldSetting setting, [NotNull] IConverter converter) {
            if (setting.ListSettings == null) return string.Empty;
            var result = new StringBuilder();
            foreach (ConverterFieldContentSetting content in setting.ListSettings) {
                if (string.IsNullOrEmpty(content.OutputPath) || string.IsNullOrEmpty(content.OutputFormat)) continue;
                var field = converter.FindField(content.OutputPath) ?? setting.FindField(content.OutputPath);
                var pattern = field?.SettingsType == null ? null
                    : ConverterFieldSettingsSerializerService.GetSettingsObject(content.XmlSetting, field.SettingsType, field.InitializeNewSettings)?.Pattern;
                var token = string.IsNullOrEmpty(pattern) ? $"[{content.OutputPath}]" : $"[{content.OutputPath}:{pattern}]";
                result.Append(Regex.Replace(content.OutputFormat, @"\[value\]", token.Replace("$", "$$"), RegexOptions.IgnoreCase));
            }
            return result.ToString();
        } // public static string GetFormatValueForWord()

        /// <summary>Checks if the capital setting is set for this converter field setting and if the converter sequence represents a cast and if all this conditions are met, return a capital string representation of the provided string.</summary>
        private static string CheckForCapitalString(IConverter converter, IConverterFieldSetting setting, string capitalString) {
            // Conversion to capitals happens only for cast settings that have
            // GuestsInCapitalLetters set, and only while the converter has a current element.
            if (!(setting is CastConverterFieldSetting xmlFieldSetting) || !xmlFieldSetting.XmlSetting.GuestsInCapitalLetters || converter.CurrentData == null) return capitalString;

            switch (converter.CurrentData) {
                case PossibleCast cast:
                {
                    // Text is converted to capitals when any Employee contract of the person spans
                    // the whole activity, from its start to its end, inclusive on both ends.
                    if (cast.Person.Contracts.Any(con =>
                        con.Period.Start <= cast.Activity.Start && con.Period.End >= cast.Activity.End &&
                        con.ContractType.ContractTypesCategory.ConvertToContractType() == ContractType.Employee)) {
                        capitalString = capitalString.ToUpper();
                    }
                }
                break;
            } // switch (converter.CurrentData)
            return capitalString;
        } // private string CheckForCapitalString(IConverter converter, IConverterFieldSetting setting, string capitalString)




        /// <summary>
        /// Parsing ignores case. Null, empty or unparseable names give defaultValue. Enum.TryParse
        /// also accepts numeric strings, including numbers that are not defined members of the
        /// enum.
        /// </summary>
        public static T GetEnumFromString<T>([CanBeNull] string name, T defaultValue) where T : struct, System.Enum {
            if (string.IsNullOrEmpty(name)) return defaultValue;
            if (!Enum.TryParse(name, true, out T result))
                result = defaultValue;
            return result;
        } // public static T GetEnumFromString<T>()


        #region data field parameters

        /// <summary>
        /// These are shared, unnamed fields used only to format raw values. The format strings "0"
        /// and "N2" are the defaults for integers and decimals.
        /// </summary>
        private static readonly DynamicNumberConverterField<int> IntegerField =
            new DynamicNumberConverterField<int>(string.Empty, i => i, "0");
        private static readonly DynamicNumberConverterField<double> DoubleField =
            new DynamicNumberConverterField<double>(string.Empty, d => d, "N2");
        private static readonly DynamicBoolConverterField<bool> BoolField =
            new DynamicBoolConverterField<bool>(string.Empty, d => d);
        private static readonly DynamicDateTimeConverterField<DateTime> DateTimeField =
            new DynamicDateTimeConverterField<DateTime>(string.Empty, d => d);

        public static string GetFieldValue(IConverterFieldSetting parameter, [CanBeNull]IDictionary<string,object> settingsDictionary, IFieldData field) {
            if (field.DataValue == null) return string.Empty;

            // Each cast assumes the boxed DataValue has exactly that type. A boxed value of
            // another numeric type, such as a decimal for Decimal, throws InvalidCastException.
            switch (field.FieldType.DataType) {
                case FieldDataType.String:
                case FieldDataType.List:
                case FieldDataType.Percent:
                case FieldDataType.Money:
                case FieldDataType.Settlement:
                    return field.DisplayText;
                case FieldDataType.Text:
                        return new ConvertHtml().GetPlainText((string)field.DataValue);
                case FieldDataType.Integer:
                    return IntegerField.GetValue((int)field.DataValue, parameter, settingsDictionary);
                case FieldDataType.Decimal: {
                    return DoubleField.GetValue((double)field.DataValue, parameter, settingsDictionary);
                }
                case FieldDataType.Bool: {
                    return BoolField.GetValue((bool)field.DataValue, parameter, settingsDictionary);
                }
                case FieldDataType.Date:
                    return DateTimeField.GetValue((DateTime)field.DataValue, parameter, settingsDictionary);
                default:
                    throw UnexpectedEnumValueException.Build(field.FieldType.DataType);
            } // switch (field.FieldType.DataType)
        } // public string GetFieldValue(ConverterFieldSetting parameter, IFieldData field)
        #endregion


        private static object s_converterFieldSettingsSerializerServiceLock = new object();
    } // public static class ConverterTools
} // namespace Jalbeno.Core.FieldConverter.Tools
