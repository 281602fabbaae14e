using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Document
{
    public static class TsDocumentExporterExtensions
    {
        /// <summary>
        /// A file dialog filter with one entry per exporter, in order ("Word 97-2003 (*.doc)|*.doc|..."), so that
        /// filter index n (from 1) is the n-th exporter.
        /// </summary>
        public static string ToFileFilter(this IEnumerable<ITsDocumentExporter> exporters) =>
            string.Join("|", (exporters ?? Enumerable.Empty<ITsDocumentExporter>())
                .Select(e => $"{e.Description} (*.{e.FileExtension})|*.{e.FileExtension}"));
    }
}
