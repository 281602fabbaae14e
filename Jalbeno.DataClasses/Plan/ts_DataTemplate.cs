/*
 * Maps a row of the Templates table to a document template and locates its file on disk.
 * FileNameAndPath joins the global template folder, the row's relative path and its file name, and
 * IsFileValid and Extension build on those values. The mailing list is looked up in the global
 * data cache by its key.
 */
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A document template (table Templates).</summary>
    [ts_Table("TemplateId", "Templates", "Template")]
    public class ts_DataTemplate : ts_DataBase
    {
        public int TemplateId => Get<int>("TemplateId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Filename { get => Get<string>("Filename"); set => Set("Filename", value); }
        /// <summary>
        /// Read-only second name for Filename; both return the same stored column value.
        /// </summary>
        public string FileName => Filename;
        public string RelativePath { get => Get<string>("RelativePath"); set => Set("RelativePath", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public int Module { get => Get<int>("Module"); set => Set("Module", value); }
        /// <summary>
        /// A NULL ReportType column reads as tsReportType.None, so callers always get a member of
        /// the enum.
        /// </summary>
        public tsReportType ReportType { get => Get<tsReportType?>("ReportType") ?? tsReportType.None; set => Set("ReportType", value); }
        public int? MailingListId { get => Get<int?>("MailingListId"); set => Set("MailingListId", value); }
        public string TemplateParameterData { get => Get<string>("TemplateParameterData"); set => Set("TemplateParameterData", value); }
        public int? AttachmentId { get => Get<int?>("AttachmentId"); set => Set("AttachmentId", value); }

        /// <summary>The template's file: below the template folder, in its relative path.</summary>
        public string FileNameAndPath => System.IO.Path.Combine(Global.ts_evt.TemplatePath ?? string.Empty, RelativePath ?? string.Empty, Filename ?? string.Empty);

        /// <summary>Whether the template names a file that exists; otherwise the message says why not.</summary>
        public bool IsFileValid(out string message)
        {
            // The checks run in order: an empty file name gives the first message without touching
            // the disk; otherwise the combined path is tested, e.g. Path.Combine of folder T, path
            // Plans and file a.docx; a null message means both checks passed.
            message = string.IsNullOrEmpty(Filename) ? $"The template {Name} names no file."
                : !System.IO.File.Exists(FileNameAndPath) ? $"The file {FileNameAndPath} of the template {Name} does not exist." : null;
            return message == null;
        }

        public Kontakt.ts_DataMailingList MailingList => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Kontakt.ts_DataMailingList_C, Kontakt.ts_DataMailingList>(MailingListId);

        /// <summary>The extension of the template's file, with its dot (".docx"); empty without file.</summary>
        public string Extension => System.IO.Path.GetExtension(Filename ?? string.Empty);

        public override string ToString() => Name;
    }
}
