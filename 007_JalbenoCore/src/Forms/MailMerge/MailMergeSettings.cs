using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Forms.MailMerge
{
    /// <summary>
    /// What a mail merge uses and writes: the template, the output file (or, per record, the
    /// folder and name pattern) and whether one combined file or one file per record is made.
    /// </summary>
    public class MailMergeSettings
    {
        public ts_DataTemplate Template { get; set; }

        public MailMergeOutputTarget OutputTarget { get; set; }

        /// <summary>The combined file, or for one file per record the first file's name (a number is added for the others).</summary>
        public string OutputFilename { get; set; }
    }
}
