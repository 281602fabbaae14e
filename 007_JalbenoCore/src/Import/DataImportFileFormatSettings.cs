using System.Text;

namespace Jalbeno.Core.Import
{
    /// <summary>
    /// File format settings base.
    /// </summary>
    public abstract class DataImportFileFormatSettings
    {
        /// <summary>Gets or sets the target table name.</summary>
        public string TableName { get; set; }

        /// <summary>Gets or sets the encoding which should be used to read the settings file.</summary>
        public Encoding Encoding { get; set; } = Encoding.UTF8;
    }
}
