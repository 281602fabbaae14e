/*
 * Carries only the output file format for printing a costume document.
 */
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
    public class CostumeDocumentPrintModel
    {
        public ts_FileTools.FileFormat FileFormat { get; set; }
    }
}
