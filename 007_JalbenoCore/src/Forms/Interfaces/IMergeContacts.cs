/*
 * Dialog contract for merging contacts: a caller supplies the contacts to merge, may check a list
 * with CheckMerge, shows the dialog and reads the resulting merged person.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Forms.Interfaces
{
    public interface IMergeContacts
    {
        DialogResult ShowDialog();
        ts_DataPerson MergedContact { get; }
        List<ts_DataPerson> ContactsForMerge { get; set; }

        OperationResult CheckMerge(List<ts_DataPerson> list);
    }
}
