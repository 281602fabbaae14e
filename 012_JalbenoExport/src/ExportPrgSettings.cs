/*
 * Holds the export options that are stored as XML. Two wrapper roots,
 * JalbenoExportProductionRootSettings and CsvExportSettings, have the same shape: each pairs a
 * filter block with an ExportDataSettings block under its own XML root name. XmlSerializer builds
 * each object through its parameterless constructor and then overwrites only the elements found in
 * the file, so the defaults set in the constructors apply to any element the file lacks.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Export
{
    [XmlRoot("JalbenoExportProductionRootSettings")]
    public class JalbenoExportProductionRootSettings
    {
        /// <summary>
        /// Both child blocks are created here so that a freshly constructed or partially
        /// deserialized object keeps the NotNull promise on its properties.
        /// </summary>
        public JalbenoExportProductionRootSettings()
        {
            FilterSettings = new ExtendedFilterSettings();
            DataSettings = new ExportDataSettings();
        }

        [XmlElement]
        [NotNull]
        public ExtendedFilterSettings FilterSettings { get; set; }

        [XmlElement]
        [NotNull]
        public ExportDataSettings DataSettings { get; set; }
    }

    [XmlRoot("ExportDataSettings")]
    public class ExportDataSettings
    {
        private const char DefaultValueSeparator = ',';
        /// <summary>
        /// Backing field for ValueSeparator. It stays '\0' until a value is assigned.
        /// </summary>
        private char m_valueSeparator;

        /// <summary>
        /// Defaults for new settings and for elements missing from stored XML: only flagged
        /// production fields, time-flow duration and BJB export on, and comma as the separator. All
        /// other flags start false.
        /// </summary>
        public ExportDataSettings()
        {
            ProductionFieldTypesExportFilter = ProductionFieldTypesExportFilter.FieldsFlaggedForExport;
            ExportTimeFlowDurationAlways     = true;
            ExportBJB                        = true;
            ValueSeparator                   = DefaultValueSeparator;
        }
        
        [XmlElement]
        public bool ExportTourData { get; set; }

        [XmlElement]
        public bool ExportPersonList { get; set; }

        [XmlElement]
        public bool ExportBJB { get; set; }

        [XmlElement]
        public bool ExportProductionAttachments { get; set; }

        [XmlElement]
        public bool ExportProductionFieldTypes { get; set; }

        [XmlElement]
        public bool UseNoQuotes { get; set; }

        [XmlElement]
        public char ValueSeparator
        {
            // A stored '\0' counts as unset. Assigning default(char) therefore still reads back as
            // ','.
            get { return m_valueSeparator == default(char) ? DefaultValueSeparator : m_valueSeparator; }
            set { m_valueSeparator = value; }
        }

        [XmlElement]
        [DefaultValue(ProductionFieldTypesExportFilter.FieldsFlaggedForExport)]
        public ProductionFieldTypesExportFilter ProductionFieldTypesExportFilter { get; set; }

        /// <summary>
        /// The XML element name differs from the property name. Renaming the property is harmless,
        /// but changing this name breaks reading of existing files.
        /// </summary>
        [XmlElement("ExportTimeFlowFieldTypes")]
        public bool ExportTimeFlowDurationAlways { get; set; }
    }

    [XmlRoot("CsvExportSettings")]
    public class CsvExportSettings
    {
        /// <summary>
        /// Same defaults as the production root, so both roots carry non-null filter and data
        /// blocks.
        /// </summary>
        public CsvExportSettings()
        {
            FilterSettings = new ExtendedFilterSettings();
            DataSettings = new ExportDataSettings();
        }

        [XmlElement]
        [NotNull]
        public ExtendedFilterSettings FilterSettings { get; set; }

        [XmlElement]
        [NotNull]
        public ExportDataSettings DataSettings { get; set; }
    }
}
