// Stand-in for Aspose.Cells.Properties.BuiltInDocumentPropertyCollection (paid library, not served).
using System;

namespace Aspose.Cells.Properties
{
    public class BuiltInDocumentPropertyCollection
    {
        public DateTime CreatedTime { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
    }
}
