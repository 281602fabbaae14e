using System.Collections.Generic;
using System.Windows.Forms;

using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

#nullable disable

namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// UI for adding, showing, saving and checking contracts; the AddContract overloads only create
  /// contracts, and saving is done elsewhere.
  /// </summary>
  public interface IContractViewService
  {
    /// <summary>
    ///   Legt einen neuen Vertrag für eine Produktion an und zeigt ihn auf dem Detailsview an. Der Vertrag wird <b>nicht</b>
    ///   gespeichert, dies muss über den Details-view erfolgen.
    /// </summary>
    /// <param name="module">Modul in das der Vertrag gehört</param>
    /// <param name="period">Zeitraum des Vertrags</param>
    /// <param name="production">Produktion, für die der Vertrag gültig ist.</param>
    /// <param name="person">Beschäftigter des Vertrags (optional, wenn vertraglich nicht an Beschäftigter gebunden), null möglich</param>
    /// <param name="workArea">Arbeitsgebiet des Vertrags (optional, wenn vertraglich nicht an Beschäftigter gebunden), null möglich</param>
    /// <param name="orderNumber">
    ///   Die Zahl der Verträge, die dem Beschäftigten für eine Produktion bereits zugewiesen sind, 1 für
    ///   den Ersten
    /// </param>
    /// <param name="guestCoEnsembleContractType">
    ///   true wenn der Vertrag ein Gastvertrag ist,
    ///   false wenn der Vertrag ein Co-Vertrag oder Ensemblevertrag ist,
    ///   null für Standardvertrag (Onlinemodul, Dispo2).
    /// </param>
    /// <returns>
    ///   Der angelegte Vertrag oder <c>Null</c>, wenn entweder das Gast/Co/Ensemvleparameter live/konträr zum Modul ist
    ///   oder der <f>AddContractDialog</f> (im Opera-Codesatz) abgebrochen wird.
    /// </returns>
    [CanBeNull]
    ts_DataContract AddContract(ts_Module module, Zeitraum period, ts_DataProduction production, [CanBeNull] ts_DataPerson person,
      [CanBeNull] ts_DataWorkArea workArea, int orderNumber, bool? guestCoEnsembleContractType);

    /// <summary>
    ///   Legt einen neuen Vertrag für ein Theater an und zeigt ihn auf dem Detailsview an. Der Vertrag wird <b>nicht</b> gespeichert, dies
    ///   muss über den Details-view erfolgen.
    /// </summary>
    /// <param name="module">Modul in das der Vertrag gehört</param>
    /// <param name="period">Zeitraum des Vertrags</param>
    /// <param name="role">Rolle, für die der Vertrag gültig ist.</param>
    /// <returns>Der angelegte Vertrag oder <c>Null</c> wenn das Anlegen abgebrochen wird.</returns>
    [CanBeNull]
    ts_DataContract AddContract(ts_Module module, Zeitraum period, ts_DataRole role);

    /// <summary>
    ///   Legt einen neuen Vertrag für ein Theater an und zeigt ihn auf dem Detailsview an. Der Vertrag wird <b>nicht</b> gespeichert, dies
    ///   muss über den Details-view erfolgen.
    /// </summary>
    /// <param name="module">Modul in das der Vertrag gehört</param>
    /// <param name="period">Zeitraum des Vertrags</param>
    /// <param name="role">Rolle, für die der Vertrag gültig ist.</param>
    /// <param name="person">Beschäftigter, für den der Vertrag gültig ist null möglich</param>
    /// <returns>Der angelegte Vertrag oder <c>Null</c> wenn das Anlegen abgebrochen wird.</returns>
    [CanBeNull]
    ts_DataContract AddContract(ts_Module module, Zeitraum period, ts_DataRole role, [CanBeNull] ts_DataPerson person);

    /// <summary>
    ///   Legt einen neuen Vertrag für ein Theater an und zeigt ihn auf dem Detailsview an. Der Vertrag wird <b>nicht</b> gespeichert, dies
    ///   muss über den Details-view erfolgen.
    /// </summary>
    /// <param name="period">Zeitraum des Vertrags</param>
    /// <param name="person">
    ///   Beschäftigte des Vertrags (Sonderfall: Gastvertrag für nicht definierten Beschäftigten hat Null als
    ///   Beschäftigte)
    /// </param>
    /// <param name="workArea">Arbeitsgebiet des Vertrags</param>
    /// <param name="orderNumber">
    ///   Die Zahl der Verträge, die dem Beschäftigten bereits zugewiesen sind,
    ///   die Nummer des Vertrags, 1 für den Ersten
    /// </param>
    /// <param name="guestCoEnsembleContractType">
    ///   True wenn der Vertrag ein Gastvertrag ist,
    ///   false wenn der Vertrag ein Co-Vertrag oder Ensemblevertrag ist,
    ///   null für Standardvertrag (Onlinemodul, Dispo2)
    /// </param>
    /// <returns>
    ///   Der angelegte Vertrag, wenn der <f>AddContractDialog</f> (im Opera-Codesatz) mit <b>
    ///     <f>Ok</f>
    ///     beendet wird
    ///   </b>
    ///   oder <c>Null</c>, wenn der <f>AddContractDialog</f> (im Opera-Codesatz) abgebrochen wird.
    /// </returns>
    [CanBeNull]
    ts_DataContract AddContract(Zeitraum period, [CanBeNull] ts_DataPerson person, [CanBeNull] ts_DataWorkArea workArea, int orderNumber,
      bool? guestCoEnsembleContractType);
    /// <summary>
    /// The contract may be null.
    /// </summary>
    void ShowContract([CanBeNull] ts_DataContract contract);
    /// <summary>
    /// Opens the contract search with the given filter.
    /// </summary>
    void ShowContractSearch(ContractSearchFilterInformation information);
    /// <summary>
    /// Shows the confirmation; the result is true or false.
    /// </summary>
    bool ShowContractConfirmation(ts_DataContractConfirmation contractConfirmation);

    /// <summary>
    ///   Legt einen neuen Rollenvertrag an und zeigt <b>auf dem Vertrag</b> den Tabreiter ""Rolle"" an.
    /// </summary>
    /// <param name="contract"></param>
    /// <param name="period"></param>
    /// <param name="role"></param>
    /// <returns>Der angelegte Rollenvertrag oder Null</returns>
    [CanBeNull]
    ts_DataContractEngagement ShowAddRole(ts_DataContract contract, Zeitraum period, ts_DataRole role);

    /// <summary>
    /// Saves the contract; true on success.
    /// </summary>
    bool SaveContract(ts_DataContract contract);
    /// <summary>
    /// Runs the checks first, then saves; false when the contract was not saved.
    /// </summary>
    bool CheckAndSaveContract(ts_DataContract contract);
    /// <summary>
    /// Deletes one role contract.
    /// </summary>
    void DeleteRoleContract(ts_DataContractEngagement roleContract);
    /// <summary>
    /// Shift entries dated after the contract end, returned as check objects.
    /// </summary>
    IList<ICheckObjects> GetShiftEntryChecksAfterContractEnd(ts_DataContract contract);
    /// <summary>
    /// Moves the contract to its next status; reports whether it did.
    /// </summary>
    bool SetNextStatus(ts_DataContract contract);
    /// <summary>
    /// Same for several contracts, with no result.
    /// </summary>
    void SetNextStatus(IList<ts_DataContract> contracts);
    /// <summary>
    /// Calculates the holiday entitlement from the contract.
    /// </summary>
    void CalculateHolidayEntitlements(ts_DataContract contract);
    /// <summary>
    /// Prints the latest document of each contract.
    /// </summary>
    void PrintLatestContractDocument(IList<ts_DataContract> contracts);
    /// <summary>
    /// Creates the latest document of each contract and prints it.
    /// </summary>
    void PrintAndCreateLatestContractDocument(IList<ts_DataContract> contracts);

    /// <summary>
    ///   Prüft die Belegungsgrenzen vom Vertrag für alle Rollenverträge dieses Vertrags, wenn keine Kollision vorliegt.
    /// </summary>
    /// <param name="contract">Zu prüfender Vertrag</param>
    void CheckCasts(ts_DataContract contract);

    /// <summary>
    /// Salary rule dialog for an engagement and time account, opened over the given window.
    /// </summary>
    bool ShowContractSalaryRuleDialog(ts_DataContractEngagement engagement, ts_DataTimeAccount account, Control oWindow);

    /// <summary>
    /// Overload for an existing salary rule; the owner window is optional.
    /// </summary>
    bool ShowContractSalaryRuleDialog(ts_DataContractSalaryRules csr, IWin32Window oWindow = null);
  }
}
