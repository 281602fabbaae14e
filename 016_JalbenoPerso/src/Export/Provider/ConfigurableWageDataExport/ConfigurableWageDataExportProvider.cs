/*
 * Writes wage data as CSV, with the columns and formatting chosen by the user. Configure parses
 * XML into settings that hold a CSV configuration and an ordered list of field configurations. The
 * file-name ExportData then builds a FieldExportDataBuilder over the field factory, loads the
 * wage-type records for the departments and month, and writes an optional header followed by one
 * record per item. The configuration overload works out the target path and delegates to the
 * file-name overload, passing the Start of the exported period.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Export;
using Jalbeno.Export;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport
{
    [ExportSettingsPage("Jalbeno.Perso.Forms.Export.GeneralSettingsPage, RalviVia.Forms", 0),
    ExportSettingsPage("Jalbeno.Perso.Forms.Export.ConfigurableWageDataExport.CsvSettingsPage, RalviVia.Forms", 1),
    ExportSettingsPage("Jalbeno.Perso.Forms.Export.ConfigurableWageDataExport.FieldConfigurationsPage, RalviVia.Forms", 2),
    ExportSettingsType("Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ConfigurableWageDataExportSettings, RalviVia")]
    public class ConfigurableWageDataExportProvider : IWageDataExportProvider, IConfigurable<string>, IExportProvider
    {
        /// <summary>
        /// Null until Configure runs; the file-name ExportData checks for that and throws
        /// InvalidOperationException.
        /// </summary>
        ConfigurableWageDataExportSettings m_settings;

        public bool SupportsProgressNotification
        {
            get { return false; }
        }

        public bool SupportsCancellation
        {
            get { return false; }
        }

        #region Events

        /// <summary>
        /// Both interface events drop their handlers, so no error or progress notifications reach
        /// subscribers, which matches SupportsProgressNotification returning false.
        /// </summary>
        event ExportErrorEventHandler IWageDataExportProvider.ExportError
        {
            add {}
            remove{}
        }

        event ExportProgressEventHandler IWageDataExportProvider.ExportProgressChanged
        {
            add {}
            remove{}
        }

        #endregion

        #region Cancel / IsCancelling

        public void Cancel()
        {
        }

        public bool IsCancelling
        {
            get { return false; }
        }
        #endregion

        #region ExportData

        public void ExportData(string fileName, DataClasses.Perso.ts_DataDepartment[] departments, YearMonth month)
        {
            // The check runs before the StreamWriter is created, so an unconfigured provider
            // leaves no file behind.
            if (m_settings == null)
            {
                throw new InvalidOperationException("ExportProvider not configured properly");
            }

            var exportSettings = m_settings.CsvConfiguration;
            var fieldConfigurations = m_settings.FieldConfigurations;

            // The builder combines the fields offered by the factory with the configured field
            // list, and it supplies both the header and each row's values.
            var exportData = new FieldExportDataBuilder<BsoLohnartDaten>(
                new WageDataExportFieldFactory(), fieldConfigurations);

            // All records are loaded before the output file is opened.
            var data = BsoLohnartDAL.LoadData(departments, month);

            using(StreamWriter target = new StreamWriter(fileName, false, System.Text.Encoding.Default))
            using (var csvWriter = new CsvWriter(target))
            {
                // The user's CSV options are applied to the writer before anything is written, and
                // WriteHeader from the same settings decides whether the first record is the
                // header.
                csvWriter.Configure(exportSettings);
                if (exportSettings.WriteHeader)
                {
                    var header = exportData.GetHeader();
			        csvWriter.WriteRecord(header);
                }
                
                // Rows follow the order LoadData returns; nothing here sorts or filters them.
                foreach (var item in data)
                {
			        var columns = exportData.GetData(item);
			        csvWriter.WriteRecord(columns);
                }
            }
        }

        public ExportResult ExportData(ExportWageDataConfiguration configuration)
        {
            // The CSV goes into the export folder under a name built by ExportTools, and the
            // ExportResult lists only that path.
            string file = Path.Combine(configuration.GetExportFolder().FullName, ExportTools.GetPrettyFileName(configuration, ".csv"));
            ExportData(file, configuration.ExportedDepartments, configuration.ExportedPeriod.Start);
            return new ExportResult { ExportedFiles = new[] { file } };
        }

        #endregion

        #region GetProtocol / GetFileName

        public WageExportProtocol GetProtocol()
        {
            return null;
        }

        public string GetFileName()
        {
            return null;
        }

        #endregion

        #region Configuration

        public void Configure(string configuration)
        {
            m_settings = ts_Serialization.DeserializeFromXmlString<ConfigurableWageDataExportSettings>(configuration);
        }
        #endregion

        #region External Information
        public string Id
        {
            get { return this.GetVersionedName(); }
        }

        [Framework.Annotations.LocalizationRequiredAttribute(false)]
        public string Name
        {
            get { return "ConfigurableWageDataExport"; }
        }

        public string Description
        {
            get { return null; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        public string Revision
        {
            get { return "0"; }
        }

        /// <summary> Gibt an, ob dieser ExportProvider veraltet ist </summary>
        public bool IsObsolete
        {
            get { return false; }
        }

        /// <summary>
        /// Gibt bei veralteten ExportProvidern (Eigenschaft IsObsolete = true) einen Hinweistext für den
        /// Ersatzprovider zurück bzw. kann anderweitig genutzt werden.
        /// Ist IsObselote gleich false, dann kann der Rückgabewert ignoriert werden.
        /// <returns>Hinweistext oder Null</returns>
        /// </summary>
#pragma warning disable 1591 // Fehlender Comment für öffentlichen, sichtbaren Typ oder Member
        [Framework.Annotations.CanBeNullAttribute]
        public string ObsoleteDescription
        {
            get { return null; }
        }
#pragma warning restore 1591 // Fehlender Comment für öffentlichen, sichtbaren Typ oder Member
        #endregion
    }

    /// <summary>
    /// Root of the XML configuration. The constructor creates an empty CSV configuration and an
    /// empty field list, so XML that leaves out those elements still gives ExportData non-null
    /// values to read.
    /// </summary>
    [XmlRoot]
    public class ConfigurableWageDataExportSettings
    {
        public ConfigurableWageDataExportSettings()
        {
            this.CsvConfiguration = new CsvConfiguration();
            this.FieldConfigurations = new List<FieldConfiguration>();
        }
        public List<FieldConfiguration> FieldConfigurations { get; set; }
        public CsvConfiguration CsvConfiguration { get; set; }
    }
}
