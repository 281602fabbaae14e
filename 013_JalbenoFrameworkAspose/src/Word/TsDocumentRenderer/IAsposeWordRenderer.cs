/*
 * Lets a renderer hand back its output as Aspose.Words nodes.
 */
using System.Collections.Generic;
using Aspose.Words;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    public interface IAsposeWordRenderer
    {
        IList<Node> GetNodes();
    }
}
