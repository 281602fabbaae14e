/*
 * Carries the inputs for printing a borrow-set document: the person, the output file format and
 * the selected borrow positions.
 */
using System.Collections.Generic;

using Jalbeno.Framework.Tools;

using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;


namespace Jalbeno.Core.Interfaces
{
    public class BorrowSetDocumentPrintModel
    {
        public ts_DataPerson Person { get; set; }
        public ts_FileTools.FileFormat FileFormat { get; set; }
        public IList<ts_DataResourceObjectBorrow> SelectedBorrowSetPosition { get; set; }
    }
}
