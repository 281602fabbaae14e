/*
 * Walks a list of records with a cursor and turns named fields of the current record into text or
 * image streams, and replaces field tokens in template strings. EvaluateString hands each token to
 * GetValue or, for Expression.Eval with a format, fills in the format text and evaluates it as an
 * expression. The private helpers resolve a name in one of three places: this converter's own
 * Fields, prefixed sub-converters (keyed by a prefix ending in a dot and cached per record), or
 * direct sub-converters that are tried with the unprefixed name. MoveNext must succeed before any
 * value lookup, because lookups index the list with the cursor, and each move clears the
 * sub-converter cache. GetFieldNamesAndDescriptions and FindField walk the same tree of
 * sub-converters to list or locate fields.
 */
using Jalbeno.Framework.Annotations;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using System.IO;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Exceptions;
using Jalbeno.Framework.ExpressionEvaluator;
using Jalbeno.Framework.FieldConverter;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Core.FieldConverter {
    public abstract partial class ConverterBase<T> : IConverter<T> {
        /// <summary>
        /// Records walked by the cursor; the constructors never leave this null, so an absent input
        /// becomes an empty list.
        /// </summary>
        private readonly IList<T> m_dataList;
        /// <summary>
        /// Cursor into m_dataList; -1 means no record is selected yet, and MoveNext only ever sets
        /// it within 0..Count-1.
        /// </summary>
        private int m_dataIndex;
        /// <summary>
        /// Per-record cache of prefixed sub-converters, keyed by the prefix including its trailing
        /// dot; MoveNext discards it so the next record builds fresh ones.
        /// </summary>
        private IDictionary<string, IConverter> m_subConverter;

        /// <summary>
        /// Stripped from incoming field names (case-insensitive) before the Fields lookup, but only
        /// when the name is longer than the prefix.
        /// </summary>
        [NotNull, Localizable(false)]
        public abstract string FieldNamePrefix { get; }

        /// <summary>
        /// This converter's own fields; null means it has none and every lookup falls through to
        /// sub-converters.
        /// </summary>
        [CanBeNull]
        public abstract Dictionary<string, IConverterField> Fields { get; }

        /// <summary>
        ///   Create a concrete instance of service, implementing the <see cref = "IConverter" />
        ///   interface.
        /// </summary>
        /// <param name = "data"></param>
        protected ConverterBase([CanBeNull] T data) : this(new List<T>(1) { data }) { }

        /// <summary>
        ///   Create a concrete instance of service, implementing the <see cref = "IConverter" />
        ///   interface.
        /// </summary>
        /// <param name = "data"></param>
        protected ConverterBase([CanBeNull] IList<T> data) {
            // A null list becomes empty, so MoveNext returns false at once; the single-item
            // constructor instead yields one slot even for a null item, so MoveNext succeeds once.
            m_dataList = data ?? new List<T>(0);
            m_dataIndex = -1;
        }

        /// <summary>Takes a snapshot of the sequence, so it is enumerated only once.</summary>
        /// <remarks>A bare null is ambiguous between these constructors: callers write (T)null for a converter over one
        /// missing record (its field names can still be listed), as ActWordConverterFieldSetting does.</remarks>
        protected ConverterBase([CanBeNull] IEnumerable<T> data) : this(data?.ToList()) { }

        /// <summary>
        /// Indexes the list with the raw cursor and has no bounds check, so it is only valid after
        /// a successful MoveNext.
        /// </summary>
        [CanBeNull]
        public virtual T CurrentItem {
            get {
                return m_dataList[m_dataIndex];
            }
        }

        /// <summary> Gibt die abzurufenden Daten für die Voreinstellung an</summary>
        public virtual PreloadSection? DataToPreload => null;

        /// <summary>
        /// Handed to every sub-converter before it is queried; CanInterpretExpressionField creates
        /// it (case-insensitive) if it is still null.
        /// </summary>
        public IDictionary<string, object> SettingsDictionary { get; set; }

        /// <summary> Ruft ein Objekt ab, das die aktuellen Daten bereitstellt</summary>
        public object CurrentData => m_dataIndex < 0 || m_dataIndex > m_dataList.Count ? null : CurrentItem;

        /// <summary>
        ///   Bestimmt, ob das Wertefeld veraltet ist und durch ein alternatives
        ///   Feld ersetzt wird. 
        /// </summary>
        public ObsoleteAttribute Obsolete { get; set; }

        /// <summary>
        /// Compared against the importance filter when a parent lists field names; converters below
        /// the filter are left out of suggestions.
        /// </summary>
        public Importance SuggestionImportance { get; set; }

        /// <summary>
        /// When set, a parent lists only this converter's prefix with an empty description instead
        /// of its individual fields.
        /// </summary>
        public bool SuggestKeyOnly { get; set; }

        /// <summary>
        /// Ersetzt Datenfelder aus einem Rumpftext
        /// </summary>
        /// <param name="formatString">Zu bearbeitender Rumpftext</param>
        /// <returns>Ersetzter Rumpftext</returns>
        public virtual string EvaluateString(string formatString) {
            // Null and empty templates give an empty result without creating a parser.
            if (string.IsNullOrEmpty(formatString)) {
                return string.Empty;
            }

            var fieldParser = new FieldParser() { IgnoreBadFormat = true };
            // Runs once per field token; returning without setting args.Replacement leaves that
            // token's replacement untouched.
            fieldParser.OnToken += (sender, args) => {
                var field = args.Field;
                var parameters = FieldConverterParameters.FromDictionary(field.Properties);
                string fieldValue;
                // For Expression.Eval the format text is itself the expression: its own fields are
                // filled in first, then the result is evaluated.
                if (string.Equals(field.Name, "Expression.Eval", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(parameters.Format)) {
                    // cannot use string.Format here because sometimes the result is a format string for parameters
                    // e.g. Expression.Eval "Str.ToString('EUR')" format: "¤ #,##0.00;¤ (#,##0.00)")
                    if (!CanInterpretExpressionField(parameters.Format, out fieldValue)) {
                        return;
                    }
                } else {
                    // All other fields are resolved by name, with the format as pattern and the
                    // whole parameter set passed along.
                    if (!GetValue(field.Name, out fieldValue, parameters.Format, parameters)) {
                        return;
                    }
                }

                // An empty value suppresses Before and Follow as well, so surrounding text only
                // appears next to real content.
                if (string.IsNullOrEmpty(fieldValue)) {
                    args.Replacement = string.Empty;
                    return;
                }

                // Example: Before "; " and value "X" give "; X"; with Follow also set, the Follow
                // text goes after the value.
                if (!string.IsNullOrEmpty(parameters.Before)) {
                    fieldValue = ConverterTools.DecodeWhitespaceCodes(parameters.Before) + fieldValue;
                }
                if (!string.IsNullOrEmpty(parameters.Follow)) {
                    fieldValue += ConverterTools.DecodeWhitespaceCodes(parameters.Follow);
                }

                args.Replacement = fieldValue;
            };
            return fieldParser.ParseString(formatString);
        }

        /// <summary>
        /// Lazy: Reset runs only when enumeration starts, and each yielded string is the template
        /// evaluated against the record the cursor currently points at.
        /// </summary>
        public IEnumerable<string> GetEvaluateStringIterator(string formatString) {
            Reset();
            while (MoveNext()) {
                yield return EvaluateString(formatString);
            }
        }

        /// <summary>
        ///   Wird nach dem Wechsel des Elements aufgerufen.
        /// </summary>
        /// <param name = "data"></param>
        protected virtual void OnMoveNext(T data) { }

        /// <summary>
        /// Convenience overload that passes no parameters, so field settings come from the
        /// serializer with a null input.
        /// </summary>
        public bool GetValue([Localizable(false)] string fieldName, out string fieldValue, string pattern) {
            return GetValue(fieldName, out fieldValue, pattern, null);
        }

        /// <summary>
        /// Example: prefix "Act." turns "act.Title" into "Title", while "Act." alone stays
        /// unchanged because the name must be longer than the prefix.
        /// </summary>
        private string FormatFieldName(string fieldName) {
            // convert to non-prefix name if necessary
            if (FieldNamePrefix != string.Empty && fieldName.Length > FieldNamePrefix.Length && fieldName.StartsWith(FieldNamePrefix, StringComparison.OrdinalIgnoreCase)) {
                fieldName = fieldName.Substring(FieldNamePrefix.Length);
            }

            return fieldName;
        }

        /// <summary>
        /// Returns true whenever a value field exists, even if the produced value is empty; false
        /// tells the caller to try another source.
        /// </summary>
        private bool GetValueByFields([NotNull] string fieldName, [NotNull] out string fieldValue, [CanBeNull] string pattern, [CanBeNull] object parameters) {
            var field = GetConverterField(fieldName);
            if (field == null) {
                fieldValue = string.Empty;
                return false;
            }

            if (field is IConverterField<T> converterField) {
                IConverterFieldSetting fieldSetting;
                // Parameters may be a serialized string (or null), a string dictionary, or a ready
                // settings object; any other type yields a null setting.
                if (parameters is string || parameters == null)
                {
                    fieldSetting = ConverterTools.ConverterFieldSettingsSerializerService.GetSettingsObject(parameters?.ToString(), converterField);
                }
                else if (parameters is IDictionary<string, string> parameterDict)
                {
                    fieldSetting = FieldConverterParameters.FromDictionary(parameterDict);
                }
                else
                {
                    fieldSetting = parameters as IConverterFieldSetting;
                }

                // pattern parameter has priority
                if (!string.IsNullOrEmpty(pattern) && fieldSetting != null) {
                    fieldSetting.Pattern = pattern;
                }

                // Reads the current record directly, so the cursor must be positioned by MoveNext.
                fieldValue = converterField.GetValue(m_dataList[m_dataIndex], fieldSetting, SettingsDictionary);
                return true;
            }

            // The name matched an image-only field, which cannot produce text.
            fieldValue = string.Empty;
            return false;
        }

        /// <summary>
        /// Mirrors GetValueByFields for image fields; a matching text-only field yields false and a
        /// null stream.
        /// </summary>
        private bool GetImageStreamByFields([NotNull] string fieldName, [CanBeNull] out Stream imageStream, [CanBeNull] string pattern, [CanBeNull] object parameters, IConverterContext converterContext)
        {
            var field = GetConverterField(fieldName);
            if (field == null) {
                imageStream = null;
                return false;
            }

            if (field is IImageConverterField<T> imageField) {
                IConverterFieldSetting fieldSetting;
                if (parameters is string || parameters == null)
                {
                    fieldSetting = ConverterTools.ConverterFieldSettingsSerializerService.GetSettingsObject(parameters?.ToString(), imageField);
                }
                else if (parameters is IDictionary<string, string> parameterDict)
                {
                    fieldSetting = FieldConverterParameters.FromDictionary(parameterDict);
                }
                else
                {
                    fieldSetting = parameters as IConverterFieldSetting;
                }

                // pattern parameter has priority
                if (!string.IsNullOrEmpty(pattern) && fieldSetting != null)
                {
                    fieldSetting.Pattern = pattern;
                }

                imageStream = imageField.GetImageStream(m_dataList[m_dataIndex], fieldSetting, SettingsDictionary, converterContext);
                return true;
            }

            imageStream = null;
            return false;
        }

        /// <summary>
        /// True also covers a known prefix whose sub-converter is null; that case reports success
        /// with an empty value.
        /// </summary>
        private bool GetValueBySubConverter([NotNull] string fieldName, [NotNull] out string fieldValue, [CanBeNull] string pattern, [CanBeNull] object parameters) {
            IConverter subConverter;
            string subConverterFieldName;
            if (FindSubConverter(fieldName, out subConverter, out subConverterFieldName)) {
                if (subConverter != null) {
                    subConverter.SettingsDictionary = SettingsDictionary;
                    return subConverter.GetValue(subConverterFieldName, out fieldValue, pattern, parameters);
                }

                fieldValue = string.Empty;
                return true;
            }

            fieldValue = string.Empty;
            return false;
        }

        private bool GetImageStreamBySubConverter([NotNull] string fieldName, [CanBeNull] out Stream imageStream, [CanBeNull] string pattern, [CanBeNull] object parameters, IConverterContext converterContext)
        {
            IConverter subConverter;
            string subConverterFieldName;
            if (FindSubConverter(fieldName, out subConverter, out subConverterFieldName))
            {
                if (subConverter != null)
                {
                    subConverter.SettingsDictionary = SettingsDictionary;
                    return subConverter.GetImageStream(subConverterFieldName, out imageStream, pattern, parameters, converterContext);
                }

                imageStream = null;
                return true;
            }

            imageStream = null;
            return false;
        }

        /// <summary>
        /// Splits at the first dot only: "Customer.Address.City" gives key "Customer." and
        /// remainder "Address.City", which the sub-converter can split again.
        /// </summary>
        private bool FindSubConverter(string fieldName, [CanBeNull] out IConverter subConverter, [CanBeNull] out string subConverterFieldName) {
            if (fieldName.Contains('.') && SubConverter != null) {
                var idx = fieldName.IndexOf('.');
                var converterId = fieldName.Substring(0, idx + 1);
                subConverterFieldName = fieldName.Substring(idx + 1);
                // Uses the current record as input to the sub-converter delegate, so the cursor
                // must be positioned.
                if (GetSubConverter(converterId, m_dataList[m_dataIndex], out subConverter, SubConverter)) {
                    if (subConverter != null) {
                        subConverter.SettingsDictionary = SettingsDictionary;
                    }
                    return true;
                }
            }

            subConverter = null;
            subConverterFieldName = null;
            return false;
        }

        /// <summary>
        /// Each direct sub-converter receives the full, unprefixed name; the first one that reports
        /// success wins, so list order sets precedence.
        /// </summary>
        private bool GetValueByDirectSubConverter([NotNull] string fieldName, [NotNull] out string fieldValue, [CanBeNull] string pattern, [CanBeNull] object parameters) {
            if (DirectSubConverter == null || DirectSubConverter.Count == 0) {
                fieldValue = string.Empty;
                return false;
            }

            foreach (var directConverter in DirectSubConverter) {
                if (directConverter != null) {
                    // Built anew on every call rather than cached, over the current record.
                    var subConverter = directConverter(CurrentItem);
                    subConverter.SettingsDictionary = SettingsDictionary;
                    // A new converter starts before its first record, so it is moved once before
                    // being queried.
                    subConverter.MoveNext();
                    if (subConverter.GetValue(fieldName, out fieldValue, pattern, parameters)) {
                        return true;
                    }
                }
            }

            fieldValue = string.Empty;
            return false;
        }

        private bool GetImageStreamByDirectSubConverter([NotNull] string fieldName, [CanBeNull] out Stream imageStream, [CanBeNull] string pattern, [CanBeNull] object parameters, IConverterContext converterContext)
        {
            if (DirectSubConverter == null || DirectSubConverter.Count == 0)
            {
                imageStream = null;
                return false;
            }

            foreach (var directConverter in DirectSubConverter)
            {
                if (directConverter != null)
                {
                    var subConverter = directConverter(CurrentItem);
                    subConverter.SettingsDictionary = SettingsDictionary;
                    subConverter.MoveNext();
                    if (subConverter.GetImageStream(fieldName, out imageStream, pattern, parameters, converterContext))
                    {
                        return true;
                    }
                }
            }

            imageStream = null;
            return false;
        }

        /// <summary>
        ///   Ruft Daten für verschachtelte Daten (Felder beginnen mit einer bestimmten Zeichenfolge)
        /// </summary>
        /// <param name = "prefix">Prefix</param>
        /// <param name = "data">Datenobjekt</param>
        /// <param name = "converter">Gefundener Unterkonverter</param>
        private bool GetSubConverter(string prefix, T data, [CanBeNull] out IConverter converter, IDictionary<string, Func<T, IConverter>> subConverter) {
            // A cached converter for this prefix is returned as is; only on a cache miss is the
            // delegate looked up and invoked.
            if (m_subConverter == null || !m_subConverter.TryGetValue(prefix, out converter)) {
                Func<T, IConverter> subConverterDelegate;
                if (!subConverter.TryGetValue(prefix, out subConverterDelegate)) {
                    converter = null;
                    return false;
                }
                // A rights failure is rethrown with the prefix attached so the message identifies
                // which sub-converter was refused.
                try {
                    converter = subConverterDelegate(data);
                    converter.SettingsDictionary = SettingsDictionary;
                }
                catch(NoUserRightsException e)
                {
                    throw new NoUserRightsException(prefix, e);
                }
                if (m_subConverter == null) {
                    m_subConverter = new Dictionary<string, IConverter>();
                }
                // Cached before MoveNext; later lookups for the same prefix on this record reuse
                // the converter already on its first record.
                m_subConverter.Add(prefix, converter);
                converter.MoveNext();
            }
            return true;
        }

        /// <summary>
        ///   Ruft den Wertefeld-Inhalt aus den mitgegebenen Eingangsdaten aus dem angegebenen Wertefeld ab.
        /// </summary>
        /// <param name = "data">Internes Datenobjekt.</param>
        /// <param name = "fieldName">Name des interpolierten Feldes</param>
        /// <param name = "fieldValue">Inhalt des Interpolierten Feldes</param>
        /// <returns></returns>
        protected virtual bool InternalGetValue(T data, [NotNull] string fieldName, [NotNull] out string fieldValue, [CanBeNull] string pattern, [CanBeNull] object parameters) {
            // Default hook finds nothing; derived converters override it to supply values computed
            // in code.
            fieldValue = string.Empty;
            return false;
        }

        /// <summary>
        /// Default image hook finds nothing; derived converters override it to supply image streams
        /// computed in code.
        /// </summary>
        protected virtual bool InternalGetImageStream(T data, [NotNull] string fieldName, [CanBeNull] out Stream imageStream, [CanBeNull] string pattern, [CanBeNull] object parameters, IConverterContext converterContext)
        {
            imageStream = null;
            return false;
        }

        /// <summary>
        ///   Liefert ein Dictionary alle unterstützten Felder und deren Beschreibung zurück.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public virtual IDictionary<string, string> GetFieldNamesAndDescriptions(FieldNameFilterOptions options, int currentDepth = 0) {
            // Fields marked obsolete are left out; fields that are not ConverterFieldBase<T> have
            // no Obsolete value here and are always kept.
            var fieldNamesWithDescriptions = Fields != null
                ? Fields.Where(n => ((n.Value as ConverterFieldBase<T>)?.Obsolete) == null)
                .ToDictionary(a => a.Key, a => a.Value.Description, StringComparer.OrdinalIgnoreCase)
                : new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            var importanceFilter = options.ImportanceFilter;
            // Example: with SearchDepth 1, the top level (depth 0) uses the caller's filter, while
            // its sub-converters at depth 1 and deeper are listed only if at least Needed.
            if (currentDepth >= options.SearchDepth) {
                importanceFilter = Importance.Needed;
            }

            if (options.WithSubConverter && DirectSubConverter != null) {
                foreach (var directConverter in DirectSubConverter) {
                    // Built over default(T) only to read its metadata and names; its fields merge
                    // unprefixed, and names already present keep their first description.
                    var subConverter = directConverter(default);
                    if (subConverter.Obsolete == null && subConverter.SuggestionImportance >= importanceFilter) {
                        foreach (var subItem in subConverter.GetFieldNamesAndDescriptions(options, currentDepth + 1)) {
                            if (!fieldNamesWithDescriptions.ContainsKey(subItem.Key)) {
                                fieldNamesWithDescriptions.Add(subItem.Key, subItem.Value);
                            }
                        }
                    }
                }
            }

            // Prefixed sub-converters are considered even without WithSubConverter, but then
            // contribute only their key.
            if (SubConverter != null) {
                foreach (var subConverterDelegate in SubConverter) {
                    var converterId = subConverterDelegate.Key;
                    var subConverter = subConverterDelegate.Value(default);
                    if (subConverter.Obsolete == null && subConverter.SuggestionImportance >= importanceFilter) {
                        // Recursion is skipped for a sub-converter of this converter's own type,
                        // which would list the same names again, unless it is the generic
                        // DynamicConverter type.
                        if (options.WithSubConverter && !subConverter.SuggestKeyOnly && (subConverter.GetType() != GetType() || subConverter.GetType().Name == "DynamicConverter`1")) {
                            foreach (var subItem in subConverter.GetFieldNamesAndDescriptions(options, currentDepth + 1)) {
                                // Example: key "Customer." and sub-field "Name" give
                                // "Customer.Name".
                                fieldNamesWithDescriptions.TryAdd(converterId + subItem.Key, subItem.Value);
                            }
                        } else {
                            fieldNamesWithDescriptions.TryAdd(converterId, string.Empty);
                        }
                    }
                }
            }

            return fieldNamesWithDescriptions;
        }

        /// <summary>
        ///   Wechselt den internen Daten-Cache mit dem nächsten Eintrag im Daten-Array.
        /// </summary>
        /// <returns>
        ///   <c>false</c>, wenn kein weiterer Datensatz mehr verfügbar ist.
        /// </returns>
        public bool MoveNext() {
            // At the end of the list the cursor stays on the last record, so CurrentItem remains
            // valid after MoveNext returns false; on an empty list it stays at -1.
            var newIndex = m_dataIndex + 1;

            if (newIndex < 0 || newIndex >= m_dataList.Count) {
                return false;
            }

            m_dataIndex = newIndex;
            // Clears the prefixed sub-converters built for the previous record.
            m_subConverter = null;
            // Called after the index changes, so overrides see CurrentItem already equal to data.
            OnMoveNext(m_dataList[m_dataIndex]);
            return true;
        }

        /// <summary>
        /// Setzt den Datenpointer auf die erste Position zurück.
        /// </summary>
        public void Reset() {
            // Only moves the cursor back; the sub-converter cache is cleared by the next MoveNext.
            m_dataIndex = -1;
        }

        /// <summary>
        /// Default has no condition type for any field; derived converters may override.
        /// </summary>
        [CanBeNull]
        public virtual Type GetConditionType([NotNull] string fieldname) {
            return null;
        }

        /// <summary>
        /// Applies the same prefix rule as FormatFieldName, then returns a field only if it is a
        /// value or image field for T; fields for other record types count as missing.
        /// </summary>
        [CanBeNull]
        protected virtual IConverterField GetConverterField(string fieldName) {
            if (!string.IsNullOrEmpty(FieldNamePrefix) && fieldName.StartsWith(FieldNamePrefix, StringComparison.OrdinalIgnoreCase) && fieldName.Length > FieldNamePrefix.Length) {
                fieldName = fieldName.Substring(FieldNamePrefix.Length);
            }

            if (Fields == null) {
                return null;
            }

            if (Fields.TryGetValue(fieldName, out var field)) {
                if (field is IConverterField<T> || field is IImageConverterField<T>) {
                    return field;
                }
                return null;
            }

            return null;
        }

        /// <summary>
        ///   Find the converter field, that is referenced by the field name.
        /// </summary>
        /// <param name = "fieldName">Name of the field.</param>
        /// <returns>The found converter field or <c>null</c>.</returns>
        [CanBeNull]
        public virtual IConverterField FindField(string fieldName) {
            // Search order is: own fields, then direct sub-converters for undotted names, then
            // prefixed sub-converters, then direct sub-converters for dotted names.
            var converterField = GetConverterField(fieldName);
            if (converterField != null) {
                return converterField;
            }

            // An undotted name never reaches the prefixed sub-converters; if no direct
            // sub-converter knows it, the search ends here.
            if (!fieldName.Contains('.') && DirectSubConverter != null) {
                foreach (var directSubConverter in DirectSubConverter) {
                    var subConverter = directSubConverter(CurrentItem);
                    if (subConverter != null) {
                        subConverter.MoveNext();
                        converterField = subConverter.FindField(fieldName);
                        if (converterField != null) {
                            return converterField;
                        }
                    }
                }
                return null;
            }

            if (SubConverter != null) {
                // Uses a case-sensitive StartsWith, and only the first matching key in the
                // dictionary's enumeration order is used.
                var subConverterDelegates = (from sc in SubConverter
                                             where fieldName.StartsWith(sc.Key)
                                             select sc).ToList();
                if (subConverterDelegates.Count > 0) {
                    var subConverter = subConverterDelegates.First().Value(CurrentItem);
                    if (subConverter != null) {
                        subConverter.MoveNext();
                        // The result of the matched sub-converter is returned even when null, so
                        // direct sub-converters are not tried after a prefix match.
                        return subConverter.FindField(fieldName.Replace(subConverterDelegates.First().Key, string.Empty));
                    }
                }
            }

            // Dotted names that matched no prefix are offered unchanged to the direct
            // sub-converters.
            if (fieldName.Contains('.') && DirectSubConverter != null) {
                foreach (var directSubConverter in DirectSubConverter) {
                    var subConverter = directSubConverter(CurrentItem);
                    if (subConverter != null) {
                        subConverter.MoveNext();
                        converterField = subConverter.FindField(fieldName);
                        if (converterField != null) {
                            return converterField;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Liefert einen bestimmten Kind Converter zurück.
        /// </summary>
        /// <param name="converterId">Die Id des Converters und nicht die ggf. auf MoveNext geänderte Reihenfolge. </param>
        /// <returns>null wenn Converter nicht verfügbar ist.</returns>
        [CanBeNull]
        public IConverter GetChildConverter(string converterId) {
            // Looks the id up in the parameterless delegate table; with the base table (null) this
            // always returns null.
            var subConverter = GetChildConverter();
            if (subConverter == null) {
                return null;
            }
            // ReSharper disable once AssignNullToNotNullAttribute
            if (!subConverter.TryGetValue(converterId, out var subConverterDelegate)) {
                return null;
            }
            // Invokes the delegate on every call, so each call returns a newly built converter.
            return subConverterDelegate();
        }

        /// <summary>
        /// Liefert ein Dictionary (Keys wie gewohnt) von Konvertern.
        /// </summary>
        /// <returns>Ein Dictionary mit einem Converter Delegate.</returns>
        /// <remarks>Dieser Implementierung liefert null zurück.</remarks>
        [CanBeNull]
        public virtual IDictionary<string, Func<IConverter>> GetChildConverter() {
            // Base has no child converters; overrides supply id-to-delegate entries.
            return null;
        }

        /// <summary>
        /// Erstellt ein Dictionary aller Unterkonverter dieses Converters.
        /// </summary>
        [CanBeNull]
        public virtual Dictionary<string, Func<T, IConverter>> SubConverter {
            // Returns a new empty dictionary on each access, so entries added to it are lost;
            // derived converters override it with prefix-to-delegate entries.
            get {
                return new Dictionary<string, Func<T, IConverter>>();
            }
        }

        [CanBeNull]
        protected virtual List<Func<T, IConverter>> DirectSubConverter {
            // Likewise new and empty on each access; overrides supply delegates whose converters
            // answer unprefixed names.
            get {
                return new List<Func<T, IConverter>>();
            }
        }

        /// <summary>
        /// Fills the fields inside the format text, then parses and evaluates the resulting text;
        /// false means either parse or evaluation failed, or the result was null.
        /// </summary>
        private bool CanInterpretExpressionField(string fieldFormat, out string result)
        {
            if (SettingsDictionary == null)
            {
                // Created here so the invariant-culture key can be written; the new dictionary
                // stays on this converter afterwards.
                SettingsDictionary = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            }

            // The invariant culture key is set only while the format text is interpolated, so
            // numbers pasted into the expression parse the same way in every culture. It is
            // restored to the caller's value before evaluation, so later fields use the caller's number format again.
            var hadCulture = SettingsDictionary.TryGetValue("DefaultNumberFormatCultureName", out var previousCulture);
            SettingsDictionary["DefaultNumberFormatCultureName"] = "Invariant"; // interpolate string as invariant number format
            string preformatted;
            try
            {
                preformatted = EvaluateString(fieldFormat);
            }
            finally
            {
                if (hadCulture)
                {
                    SettingsDictionary["DefaultNumberFormatCultureName"] = previousCulture;
                }
                else
                {
                    SettingsDictionary.Remove("DefaultNumberFormatCultureName");
                }
            }
            // Context.Default is shared process-wide state; it is reset and the nguid function is
            // registered again before each expression is obtained.
            Context.Default.Reset();
            Context.Default.Functions.Add("nguid", new StaticFunction("nguid", delegate (object[] parameters)
            {
                var guid = Guid.NewGuid();
                if (parameters.Length != 0)
                {
                    // With an argument, it is used as a Guid format string, e.g. "N" gives 32 hex
                    // digits without hyphens; without one, the default hyphenated form is
                    // returned.
                    return guid.ToString(parameters[0].ToString());
                }
                return guid.ToString();
            }, 0, 1));
            // Expressions are cached by their text, so the same filled-in text reuses a parsed
            // expression.
            var expr = ExpressionCache.Default.GetOrAddExpression(preformatted);
            if (expr.Errors.Count == 0)
            {
                var toString = expr.Eval();
                // Errors are checked again after Eval, because evaluation can add errors that
                // parsing did not.
                if (expr.Errors.Count == 0 && toString != null)
                {
                    result = toString.ToString();
                    return true;
                }
            }

            // On failure the token handler returns without a replacement.
            result = null;
            return false;
        }
    }
}
