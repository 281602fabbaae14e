using Jalbeno.Export.Properties;

namespace Jalbeno.Export.Xml
{
    /// <summary>
    /// Provides an <see cref="IExportFileFormat"/> implementation for the Jalbeno XML file format.
    /// </summary>
    public class JalbenoXmlExportFileFormat : IExportFileFormat
    {
        /// <summary>
        /// Gets the supported file extension.
        /// </summary>
        /// <returns>
        /// The supported file extensions
        /// </returns>
        public string FileExtension
        {
            // Extension without a leading dot.
            get { return "xml"; }
        }

        /// <summary>
        /// Gets a file filter string(like "Text files (*.txt)|*.txt|All files (*.*)|*.*" ) that can be used in a SaveFileDialog's FileFilter property
        /// </summary>
        public string FileFilter
        {
            get { return Resources.JalbenoExportFileFormat_FileFilter; }
        }

        /// <summary>
        /// Gets a value which identifies the export file format
        /// </summary>
        public int ID
        {
            // Numeric identifier of this export file format.
            get { return 1; }
        }

        /// <summary>
        /// Gets a description that identifies the export file format(like "XML")
        /// </summary>
        public string Description
        {
            get { return "Jalbeno XML Format"; }
        }
    }
}
