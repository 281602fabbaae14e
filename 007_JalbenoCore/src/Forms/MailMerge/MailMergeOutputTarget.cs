/*
 * Whether mail merge output goes into one single file or into several files.
 */
namespace Jalbeno.Core.Forms.MailMerge
{
    public enum MailMergeOutputTarget
    {
        SingleFile,
        MultipleFiles
    }
}
