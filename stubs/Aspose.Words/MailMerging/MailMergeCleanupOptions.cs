// Stand-in for Aspose.Words.MailMerging.MailMergeCleanupOptions (paid library, not served).
using System;

namespace Aspose.Words.MailMerging
{
    [Flags]
    public enum MailMergeCleanupOptions
    {
        None = 0, RemoveEmptyParagraphs = 1, RemoveUnusedRegions = 2, RemoveUnusedFields = 4, RemoveContainingFields = 8, RemoveStaticFields = 16
    }
}
