using System;
using System.IO;
using System.Xml.Serialization;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core.Import
{
    /// <summary>Describes data-import settings.</summary>
    public abstract class DataImportSettings : IDataImportSettings
    {
        /// <summary>Creates a new instance of the DataImportSettings class.</summary>
        protected DataImportSettings()
        {
            // FileSystem is the default source for new settings and for XML that has no
            // ImportSource element.
            ImportSource = ImportSource.FileSystem;
        }

        /// <summary>Gets or sets the source directory.</summary>
        [XmlElement]
        public string SourceDirectory { get; set; }

        /// <summary>Gets or sets what should happen with the imported files after the import.</summary>
        [XmlElement]
        public FileAction AfterImportAction { get; set; }

        /// <summary>Gets or sets the target folder to move the files to.</summary>
        [XmlElement]
        public string MoveFileTargetFolder { get; set; }

        /// <summary>Gets or sets the files encoding.</summary>
        [XmlElement]
        public FileEncoding FileEncoding { get; set; }

        /// <summary>Gets or sets the import source.</summary>
        [XmlElement]
        public ImportSource ImportSource { get; set; }

        /// <summary>Gets or sets the source file URL.</summary>
        [XmlElement]
        public string SourceFileUrl { get; set; }

        /// <summary>Gets or sets the username.</summary>
        public string UserName { get; set; }

        /// <summary>Gets or sets the password.</summary>
        public string Password { get; set; }

        /// <summary>Gets or sets the download folders.</summary>
        public string Folders { get; set; }

        /// <summary>Gets or sets the download query parameters.</summary>
        public string QueryParameter { get; set; }

        /// <summary>Gets or sets the download target folder.</summary>
        [XmlElement]
        public string DownloadTargetFolder { get; set; }

        /// <summary>
        /// Gets the download target folder. If no target folder has been specified the it returns a temp folder.
        /// </summary>
        /// <returns>The download target folder.</returns>
        public string GetDownloadTargetFolder()
        {
            // An empty value or "%temp%", in any case, selects the system temp path; all other
            // values are returned unchanged.
            if (string.IsNullOrEmpty(DownloadTargetFolder) ||
                DownloadTargetFolder.Equals("%temp%", StringComparison.OrdinalIgnoreCase))
            {
               return Path.GetTempPath();
            }

            return DownloadTargetFolder;
        }

        /// <summary>Validates if the current settings object is valid.</summary>
        /// <returns>The result of the validation.</returns>
        public abstract ValidationResult Validate();
    }
}
