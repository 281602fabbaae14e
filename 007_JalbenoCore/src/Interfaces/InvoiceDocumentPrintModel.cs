/*
 * Carries the inputs for printing an invoice document: the person, the output file format and the
 * selected invoice positions.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
    public class InvoiceDocumentPrintModel
    {
        public ts_DataPerson Person { get; set; }
        public ts_FileTools.FileFormat FileFormat { get; set; }
        public IList<ts_DataInvoicePosition> SelectedInvoicePosition { get; set; }
    }
}
