using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Service für das Reisebüro
/// </summary>
public interface ITravelService
{
    /// <summary>
    /// Adds to the cleaning
    /// </summary>
    ts_DataCleaning AddCleaning(ts_DataCleaningType type, IAppointmentResource resource, DateTime startDate);

    #region Reiseschritte vom Vorlagen

    /// <summary>
    /// Trägt die Reiseschritte vom Vorlage in der Reise ein
    /// Mit einer Sicherheitsabfrage wegen die bereits vorhandenen Reiseschritte
    /// </summary>
    /// <param name="travel">Die Reise</param>
    /// <param name="template">Die Vorlage</param>
    /// <param name="templatePeriod">Der Zeitraum</param>
    /// <returns>True wenn die Erstellung erfolgreich war falsch sonst</returns>
    bool InsertTemplateStepsWithCheck([NotNull] ts_DataTravel travel, ts_DataTravelStepsTemplate template, Framework.Tools.DatePeriod templatePeriod);

    /// <summary>
    /// Fragt nach dem Datum zwischen diesen das Templates ausgeführt werden soll.
    /// </summary>
    /// <param name="possiblePeriod">Der mögliche Zeitraum</param>
    /// <param name="preSelectedPeriod">Der vorausgewählte Zeitraum (kann null sein)</param>
    /// <param name="name">Der Name der Vorlage wird hier übergeben und danach zurückgegeben</param>
    /// <returns>Der ausgewählte Zeitraum, null wenn kein Eintrag getroffen wurde</returns>
    DatePeriod? ShowAddTemplateStepsDialog(Zeitraum possiblePeriod, Zeitraum preSelectedPeriod, ref string name);

    /// <summary>
    /// Holt die Reise für die Person zur bestimmten Zeit.
    /// </summary>
    /// <param name="contracts">Ausgangsvertrag für die Ermittlung des Vertrages.</param>
    /// <param name="period">Zeitpunkt zu welchem die Reise gesucht werden soll.</param>
    /// <returns>Die Reise oder null falls es nicht vorhanden ist.</returns>
    [CanBeNull]
    ts_DataTravel GetBestFittingTravel([NotNull] IList<ts_DataContract> contracts, Zeitraum period);

    /// <summary>
    /// Fügt die Reiseschritte aus der Vorlage in die Reise ein
    /// </summary>
    /// <param name="travel">Die Reise</param>
    /// <param name="template">Die Vorlage</param>
    /// <param name="templatePeriod">Der Zeitraum</param>
    /// <returns>Eine Gegenüberstellung der Vorlagenschritte (Key) und den eingefügten Reiseschritten (Value)</returns>
    Dictionary<ts_DataTravelStepsTemplateStep, ts_DataTravelStep?> InsertTemplateStepsWithoutCheck(ts_DataTravel travel, ts_DataTravelStepsTemplate template, DatePeriod templatePeriod);

    /// <summary>
    /// Der Reiseschritt wird mit Durchreise ersetzt
    /// </summary>
    /// <param name="travel">Die Reise</param>
    /// <param name="travelStepToStopOver">Welches TravelStep soll ersetzt werden</param>
    /// <param name="template">Die Vorlage</param>
    /// <param name="performInsertTemplateCheck">Wird die Abfrage beim Einfügen der Vorlagen durchgeführt oder nicht</param>
    /// <returns>Die hinzugefügten Reiseschritte</returns>
    IList<ts_DataTravelStep> StopOverTravelStep([NotNull] ts_DataTravel travel, [NotNull] ts_DataTravelStep travelStepToStopOver, [CanBeNull] ts_DataTravelStepsTemplate? template, bool performInsertTemplateCheck = false, DatePeriod? stopOverPeriod = null);
    #endregion

    /// <summary>
    /// Zeigt die Formular/Dialog an um einer Reiseschritt zu bearbeiten.
    /// </summary>
    /// <param name="travelStep">Reiseschritt welcher im Detail angezeigt wird.</param>
    /// <returns>True wenn Dialogv erfolgreich abgeschlossen werden kann.</returns>
    bool ShowTravelStepDetailView(ts_DataTravelStep travelStep);

    /// <summary>
    /// Gibt zurück ob ein user der einem bestimmten Vertrag zugewiesen ist seine Reiseschritte ändern darf
    /// </summary>
    /// <param name="contract">Der Vertrag</param>
    /// <returns>True wenn der Dialog schreibfähig geöffnet werden kann oder false sonst</returns>
    bool CanEditTravelsteps(ts_DataContract contract);

    /// <summary>
    /// Erstellt einen neuen Reiseschritt anhand eines bestimmten Typs oder bietet vorher die Auswahl an.
    /// </summary>
    /// <param name="travel">Einträge in der Reise.</param>
    /// <param name="zeitraum">Zeitraum</param>
    /// <param name="stepType">Typ des Reiseschritts welcher heranzuziehen ist, ansonsten wird nachgefragt.</param>
    /// <returns>Gibt den neuen Reiseschritt zurück oder leer falls abgebrochen wird.</returns>
    [CanBeNull]
    ts_DataTravelStep AddNewTravelstep(ts_DataTravel travel, DatePeriod zeitraum, [CanBeNull] ts_DataTravelStepType stepType);

    /// <summary>
    /// Fügt eine neue Reise für ein Anmietung hinzu.
    /// </summary>
    /// <param name="possiblePeriod">Möglicher Zeitraum.</param>
    /// <param name="preSelectedPeriod">Optionale vorausgewählter Zeitraum.</param>
    /// <param name="preSelectedStage">Optionale vorausgewählter Lagerort.</param>
    /// <returns>Gibt die neue Reise zurück oder null.</returns>
    [CanBeNull]
    ts_DataTravel AddRentAccommodation(Zeitraum possiblePeriod, Zeitraum preSelectedPeriod, ts_DataLocation preSelectedStage);

    /// <summary>
    /// Erstellt den Menü-Eintrag für die StopOverSteps
    /// </summary>
    /// <param name="templates">Liste an Vorlagen</param>
    /// <param name="templateItemClick">Ereignis was aufgerufen werden soll</param>
    /// <returns>Gibt die Liste an erstellten ToolStripMenuItems zurück</returns>
    ToolStripMenuItem CreateStopOverTemplateStepsMenuItem(IEnumerable<ts_DataTravelStepsTemplate> templates, Action<ts_DataTravelStepsTemplate> templateItemClick);

    /// <summary>
    /// Erstellt den Menü-Eintrag für die StopOverSteps
    /// </summary>
    /// <param name="templates">Liste an Vorlagen</param>
    /// <param name="travelStep">Reiseschritt welcher heranzuziehen ist.</param>
    /// <param name="templateItemClick">Ereignis was aufgerufen werden soll</param>
    /// <returns>Gibt die Liste an erstellten ToolStripMenuItems zurück</returns>
    ToolStripMenuItem CreateStopOverTemplateStepsMenuItem(IEnumerable<ts_DataTravelStepsTemplate> templates, ts_DataTravelStep travelStep, Action<ts_DataTravelStepsTemplate, ts_DataTravelStep?> templateItemClick);

    /// <summary>
    /// Erstellt den Menü-Eintrag für die StopOverSteps
    /// </summary>
    /// <param name="templates">Liste an Vorlagen</param>
    /// <param name="travelStep">Reiseschritt welcher heranzuziehen ist.</param>
    /// <param name="selectedPeriod">Selektierter Zeitraum</param>
    /// <param name="isPeriodAppointmentPeriod">Der Zeitraum der Reiseschritt oder der eigentliche Zeitarum</param>
    /// <param name="templateItemClick">Ereignis was aufgerufen werden soll</param>
    /// <returns>Gibt die Liste an erstellten ToolStripMenuItems zurück</returns>
    ToolStripMenuItem CreateStopOverTemplateStepsMenuItem(IEnumerable<ts_DataTravelStepsTemplate> templates, ts_DataTravelStep travelStep, DatePeriod? selectedPeriod, bool isPeriodAppointmentPeriod, Action<ts_DataTravelStepsTemplate, ts_DataTravelStep, DatePeriod?, bool> templateItemClick);

    /// <summary>
    /// Sendet per E-Mail ein Reiseplanungsdokument.
    /// </summary>
    /// <param name="printModel">Drucksmodell.</param>
    void SendMailWithTravelPlanningDocument(TravelPlanningDocumentPrintModel printModel);

    /// <summary>
    /// Druckt ein Reiseplanungsdokument.
    /// </summary>
    /// <param name="printModel">Drucksmodell.</param>
    void PrintTravelPlanningDocument(TravelPlanningDocumentPrintModel printModel);

    /// <summary>
    /// Druckt ein Reiseschrittdokument.
    /// </summary>
    /// <param name="printModel">Drucksmodell.</param>
    void PrintTravelStepDocument(TravelStepDocumentPrintModel printModel);

    /// <summary>
    /// Liefert alle Reisevorlagen anhängig vom Beginndatum des Verträgs und den Beginn der Reisevorlage.
    /// </summary>
    /// <param name="contract">Gültiger Vertrag.</param>
    /// <returns><code>IEnumerable(ts_DataTravelStepsTemplate)</code>.</returns>
    IEnumerable<ts_DataTravelStepsTemplate> GetPossibleTravelStepsTemplates(ts_DataContract contract);

    /// <summary>
    /// Holt, neue Reise für einen Vertrag, sofern keine Reisen für die Person
    /// vorliegt, wird eine neue Reise angelegt.
    /// </summary>
    /// <param name="contract">Vertrag.</param>
    /// <param name="name">Name der neuen Reise.</param>
    /// <returns>Neue Reise.</returns>
    [CanBeNull]
    ts_DataTravel GetNewTravel([NotNull] ts_DataContract contract, string name);

    /// <summary>
    /// Holt, neue Reise für einen Vertrag, sofern keine Reisen für die Person
    /// vorliegt, wird eine neue Reise angelegt.
    /// </summary>
    /// <param name="person">Person.</param>
    /// <param name="name">Name der neuen Reise.</param>
    /// <returns>Neue Reise.</returns>
    [CanBeNull]
    ts_DataTravel GetNewTravel([NotNull] ts_DataPerson person, string name);

    /// <summary>
    /// Findet alle Einträge verträgen anhängig in der Tabelle im Reisefenster, sofern ein Eintrag im Zeitraum liegt werden diese Einträge zurückgegeben, 
    /// ansonsten werden alle Einträge der Tabelle rückgegeben.
    /// </summary>
    /// <param name="contracts">Ausgangsvertrag für die Ermittlung des Vertrages.</param>
    /// <param name="period">Zeitpunkt zu welchem der Vertrag gesucht werden soll.</param>
    /// <returns>Eine Liste an Einträgen.</returns>
    [NotNull]
    IList<ts_DataContract> GetBestFittingTravelContracts([NotNull] IList<ts_DataContract> contracts, Zeitraum period);

    /// <summary>
    /// Holt, neue Reise für eine Gruppe an Verträgen, sofern keine Reisen für die Person/en vorliegt/en, wird eine neue Reise angelegt.
    /// </summary>
    /// <param name="contracts">Verträge.</param>
    /// <param name="name">Name der neuen Reise.</param>
    /// <returns>Neue Reise.</returns>
    [CanBeNull]
    ts_DataTravel GetNewTravel(IList<ts_DataContract> contracts, string name);

    /// <summary>
    /// Holt, neue Reise für eine Gruppe an Verträgen, sofern keine Reisen für die Person/en vorliegt/en, 
    /// wird eine neue Reise anhand einer Vorlage angelegt.
    /// </summary>
    /// <param name="person">Person.</param>
    /// <param name="period">Periode.</param>
    /// <param name="contracts">Verträge.</param>
    /// <param name="template">Name der Reisevorlage.</param>
    /// <returns>Neue Reise.</returns>
    [CanBeNull]
    ts_DataTravel GetNewTravelByTemplate(ts_DataPerson person, DatePeriod period, IList<ts_DataContract> contracts, ts_DataTravelStepsTemplate template);

    /// <summary>
    /// Wählt einen Vertrag aus einer Gruppe an Verträgen.
    /// </summary>
    /// <param name="contracts">Verträge.</param>
    /// <param name="mainInstruction">Haupttext des Dialogs.</param>
    /// <returns>Neue Reise.</returns>
    [CanBeNull]
    ts_DataContract SelectTravelContract(IList<ts_DataContract> contracts, string mainInstruction);

    /// <summary>
    /// Wählt eine Reise anhand eines Gruppendialogs.
    /// </summary>
    /// <param name="contract">Vertrag.</param>
    /// <param name="mainInstruction">Haupttext des Dialogs.</param>
    /// <returns>Reise oder Null, falls keine gewählt wird.</returns>
    [CanBeNull]
    ts_DataTravel? SelectTravelByDialog(ts_DataContract contract, string mainInstruction);

    /// <summary>
    /// Wählt eine Reise einer Person anhand eines Gruppendialogs.
    /// </summary>
    /// <param name="person">Vertrag.</param>
    /// <param name="mainInstruction">Haupttext des Dialogs.</param>
    /// <returns>Reise oder Null, falls keine gewählt wird.</returns>
    [CanBeNull]
    ts_DataTravel? SelectTravelByDialog(ts_DataPerson person, string mainInstruction);

    /// <summary>
    /// Löscht einen Reiseschritt.
    /// </summary>
    /// <param name="travelStep">Reiseschritt.</param>
    /// <returns>Falls Löschung erfolgreich wird der Wert true übergeben, ansonsten wird der Wert false zurück gegeben.</returns>
    bool DeleteTravelStep(ts_DataTravelStep travelStep);

    /// <summary>
    /// Löscht eine Reinigung.
    /// </summary>
    /// <param name="cleaning">Reinigung.</param>
    /// <returns>Falls Löschung erfolgreich wird der Wert true übergeben, ansonsten wird der Wert false zurück gegeben.</returns>
    bool DeleteCleaning(ts_DataCleaning cleaning);

    /// <summary>
    /// Checks, sodass es kein Überlapping gibt. (mit Frage bei Einträgen mit gleichem Veranstaltungsart)
    /// </summary>
    /// <param name="travelStep">Reiseschritt.</param>
    /// <returns>OperationResult</returns>
    OperationResult CheckAndConfirmOverlapping(ts_DataTravelStep travelStep);

    /// <summary>
    /// Reisedetails anzeigen.
    /// </summary>
    /// <param name="travel">Reise.</param>
    void ShowTravel(ts_DataTravel travel);

    /// <summary>
    /// Reise anzeigen von einer Person.
    /// </summary>
    /// <param name="travel">Reise.</param>
    void ShowTravelsOfContractOrPerson(ts_DataTravel travel, DatePeriod datePeriod);

    /// <summary>
    /// Zeigt die Reiseansicht an, von einem Vertrag.
    /// </summary>
    /// <param name="contract">Vertrag.</param>
    void ShowTravelsOfContract(ts_DataContract contract);

    /// <summary>
    /// Zeigt die Reiseansicht an, von einer Person.
    /// </summary>
    /// <param name="person">Person.</param>
    void ShowTravelsOfPerson(ts_DataPerson person, DatePeriod datePeriod);

    /// <summary>
    /// Zeigt eine Detailansicht für die Reinigung an.
    /// </summary>
    /// <param name="cleaning">Reinigungsdatensatz.</param>
    bool ShowCleaningDetailView(IAppointment cleaning);
}
