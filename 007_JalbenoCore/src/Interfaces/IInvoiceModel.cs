/*
 * Exposes an editable invoice with recipient, owner group, positions and audit fields, along with
 * save, delete and reject-changes operations and property change notification for data binding.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
  public interface IInvoiceModel
  {
    int GetMaxInvoiceNumber { get; }

    ts_DataInvoice Invoice { get; }


    int InvoiceId { get; }
    bool IsCreated { get; set; }
    string InvoiceNumber { get; set; }
    ts_DataPerson Recipient { get; set; }
    string Note { get; set; }

    /// <summary>
    /// The getter is annotated never to return null while the setter accepts null, so reading the
    /// positions after assigning null must still yield a list.
    /// </summary>
    IList<ts_DataInvoicePosition> InvoicePositions { [NotNull] get; [CanBeNull] set; }
    ts_DataOwnerGroup OwnerGroup { get; set; }


    int PersonId { get; set; }

    System.DateTime InvoiceDate { get; set; }
    int OwnerGroupId { get; set; }

    string Creator { get; }
    string Modifier { get; }

    System.DateTime? ModifiedDate { get; }
    int GetLastInvoiceNumber { get; }

    short GetLastInvoicePositionNumber { get; }


    bool IsNew { get; }

    bool IsDirty { get; }

    ts_DataPerson PersonModified { get; }
    System.DateTime LastModified { get; }

    string ModifiedInfo { get; }

    IList<ts_DataResourceCreationPartList> InvoiceIfFor { get; set; }

    string ToString();

    /// <summary>
    /// Save reports success as a bool and passes a text back through message.
    /// </summary>
    bool Save(out string message);
    bool Delete();
    void RejectChanges();

    event PropertyChangedEventHandler PropertyChanged;
  }
}
