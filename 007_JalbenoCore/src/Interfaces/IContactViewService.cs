/*
 * Declares the contact view operations for adding, opening, selecting and vCard export or import
 * of persons, template and link dialogs, and recording a contact note; it holds only signatures.
 */
using System.Collections.Generic;

using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
  public interface IContactViewService
  {
    /// <summary>
    /// AddContact may be called without a parameter and may return null, so callers must check the
    /// result.
    /// </summary>
    [CanBeNull]
    AddContactResult AddContact([CanBeNull] AddContactParameter parameter = null);

    void OpenContactDetailsView(ts_DataPerson contact);
    void OpenContactCalendarView(ts_DataPerson contact);
    ts_DataPerson ShowContactSelector(IEnumerable<ts_DataPerson> contacts);
    void ExportContactAsVCard(ts_DataPerson contact, bool withDetails = false);
    void OpenContactAsVCard(ts_DataPerson contact);
    [CanBeNull]
    ts_DataPerson ImportContactFromVCard();

    void ShowContactTemplateDialog(ts_DataPersonChild agency, bool openFromChild);
    void ShowContactTemplateDialog(ts_DataPersonAddress address);
    void ShowLinkDetails(ts_DataPersonChild agency);

    void AddContactNote([CanBeNull] ts_DataPerson contact, ts_dataMemoType komTyp, System.DateTime start, [CanBeNull] string phone);
  }
}
