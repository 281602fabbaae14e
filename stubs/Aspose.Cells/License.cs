// Stand-in for Aspose.Cells.License (paid library, not served). The tree holds no licence file and none is made
// (PLAN.md Decision 6): every licence is refused, as the library refuses one it cannot read.
using System;
using System.IO;

namespace Aspose.Cells
{
    public class License
    {
        public void SetLicense(string licenseName) => throw new InvalidOperationException($"The licence '{licenseName}' is not valid.");

        public void SetLicense(Stream stream) => throw new InvalidOperationException(stream == null ? "No licence was given." : "The licence is not valid.");
    }
}
