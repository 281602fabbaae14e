using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Service für die Dienstansicht
/// </summary>
public interface IShiftDetailsViewService
{
    /// <summary>
    /// Öffnet den Dialog um einen Dienstplaneintrag zu bearbeiten
    /// </summary>
    /// <param name="shift">Der zu bearbeitende Dienstplaneintrag</param>
    /// <param name="dutyRosterManager">Der entsprechende DutyRosterManager für die Koeffizientenberechnung (wenn typLocked = false)</param>
    /// <returns>True wenn die Änderungen übernommen wurden</returns>
    bool OpenShiftDetailsView(DutyDay shift, [CanBeNull] IDutyRosterManager? dutyRosterManager = null);

    /// <summary>
    /// Öffnet den Dialog um einen Dienstplaneintrag zu erstellen
    /// </summary>
    /// <param name="date">Datum</param>
    /// <param name="contract">Dienstvertrag</param>
    /// <param name="dutyRosterManager">Der entsprechende DutyRosterManager für die Koeffizientenberechnung (wenn typLocked = false)</param>
    /// <returns>True wenn die Änderungen übernommen wurden</returns>
    bool OpenShiftDetailsView(DateTime date, ts_DataContract contract, [CanBeNull] IDutyRosterManager? dutyRosterManager = null);

    /// <summary>
    /// Der Abwesenheitsdialog mit nachträglicher dispositiver Korrektur der Dienstpläne
    /// </summary>
    /// <param name="contract">Der Vertrag</param>
    /// <param name="period">Der Zeitraum (Full)</param>
    /// <param name="specialReportText">Text für die besondere Meldung</param>
    /// <returns>Die DutyDays die als AZ eingetragen wurden</returns>
    [CanBeNull]
    IList<DutyDay>? OpenShiftAddAbsentDialog(ts_DataContract contract, DatePeriod period, string specialReportText);

    /// <summary>
    /// Der Abwesenheitsdialog mit nachträglicher dispositiver Korrektur der Dienstpläne
    /// </summary>
    /// <param name="contract">Der Vertrag</param>
    /// <param name="period">Der Zeitraum (Full)</param>
    /// <returns>Die DutyDays die als AZ eingetragen wurden</returns>
    [CanBeNull]
    IList<DutyDay>? OpenShiftAddAbsentDialog(ts_DataContract contract, DatePeriod period);

    /// <summary>
    /// Der Abwesenheitsdialog mit nachträglicher dispositiver Korrektur der Dienstpläne
    /// </summary>
    /// <param name="person">Die Person</param>
    /// <param name="period">Der Zeitraum (Full)</param>
    /// <returns>Die DutyDays die als AZ eingetragen wurden</returns>
    [CanBeNull]
    IList<DutyDay>? OpenShiftAddAbsentDialog(ts_DataPerson person, Zeitraum period);

    /// <summary>
    /// Erstellt eine Liste von IAppointment aus der übergebenen Liste von DutyDays
    /// </summary>
    /// <param name="dpe">Die DutyDays</param>
    /// <returns>Die IAppointment</returns>
    IList<IAppointment> GetAppointmentsFromDutyDays(IList<DutyDay> dpe);

    /// <summary>
    /// Der Krankmeldungsdialog mit nachträglicher dispositiver Korrektur der Dienstpläne
    /// </summary>
    /// <param name="contracts">Die Verträge</param>
    /// <param name="selectedPeriod">Der Zeitraum (Full)</param>
    /// <returns>Die DutyDays durch die die Krankmeldung erzeugt wurde</returns>
    [CanBeNull]
    IList<DutyDay>? OpenShiftAddAbsentDialog(IList<ts_DataContract> contracts, Zeitraum selectedPeriod, IList<ts_DataTimeAccount>? accountsOnly = null, string specialReportText = null, ts_DataAZTypen selectType = null);

    /// <summary>
    /// Der Krankmeldungsdialog mit nachträglicher dispositiver Korrektur der Dienstpläne
    /// </summary>
    /// <param name="contracts">Die Verträge</param>
    /// <param name="selectedPeriod">Der Zeitraum (Full)</param>
    /// <returns>Die DutyDays durch die die Krankmeldung erzeugt wurde</returns>
    IList<DutyDay>? OpenShiftAddAbsentDialog(IList<ts_DataContract> contracts, DatePeriod selectedPeriod, IList<ts_DataTimeAccount>? accountsOnly = null, string specialReportText = null, ts_DataAZTypen selectType = null);

    /// <summary>
    /// Lädt die Arztrückmeldungen für ein Datum
    /// </summary>
    /// <param name="date">Das Datum</param>
    /// <param name="departments">Die Abteilung für die die Arztrückmeldungen angezeigt werden sollen</param>
    /// <param name="onlyReturns">Nur Arztrückmeldungen anzeigen. Wenn false, werden auch Meldungen vom Typ Neuen Patienten angezeigt.</param>
    [CanBeNull]
    IEnumerable<DutyDay>? LoadSickReturns(DateTime date, IList<ts_DataDepartment> departments, bool onlyReturns);

    /// <summary>
    /// Falls gewünscht, kann diese Funktion aufgerufen werden um automatisch den Dialog für die
    /// AZ Rückmeldungen anzuzeigen
    /// </summary>
    /// <param name="date">Das Datum</param>
    /// <param name="forceOpen">Wenn true, wird der Dialog auf jeden Fall geöffnet</param>
    void CheckAndShowSickReturnDialog(DateTime date, bool forceOpen);

    /// <summary>
    /// Druckt die Arztmeldung aus
    /// </summary>
    /// <param name="entry">Der Dienstplaneintrag</param>
    void PrintHealthMessage(DutyDay entry);

    /// <summary>
    /// Öffnet einen Dialog zum Neuberechnen der Arbeitszeiten für eine oder mehrere Personen und optional einen bestimmten Zeitraum
    /// </summary>
    /// <param name="department">Die Abteilung</param>
    /// <param name="period">Der Zeitraum auf den eingeschränkt werden soll oder null für den kompletten Entdungsszeitraum</param>
    /// <param name="contracts">Die Dienstverträge der zu betrachtenden Personen oder null für alle Personen der entsprechenden Abteilung. Es können auch leere oder NULLE Verträge der Personen enthalten sein. Diese werden dann erkannt und Standardmässig geprüft.</param>
    /// <param name="preselected">Wird der Vertrag im Datengrid vorausgewählt und Scrollt dahin.</param>
    /// <returns>Falls kein Fehler auftrat ein Operationresult mit der Anzahl möglicherweise geänderter DutyDays. Falscher Result bei einem Fehler.Null beim cancel</returns>
    OperationResult<int?> ShowRecalculateWorkingTimeDialog([NotNull] ts_DataDepartment department, Zeitraum period, [CanBeNull] IList<ts_DataContract> contracts, [CanBeNull] ts_DataContract preselected = null);
}
