/*
 * Applies a stored template to a document by opening its stream through the output service.
 */
using System.IO;
using Jalbeno.Core.Documents;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core;

public static class TsDocumentExtensions
{
    public static void SetTemplate(this TsDocument document, IDocumentOutputService dos, [CanBeNull] ts_DataTemplate template)
    {
        // A null template leaves the document unchanged.
        if (template == null){
            return;
        }

        // The stream is disposed once SetTemplate returns, so the document must read it during
        // that call.
        using (Stream stream = dos.GetTemplateStream(template, false))
        {
            document.SetTemplate(stream, template.Extension);
        }
    }
}
