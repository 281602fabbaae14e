/*
 * Declares the CSV activity export base and three CSV file format descriptors, which differ only
 * in ID, description and byte order mark flag. SupportedExportFormats reads the overridable
 * SupportsUtf8 flag to decide what to offer. With the default false it offers only the plain
 * format (ID 1, no byte order mark). With true it offers a pair, with byte order mark (ID 1) and
 * without (ID 2). Concrete subclasses must supply Version and DoExport.
 */
using System;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;
using Jalbeno.Export.Properties;

namespace Jalbeno.Export.Csv
{
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 100)]
    public abstract class CsvActivityExportBase : ActivityExportBase, ICsvActivityExport
    {
        public override string Name
        {
            get { return "Jalbeno - CSV"; }
        }

        /// <summary>
        /// Left abstract so each concrete CSV export states its own version while Name and Revision
        /// stay fixed.
        /// </summary>
        public abstract override string Version { get; }

        public override string Revision
        {
            get { return "0"; }
        }


        /// <summary>
        /// Redeclared abstract, so every concrete CSV exporter must write its own files and build
        /// the ExportResult.
        /// </summary>
        public abstract override ExportResult DoExport(DataClasses.Plan.IPlanExport settings);

        public override IExportFileFormat[] SupportedExportFormats
        {
            get
            {
                // The UTF-8 choice replaces the plain format rather than adding to it, so a user
                // never sees three options.
                if (SupportsUtf8)
                {
                    return new IExportFileFormat[]{
                        new CsvExportFileFormatWithByteOrderMark(),
                        new CsvExportFileFormatWithoutByteOrderMark()
                    };
                }

                return new IExportFileFormat[]{
                    new CsvExportFileFormat()
                }; 
            }
        }

        /// <summary>
        /// Subclasses override this to true when their output can carry a byte order mark, which
        /// switches the offered formats to the pair with and without it.
        /// </summary>
        public virtual bool SupportsUtf8
        {
            get { return false; }
        }
    }

    public class CsvExportFileFormat : ICsvExportFileFormat, IExportFileFormat
    {
        public string FileExtension
        {
            get { return "csv"; }
        }

        public string FileFilter
        {
            get { return Properties.Resources.CsvExportFileFormat_FileFilter; }
        }

        public int ID
        {
            get { return 1; }
        }

        public string Description
        {
            get { return Properties.Resources.CsvExportFileFormat_Description; }
        }

        public bool UseByteOrderMark
        {
            get { return false; }
        }
    }

    public class CsvExportFileFormatWithByteOrderMark : ICsvExportFileFormat, IExportFileFormat
    {
        public string FileExtension
        {
            get { return "csv"; }
        }

        public string FileFilter
        {
            get { return Properties.Resources.CsvExportFileFormat_FileFilter; }
        }

        public int ID
        {
            // Shares ID 1 with CsvExportFileFormat; SupportedExportFormats never returns both in
            // the same array.
            get { return 1; }
        }

        public string Description
        {
            get { return Properties.Resources.CsvExportFileFormatWithByteOrderMark_Description; }
        }

        public bool UseByteOrderMark
        {
            get { return true; }
        }
    }

    public class CsvExportFileFormatWithoutByteOrderMark : ICsvExportFileFormat, IExportFileFormat
    {
        public string FileExtension
        {
            get { return "csv"; }
        }

        public string FileFilter
        {
            get { return Properties.Resources.CsvExportFileFormat_FileFilter; }
        }

        public int ID
        {
            get { return 2; }
        }

        public string Description
        {
            get { return Properties.Resources.CsvExportFileFormatWithoutByteOrderMark_Description; }
        }

        public bool UseByteOrderMark
        {
            get { return false; }
        }
    }
}
