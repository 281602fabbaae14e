using System;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Export
{
    /// <summary>
    ///     The result of an export (file export not upload)
    /// </summary>
    public class ExportResult
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the ExportResult
        /// </summary>
        public ExportResult()
        {
            // Starts with an empty array so the non-null contract holds even when an export writes
            // no files.
            ExportedFiles = Array.Empty<string>();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     List of full names of all exported files
        /// </summary>
        [NotNull]
        public string[] ExportedFiles { get; set; }

        #endregion
    }
}
