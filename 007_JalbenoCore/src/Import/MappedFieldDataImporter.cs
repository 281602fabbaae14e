/*
 * Imports rows of a DataTable into existing or newly created TData objects by mapping file columns
 * to import fields. Configure must run first: it resolves each mapping's FieldId against the
 * controller's fields, builds the identity mappings ordered by rank and loads the repository that
 * later lookups search. For each row, ImportFromTable reads the identity values and finds the
 * target object by rank or takes it from a data-object column, and it may create a new one.
 * ImportRecord then writes the mapped values, saves, and writes the attachment values. Progress
 * and errors go to a shared log builder, and counts go to the FileImportResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Commands;
using Jalbeno.DataClasses;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.Import;
using Jalbeno.Core.Import.DataProvider;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Csv;

namespace Jalbeno.Core.Import
{
    public abstract class MappedFieldDataImporter<TData> : DataImporter where TData : class
    {
        /// <summary>
        /// Objects searched by identity lookups; filled once by Configure from GetDataRepository.
        /// </summary>
        protected IList<TData> m_dataRepository;
        /// <summary>
        /// Controller fields keyed case-insensitively by ImportFieldId; one field object is shared
        /// by every mapping that names that id.
        /// </summary>
        private Dictionary<string, IImportField<TData>> m_availableImportFields;
        /// <summary>
        /// Identity mappings sorted by ascending IdentityRank; GetIdentityValues and
        /// GetIdentityValueInformation both rely on this order.
        /// </summary>
        protected IList<MappedIdentityField<TData>> m_identityMappings;
        /// <summary>
        /// Mappings with a known FieldId, in settings order, as resolved in Configure.
        /// </summary>
        private IList<MappedImportField<TData>> m_importFieldMappings;
        protected abstract IList<TData> GetDataRepository();

        [LocalizationRequired]
        protected abstract string ImportLogPhraseImportingData { get; }

        [LocalizationRequired]
        protected abstract string ImportLogPhraseDataNotFound { get; }

        protected abstract bool SaveData(TData data, IDataImportSettings settings, StringBuilder logBuilder,
            [CanBeNull] DataRow originalDataRow, [CanBeNull] string baseUri);


        /// <summary>
        /// When a subclass names a column here and the table contains it, each row carries its
        /// target object directly and identity lookup is bypassed.
        /// </summary>
        public virtual string DataObjectColumnName => null;

        /// <summary>
        /// When false, rows without identity values or without a matching object are skipped
        /// instead of creating new data.
        /// </summary>
        protected virtual bool SupportsDataCreation => false;

        public IMappedFieldDataImportSettings Settings { get; set; }

        protected override string GetDownloadTargetFileName()
        {
            return "import_data.csv";
        }

        protected override IEnumerable<FileInfo> GetFilesToImport(DirectoryInfo directory)
        {
            // Only files whose extension some registered provider supports are imported.
            return directory.GetFiles().Where(fi => m_dataImporter.SupportsFormat(fi.Extension));
        }

        /// <summary>
        /// The steps run in this order because GetImportingFields reads m_availableImportFields and
        /// the identity list is derived from the resolved mappings; ToDictionary throws if the
        /// controller reports two fields whose ids are equal when case is ignored.
        /// </summary>
        protected override void Configure(IDataImportController importController, IDataImportSettings importSettings)
        {
            IMappedFieldDataImportSettings mappedFieldDataImportSettings =
                (IMappedFieldDataImportSettings)importSettings;
            Dictionary<string, IImportField<TData>> importFields =
                ((IMappedFieldDataImportController<TData>)importController).GetAvailableFields()
                    .ToDictionary(f => f.ImportFieldId, StringComparer.OrdinalIgnoreCase);
            // Every mapped FieldId must be known to the controller (mappings without one are
            // ignored), otherwise the whole configuration is rejected before any file is read.
            if (!VerifyFields(mappedFieldDataImportSettings, importFields))
                throw new Exception(Properties.Resources.DataImporter_InvalidSettingsMessage_UnknownFields);
            m_availableImportFields = importFields;
            // ToList forces the lazy iterator now; with no log builder, unknown ids would be
            // dropped silently, which VerifyFields has already ruled out.
            m_importFieldMappings = GetImportingFields(mappedFieldDataImportSettings, null).ToList();
            // The cast requires every identity-mapped field to implement IIdentityField<TData>;
            // otherwise Configure throws.
            m_identityMappings = m_importFieldMappings.Where(m => m.Mapping.IsIdentityMapping)
                .OrderBy(m => m.Mapping.IdentityRank).Select(n => new MappedIdentityField<TData>()
                {
                    Mapping = n.Mapping,
                    Field = (IIdentityField<TData>)n.Field
                }).ToList();
            Settings = mappedFieldDataImportSettings;
            // The repository is loaded once here and reused for every row of every file until
            // Configure runs again.
            m_dataRepository = GetDataRepository();
        }

        private static bool VerifyFields(IMappedFieldDataImportSettings settings,
            Dictionary<string, IImportField<TData>> importFields)
        {
            // Mappings with an empty FieldId pass, since GetImportingFields skips them.
            return settings.Mappings.All(mapping => string.IsNullOrEmpty(mapping.FieldId) || importFields.ContainsKey(mapping.FieldId));
        }

        protected override FileImportResult ImportFromFile(string fileName, Encoding fileEncoding,
            [CanBeNull] IDataImportSettings importSettings, StringBuilder logBuilder)
        {
            FileImportResult result = new FileImportResult();
            logBuilder.AppendLine(
                string.Format(Properties.Resources.DataImporter_ImportLogPhrase_ImportingFile, fileName));
            // Format settings come from the file's extension; the caller's encoding overrides
            // whatever default they carry.
            DataImportFileFormatSettings settings = GetSettings(fileName);
            settings.Encoding = fileEncoding;
            DataTable tableFromFile = GetTableFromFile(fileName, settings, ref result, ref logBuilder);

            // File imports pass no base URI.
            ImportFromTable(tableFromFile, ref result, ref logBuilder, null);
            return result;
        }

        /// <summary>
        /// Valid only after Configure; names compare case-insensitively, so 'Email' and 'EMAIL'
        /// collapse into one entry.
        /// </summary>
        public HashSet<string> GetFieldNames()
        {
            return m_importFieldMappings
                .Select(n => n.Mapping.FieldNameInFile).ToHashSet(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Cancels the whole table if a required column is missing; otherwise each processed row
        /// adds one to exactly one of NumSkipped, NumImported or NumErrors.
        /// </summary>
        public void ImportFromTable(DataTable table, ref FileImportResult result, ref StringBuilder logBuilder, string baseUri)
        {
            // The first data row is logged as line 1.
            int lineNumber = 1;
            DataColumnCollection columns = table.Columns;
            List<string> columnNames = new List<string>(columns.Count);
            foreach (DataColumn column in columns)
                columnNames.Add(column.ColumnName);
            if (!VerifyFieldNames(columnNames, Settings, logBuilder))
            {
                logBuilder.AppendLine(Properties.Resources.DataImporter_ImportLogPhrase_VerificationFailed);
                result.Cancelled = true;
            }
            else
            {
                // Shared by all rows of this table and passed to every field's SetValue.
                Dictionary<string, object> dataCache = new Dictionary<string, object>();
                bool useImportData = DataObjectColumnName != null && table.Columns.Contains(DataObjectColumnName);
                foreach (DataRow record in table.Rows)
                {
                    logBuilder.AppendLine(
                        string.Format(Properties.Resources.DataImporter_ImportLogPhrase_ImportingLine, lineNumber++));
                    List<Tuple<string, MappedIdentityField<TData>>> identityValues = GetIdentityValues(record);
                    // With no identity mappings the list is empty and All returns true, so such
                    // rows are also treated as lacking identity.
                    if (identityValues.All(n => string.IsNullOrEmpty(n.Item1)) && !SupportsDataCreation)
                    {
                        logBuilder.AppendLine(Properties.Resources.DataImporter_ImportLogPhrase_IdentityValueIsMissing);
                        ++result.NumSkipped;
                    }
                    else
                    {
                        string resultDescription = null;
                        TData foundData;
                        if (useImportData)
                        {
                            // A null cell leaves foundData null, which then takes the not-found
                            // path below.
                            if (!record.IsNull(DataObjectColumnName) && record[DataObjectColumnName] is not DBNull)
                            {
                                foundData = (TData)record[DataObjectColumnName];
                            }
                            else
                            {
                                foundData = null;
                            }
                        }
                        else
                        {
                            // resultDescription is null when nothing matched, and it lists the
                            // tried column=value pairs when something did.
                            foundData = FindDataByIdentityFields(identityValues, out resultDescription);
                        }
                        if (foundData == null)
                        {
                            if (!SupportsDataCreation)
                            {
                                logBuilder.AppendLine(string.Format(ImportLogPhraseDataNotFound,
                                    GetIdentityValueInformation(identityValues)));
                                ++result.NumSkipped;
                                continue;
                            }

                            // Subclasses can refuse creation per row; a refusal counts the row as
                            // skipped, with no log text added at this point.
                            if (!CanCreateData(record, Settings, logBuilder))
                            {
                                ++result.NumSkipped;
                                continue;
                            }
                            // The base implementation returns null, so creation only yields an
                            // object when a subclass overrides it.
                            foundData = GetNewData(logBuilder);
                        }
                        else
                        {
                            logBuilder.AppendLine(useImportData ? $"Manuelles Mapping für: {foundData}" : resultDescription);
                        }

                        // A false return, from a failed save of new data or an exception while
                        // saving, counts as an error.
                        if (ImportRecord(record, foundData, dataCache, Settings, logBuilder, baseUri))
                            ++result.NumImported;
                        else
                            ++result.NumErrors;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only the post-import events for the row; an exception is logged and reported as
        /// false.
        /// </summary>
        public bool DeleteRecord(DataRow record, IMappedFieldDataImportSettings settings, StringBuilder logBuilder, string baseUri)
        {
            try
            {
                DoPostImportEvents(settings, baseUri, record, logBuilder);
            }
            catch (Exception ex)
            {
                AppendExceptionLogText(logBuilder, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the plain fields, saves, then writes the attachment fields; per-field failures
        /// are logged and skipped, so one bad value does not stop the row.
        /// </summary>
        public bool ImportRecord(DataRow record, TData data, Dictionary<string, object> dataCache, IMappedFieldDataImportSettings settings, StringBuilder logBuilder, string baseUri)
        {
            // ToList evaluates the PreserveExistingData checks before any value of this row is
            // written, so they see the object's prior state.
            List<MappedImportField<TData>> importingFields = GetValidatedImportingFields(record, data, logBuilder).ToList();
            foreach (MappedImportField<TData> mappedImportField in importingFields.Where(n => !n.Mapping.IsAttachment))
            {
                string importValue = GetImportValue(mappedImportField.Mapping, record);
                try
                {
                    // The same field object serves every mapping with its FieldId, so this
                    // mapping's configuration is reapplied before each use.
                    ConfigureField(mappedImportField.Field, mappedImportField.Mapping.FieldConfiguration);
                    // Values are compared as text before and after the write, and only real
                    // changes are logged, e.g. 'City: Old => New'.
                    string valueBefore = mappedImportField.Field.GetCurrentValue(data) ?? string.Empty;
                    mappedImportField.Field.SetValue(data, importValue, dataCache, logBuilder);
                    string valueAfter = mappedImportField.Field.GetCurrentValue(data) ?? string.Empty;
                    if (!string.Equals(valueBefore, valueAfter))
                        logBuilder.AppendLine($"\t\t{mappedImportField.Field.ImportFieldId}: {valueBefore} => {valueAfter}");
                }
                catch (Exception ex)
                {
                    logBuilder.Append(
                        $"\t\t{mappedImportField.Field.ImportFieldId}: {Properties.Resources.DataImporter_ImportLogPhrase_UnknownExceptionOnImportingValue}");
                    AppendExceptionLogText(logBuilder, ex);
                }
            }

            try
            {
                // A failed save returns false only for new objects; for existing ones processing
                // continues to the attachments and returns true.
                if (!SaveData(data, settings, logBuilder, record, baseUri))
                {
                    if (((ts_DataClass)(data as ts_DataPerson)).IsNew)
                    {
                        return false;
                    }
                }

                // Attachment values are set after the save and are not saved again in this method.
                foreach (MappedImportField<TData> mappedImportField in importingFields.Where(n => n.Mapping.IsAttachment))
                {
                    string importValue = GetImportValue(mappedImportField.Mapping, record);
                    try
                    {
                        if (!string.IsNullOrEmpty(importValue))
                        {
                            // Names resolve under the attachments subfolder of the download
                            // target; GetAttachmentPath throws for names that leave it, and the
                            // catch below logs that.
                            importValue = GetAttachmentPath(
                                Path.Combine(settings.GetDownloadTargetFolder(), "attachments"), importValue);
                            mappedImportField.Field.SetValue(data, importValue, dataCache, logBuilder);
                            logBuilder.AppendLine($"\t\t{mappedImportField.Field.ImportFieldId}: {importValue}");
                            
                        }
                    }
                    catch (Exception ex)
                    {
                        logBuilder.Append(
                            $"\t\t{mappedImportField.Field.ImportFieldId}: {Properties.Resources.DataImporter_ImportLogPhrase_UnknownExceptionOnImportingValue}");
                        AppendExceptionLogText(logBuilder, ex);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                logBuilder.AppendLine(Properties.Resources
                    .DataImporter_ImportLogPhrase_SavePersonDataFailed);
                AppendExceptionLogText(logBuilder, ex);
                return false;
            }
        }

        /// <summary>
        /// Rejects names that resolve outside the folder: '../x.pdf' gives a relative path starting
        /// with '..' and a separator, and a different root gives a rooted relative path, so both
        /// throw, while 'sub/../a.pdf' passes; returns the unresolved combination of folder and
        /// name.
        /// </summary>
        private static string GetAttachmentPath(string attachmentsFolder, string fileName)
        {
            string basePath = Path.GetFullPath(attachmentsFolder);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            string relativePath = Path.GetRelativePath(basePath, fullPath);
            if (relativePath == ".." ||
                relativePath.StartsWith(".." + Path.DirectorySeparatorChar) ||
                relativePath.StartsWith(".." + Path.AltDirectorySeparatorChar) ||
                Path.IsPathRooted(relativePath))
            {
                throw new InvalidDataException($"Attachment path is outside the attachments folder: {fileName}");
            }

            return Path.Combine(attachmentsFolder, fileName);
        }

        /// <summary>
        /// Writes a delimited block with the upper-cased exception type name, the message and the
        /// stack trace.
        /// </summary>
        private static void AppendExceptionLogText(StringBuilder stringBuilder, Exception exception)
        {
            stringBuilder
                .AppendLine()
                .AppendLine("=====")
                .AppendLine(exception.GetType().Name.ToUpperInvariant())
                .AppendLine(exception.Message)
                .AppendLine("-----")
                .AppendLine(exception.StackTrace)
                .AppendLine("=====");
        }

        /// <summary>
        /// Lazy filter: a mapping is kept when its value is non-empty or ImportEmptyValues is set,
        /// and dropped when PreserveExistingData applies and the field already holds data; a
        /// failing emptiness check logs the message and drops the field.
        /// </summary>
        private IEnumerable<MappedImportField<TData>> GetValidatedImportingFields(DataRow record, TData data,
            StringBuilder logBuilder)
        {
            foreach (MappedImportField<TData> mappedImportField in m_importFieldMappings)
            {
                if (!string.IsNullOrEmpty(GetImportValue(mappedImportField.Mapping, record)) ||
                    mappedImportField.Mapping.ImportEmptyValues)
                {
                    try
                    {
                        if (mappedImportField.Mapping.PreserveExistingData &&
                            !mappedImportField.Field.IsCurrentlyEmpty(data))
                            continue;
                    }
                    catch (Exception ex)
                    {
                        logBuilder.AppendLine(string.Format(
                            Properties.Resources.DataImporter_ImportLogPhrase_UnknownExceptionOnImportingValue,
                            ex.Message));
                        continue;
                    }

                    yield return mappedImportField;
                }
            }
        }

        /// <summary>
        /// Skips mappings without a FieldId and applies each mapping's configuration as its field
        /// is resolved; unknown ids are logged only when a log builder is given.
        /// </summary>
        private IEnumerable<MappedImportField<TData>> GetImportingFields(IMappedFieldDataImportSettings settings,
            StringBuilder logBuilder = null)
        {
            foreach (FieldMapping mapping in settings.Mappings.Where(n => !string.IsNullOrEmpty(n.FieldId)))
            {
                if (m_availableImportFields.TryGetValue(mapping.FieldId, out IImportField<TData> importField))
                {
                    ConfigureField(importField, mapping.FieldConfiguration);
                    yield return new MappedImportField<TData>()
                    {
                        Mapping = mapping,
                        Field = importField
                    };
                }
                else if (logBuilder != null)
                {
                    logBuilder.AppendLine(string.Format(
                        Properties.Resources.DataImporter_ImportLogPhrase_InternalErrorFieldNotFound, mapping.FieldId));
                }
            }
        }

        /// <summary>
        /// Order matters: a fixed value wins even if the column exists, and an optional mapping
        /// whose column is absent yields null instead of failing on the missing column.
        /// </summary>
        protected string GetImportValue(FieldMapping mapping, DataRow record)
        {
            if (mapping.IsFixedValueField)
            {
                return mapping.GetFixedValue();
            }

            if (mapping.IsFieldOptional && !record.Table.Columns.Contains(mapping.FieldNameInFile))
            {
                return null;
            }

            // A DBNull cell converts to an empty string, so callers treat it like an empty value.
            return record[mapping.FieldNameInFile, DataRowVersion.Current]?.ToString();
        }

        /// <summary>
        /// Configuration is applied only to fields implementing IConfigurable&lt;object&gt;, and
        /// only when the mapping supplies one.
        /// </summary>
        private static void ConfigureField(IImportField<TData> importField, [CanBeNull] object fieldConfiguration)
        {
            if (!(importField is IConfigurable<object> configurable))
                return;
            if (fieldConfiguration == null)
                return;
            configurable.Configure(fieldConfiguration);
        }

        protected virtual bool CanCreateData(DataRow record, IDataImportSettings settings, StringBuilder logBuilder)
        {
            return true;
        }

        [CanBeNull]
        protected virtual TData GetNewData(StringBuilder logBuilder)
        {
            return default;
        }

        /// <summary>
        /// Relies on identityValues being built in m_identityMappings order; empty values are left
        /// out, giving e.g. 'Number=42, Code=A7'.
        /// </summary>
        private string GetIdentityValueInformation(List<Tuple<string, MappedIdentityField<TData>>> identityValues)
        {
            string result = string.Empty;

            for (int i = 0; i < m_identityMappings.Count; i++)
            {
                string columnName = m_identityMappings[i].Mapping.FieldNameInFile;
                string value = identityValues[i].Item1;
                if (!string.IsNullOrEmpty(value))
                {
                    result = result.Add($"{columnName}={value}", ", ");
                }
            }

            return result;
        }

        /// <summary>
        /// Tries each rank group in ascending order and ANDs all non-empty values within a group.
        /// The first match wins. A group whose values are all empty is skipped.
        /// </summary>
        [CanBeNull]
        protected TData FindDataByIdentityFields(List<Tuple<string, MappedIdentityField<TData>>> values,
            out string resultDescription)
        {
            resultDescription = string.Empty;
            foreach (var group in values.Where(v => !string.IsNullOrEmpty(v.Item1))
                         .GroupBy(n => n.Item2.Mapping.IdentityRank).OrderBy(n => n.Key))
            {
                IEnumerable<TData> datas = m_dataRepository;

                foreach (var value in group)
                {
                    var identityField = value.Item2;
                    // The loop variable is fresh per iteration, so each deferred Where keeps its
                    // own value; the filters run only at FirstOrDefault.
                    datas = datas.Where(p => identityField.Field.Matches(p, value.Item1));
                    // Descriptions accumulate across groups, including groups that found nothing:
                    // if rank 1 is tried without a match and rank 2 matches, the pairs of both
                    // groups are listed.
                    resultDescription = resultDescription.Add(string.Format(ImportLogPhraseImportingData,
                        identityField.Mapping.FieldNameInFile, value.Item1), ", ");
                }

                var first = datas.FirstOrDefault();
                if (first != null)
                {
                    return first;
                }
            }

            // Null tells the caller there was no match; the caller then logs
            // ImportLogPhraseDataNotFound.
            resultDescription = null;
            return null;
        }

        /// <summary>
        /// Adds an entry for every identity mapping, even when its value is null or empty, so
        /// positions line up with m_identityMappings.
        /// </summary>
        protected List<Tuple<string, MappedIdentityField<TData>>> GetIdentityValues(DataRow record)
        {
            List<Tuple<string, MappedIdentityField<TData>>> identityValues =
                new List<Tuple<string, MappedIdentityField<TData>>>(m_identityMappings.Count);
            // foreach identity field get value
            foreach (var mappedIdentityField in m_identityMappings)
            {
                identityValues.Add(Tuple.Create(
                    GetImportValue(mappedIdentityField.Mapping, record),
                    mappedIdentityField));
            }

            return identityValues;
        }

        /// <summary>
        /// Checks case-insensitively that every required column exists; all missing names are
        /// logged before returning, not just the first.
        /// </summary>
        protected static bool VerifyFieldNames([CanBeNull] IList<string> header, IMappedFieldDataImportSettings settings,
            StringBuilder logBuilder)
        {
            logBuilder.AppendLine(Properties.Resources.DataImporter_ImportLogPhrase_VerifyingMappings);
            if (header == null)
            {
                logBuilder.AppendLine(Properties.Resources.DataImporter_ImportLogPhrase_HeaderNotFound);
                return false;
            }

            bool allFound = true;
            HashSet<string> headerNames = new HashSet<string>(header,
                new DynamicEqualityComparer<string>((a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase)));
            // Mappings without a FieldId are checked as well, since settings.Mappings is not
            // filtered here.
            foreach (FieldMapping mapping in settings.Mappings)
            {
                // Fixed-value and optional mappings need no column; for REST sources only identity
                // columns are required.
                if (!mapping.IsFixedValueField && !mapping.IsFieldOptional)
                {
                    if (settings.ImportSource != ImportSource.Rest || mapping.IsIdentityMapping)
                    {
                        if (!headerNames.Contains(mapping.FieldNameInFile))
                        {
                            logBuilder.AppendLine(string.Format(
                                Properties.Resources.DataImporter_ImportLogPhrase_FieldNotFound,
                                mapping.FieldNameInFile));
                            allFound = false;
                        }
                    }
                }
            }

            return allFound;
        }

        protected override void LogCustomConfiguration(StringBuilder logBuilder, IDataImportSettings settings)
        {
            LogMappings(logBuilder, (IMappedFieldDataImportSettings)settings);
        }

        protected virtual void LogMappings(StringBuilder logBuilder, IMappedFieldDataImportSettings settings)
        {
            logBuilder.AppendLine(Properties.Resources.DataImporter_ImportLogPhrase_Mappings);
            // Each line reads like 'Email=>PersonEmail ImportEmptyValue IdentityField (Rank 1)'.
            foreach (FieldMapping mapping in settings.Mappings)
                logBuilder.AppendLine(mapping.FieldNameInFile + "=>" + mapping.FieldId +
                                      (mapping.ImportEmptyValues ? " ImportEmptyValue" : string.Empty) +
                                      (mapping.PreserveExistingData ? " PreserveExistingData" : string.Empty) +
                                      (mapping.IsIdentityMapping
                                          ? " IdentityField (Rank " + mapping.IdentityRank + ")"
                                          : string.Empty));
        }
    }
}
