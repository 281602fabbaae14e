using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Management;
using Jalbeno.Core.Management.Options;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Services
{
    [UsedImplicitly]
    public partial class CashCommandService : ICashCommandService
    {
            private readonly IMessageService m_messageService;
            private CashCommandsSettings m_cashCommandsSettings;
            private readonly IList<Tuple<SettingFilter, String>> m_remarkSettings;
            
           public CashCommandService(IMessageService messageService)
            {
            m_messageService = messageService;
            // The remark filters are built once here and are not rebuilt after later changes to
            // the settings, so a changed RemarkSettings list only takes effect in a new instance.
            m_remarkSettings = LoadRemarkSettings();
            }

                /// <summary>
                /// Lädt die Individuellen Einstellungen und sortiert diese in eine Liste von <see cref="Tuple{SettingFilter}"/>.
                /// </summary>
                /// <returns>Fertig aufbereitete Liste mit einzlenen SettingsFilter, welche zur Ermittlung von Berichsbemerkungen verwendet werden.</returns>
                private IList<Tuple<SettingFilter, String>> LoadRemarkSettings()
                {
                    var list = new List<Tuple<SettingFilter, String>>();
                    // This reads the CashCommandsSettings property, which loads the settings
                    // lazily on first use, so the constructor already hits the settings store.
                    foreach (CashCommandRemarksSettings setting in CashCommandsSettings.RemarkSettings)
                    {
                        var filter = new SettingFilter
                        {
                            Modules = setting.FilterByModules,
                            IsReplacement = setting.FilterByIsReplacement,
                        };

                        // Ids that fail to parse or name no cached department are skipped
                        // silently; for "3,x,7" only departments 3 and 7 are used if both exist.
                        if (!String.IsNullOrWhiteSpace(setting.DepartmentIds))
                        {
                            var departments = new HashSet<ts_DataDepartment>();
                            foreach (String departmentId in setting.DepartmentIds.Split(','))
                            {
                                int id;
                                if (Int32.TryParse(departmentId, out id))
                                {
                                    ts_DataDepartment department = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(id);
                                    if (department != null)
                                    {
                                        departments.Add(department);
                                    }
                                }
                            }

                            // If no id resolved, Departments stays null and the filter then
                            // matches any department rather than none.
                            if (departments.Any())
                            {
                                filter.Departments = departments;
                            }
                        }

                        list.Add(Tuple.Create(filter, setting.RemarkValue));
                    }

                    return list;
                }

                /// <summary>
                /// Lädt die Einstellungen aus der Datenbank.
                /// </summary>
                /// <returns>Mit Daten gefüllte Instanz von <see cref="CashCommandsSettings"/>.</returns>
                private CashCommandsSettings LoadSettings()
                {
                    var global = ts_DataSetting_C.GetGlobalSettings("CashCommands");
                   
                    return new CashCommandsSettings
                    {
                        CashCommandDescriptionFormat = global.GetSetting("DescriptionFormat", "[rolename] / [productionname]"),
                        CashPositionDateIsLastActivity = global.GetSetting("CashPositionDateIsLastActivity", false),
                        PrintRehearsalPeriodInNote = global.GetSetting("PrintRehearsePeriodInNote", false),
                        GroupRehearsalPositions = global.GetSetting("GroupRehearsePositions", false),
                        DefaultPersoCostUnitId = global.GetSetting("DefaultPersoCostUnit", 0),
                        RemarkSettings = global.GetSetting<List<CashCommandRemarksSettings>>("DepartmentSettings"),
                        IgnoreDateAndDescriptionForCompactOutput = global.GetSetting("IgnoreDateAndDescriptionForCompactOutput", false),
                    };
                }

                /// <summary>
                /// Speichert die Einstellungen in der Datenbank
                /// </summary>
                public void SaveSettings()
                {
                    // The keys here must match those read in LoadSettings, including the
                    // "Rehearse" spelling, or saved values will not be read back.
                    ts_DataSetting_C.SetGlobalSetting("CashCommands", "DescriptionFormat", CashCommandsSettings.CashCommandDescriptionFormat);
                    ts_DataSetting_C.SetGlobalSetting("CashCommands", "CashPositionDateIsLastActivity", CashCommandsSettings.CashPositionDateIsLastActivity);
                    ts_DataSetting_C.SetGlobalSetting("CashCommands", "PrintRehearsePeriodInNote", CashCommandsSettings.PrintRehearsalPeriodInNote);
                    ts_DataSetting_C.SetGlobalSetting("CashCommands", "DepartmentSettings", CashCommandsSettings.RemarkSettings);
                    ts_DataSetting_C.SetGlobalSetting("CashCommands", "GroupRehearsePositions", CashCommandsSettings.GroupRehearsalPositions);
                    ts_DataSetting_C.SetGlobalSetting("CashCommands", "IgnoreDateAndDescriptionForCompactOutput", CashCommandsSettings.IgnoreDateAndDescriptionForCompactOutput);
                    ts_DataSetting_C.SetGlobalSetting("CashCommands", "DefaultPersoCostUnit", CashCommandsSettings.DefaultPersoCostUnitId);
                }

                /// <summary>
                /// Sucht einen bereits vorhandenen Kassenaufteag für die angegeben Person und die angegebenen Zeit,
                /// falls es einen gibt wir dieser zurückgegeben, ansonsten wird ein neuer erzeugt.
                /// </summary>
                /// <param name="existing">Instanz von <see cref="ts_DataCashCommand_C"/>, welche verwendet wird, falls neue Instanzen für die Kassenaufträge erzeugt werden müssen.</param>
                /// <param name="personCashCommands">Liste aller bereits vorhanden Kassenaufträge für die angegeben Person.</param>
                /// <param name="person">Instanz von <see cref="ts_DataPerson"/> für welche der Current Kassenauftrag ermittelt wird.</param>
                /// <param name="period">Instanz von <see cref="Zeitraum"/> für welchen der Kassenauftrag gültig ist.</param>
                /// <param name="productions">Liste von <see cref="ts_DataProduction"/> für die der Auftrag gilt.</param>
                /// <param name="merge">Option, die angibt wie die Kassenaufträge gehandhabt werden wenn bereits welche freigegeben oder im Abrechnung sind</param>.
                /// <param name="cashDate">Gibt an welches Datum für den Current aufteag berücksichtigt werden soll.</param>
                /// <returns>Instanz von <see cref="ts_DataCashCommand"/>, welcher für die weitere Verarbeitung benutzt werden kann.</returns>
                public (ts_DataCashCommand, IEnumerable<ts_DataCashCommand>) GetNewCashCommand([NotNull] ts_DataCashCommand_C existing, IEnumerable<ts_DataCashCommand> personCashCommands, ts_DataPerson person, Zeitraum period, IEnumerable<ts_DataProduction> productions, CreateCashCommandMergeOption merge, DateTime cashDate)
                {
                    // A command with no billing period counts for every period; otherwise its
                    // period must contain the requested one.
                    var allVaildCommands = personCashCommands
                        .Where(n => n.PersonId == person.PersonId && (n.BillingPeriod == null || n.BillingPeriod.Value.ContainsPeriod(period))).ToList();

                    // Commands that are already cleared are kept apart; they are never reused as
                    // the result.
                    var validCommands = allVaildCommands.Where(pc => !pc.IsCleared).ToList();
                    var notValidCommands = allVaildCommands.Except(validCommands);

                    ts_DataCashCommand result = null; //Das nimmt später den verwendeten Kassenauftrag auf.
                    IEnumerable<ts_DataCashCommand> exClearedCommands = new List<ts_DataCashCommand>();

                    if (merge == CreateCashCommandMergeOption.Disable)
                    {
                        // With merging disabled, a cleared command covering exactly the same start
                        // and end stops creation, and the caller gets a null command.
                        if (notValidCommands.Any(command => (command.BillingPeriodStart == period.Start) && (command.BillingPeriodEnd == period.End)))
                        {
                            return (null, exClearedCommands); //Kein gültiger Kassenaufteag gefunden
                        }

                        // Versuche einen passenden freigegebenen Kassenauftrag zu finden
                         exClearedCommands = validCommands
                            .Where(command => (command.BillingPeriodStart == period.Start) && (command.BillingPeriodEnd == period.End)).ToList();
                    }

                    if (merge.EqualsAny(CreateCashCommandMergeOption.AutoMergePerProduction, CreateCashCommandMergeOption.AutoMergeAll))
                    {
                        // Versuche einen passenden nicht freigegebenen Kassenauftrag zu finden
                        if ((merge == CreateCashCommandMergeOption.AutoMergePerProduction) && (productions != null))
                        {
                            var productionList = productions.ToList();
                            // A command without positions matches any production; otherwise some
                            // position cost unit must point at one of the given productions. The
                            // first match in list order is taken.
                            result = validCommands.FirstOrDefault(n => (n.Positions.Count == 0) || n.Positions
                                                                            .Where(n2 => n2.CostUnit != null)
                                                                            .Select(n2 => n2.CostUnit).Distinct()
                                                                            .SelectMany(np => np.Productions)
                                                                            .Select(n3 => n3.Production).Distinct()
                                                                            .Intersect(productionList).Any());
                        }
                        else
                        {
                            // Also reached for AutoMergePerProduction when productions is null, so
                            // any uncleared command is reused then.
                            result = validCommands.FirstOrDefault();
                        }
                    }

                    if (result == null)
                    {
                        // Period and cash date are only set on a new command; a reused one keeps
                        // its own values, and cashDate is then ignored.
                        result = existing.GetNew();
                        result.BillingPeriod = period;
                        result.CashDate = cashDate;
                    }

                    // The person is assigned on both paths, so a reused command with no billing
                    // period is bound to this person as well.
                    result.Person = person;
                    return (result,exClearedCommands);
                }
        
                /// <summary>
                /// Sucht nach passenden Bemerkungsstring nach den angebenenen Parameter.
                /// </summary>
                /// <param name="module"> Instanz von <see cref="ts_Module"/>, welche für den Filter verwendet wird.</param>
                /// <param name="isReplacement">boolscher Wert der den Filter beeinflusst.</param>
                /// <param name="department">Optinale Instanz von <see cref="ts_DataDepartment"/>, welche für Filter benutzt werden kann.</param>
                private string GetRemark(ts_Module module, bool isReplacement, [CanBeNull] ts_DataDepartment department)
                {
                   // Settings are tried in list order and the first hit wins, so a more specific
                   // entry must stand before a general one. A filter with Modules None matches
                   // every module, a null Departments or a null department argument skips the
                   // department check, and a null IsReplacement matches both values; with no hit
                   // the remark is an empty string.
                   Tuple<SettingFilter, String> result =  m_remarkSettings.FirstOrDefault(n => (n.Item1.Modules == ts_Module.None || n.Item1.Modules.HasFlag(module)) && ((department == null) || (n.Item1.Departments == null) || n.Item1.Departments.Contains(department)) && ((n.Item1.IsReplacement == null) || (n.Item1.IsReplacement.Value == isReplacement)));
                   return result == null ? string.Empty : result.Item2;
                }
                
                /// <summary>
                /// Erzeugt für jeden <see cref="ts_DataContractDate"/>, welche dem Kassenauftrag übergeben wurden, eine neue Kassenposition.
                /// </summary>
                /// <param name="contractDates">Liste von mit <see cref="ts_DataContractDate"/>, für welche die Kassenpositionen erzeugt werden sollen.</param>
                /// <param name="command">Instanz von <see cref="ts_DataCashCommand"/> welcher die entstehende Kassenpositionen beinhalten soll.</param>
                /// <param name="information">Instanz von <see cref="CashCommandInformation"/> welche für die zu erzeugenden Kassenpositionen benutzt werden soll.</param>
                /// <param name="nextSort">Sortier Index der als Startwert für die Sortierung der neuen Kassenpositionen verwendet wird.</param>
                private void CreatePositionsByContractDates([NotNull] IEnumerable<ts_DataContractDate> contractDates, [NotNull] ts_DataCashCommand command, [NotNull] CashCommandInformation information, int nextSort)
                {
                    foreach (ts_DataContractDate tsDataContractDate in contractDates)
                    {
                        // Positions without a cast get an empty remark instead of a lookup.
                        ts_DataCashCommandPos position = CreateNewPosition(command, information, nextSort, tsDataContractDate.Cast == null ? string.Empty : GetRemarksValue(tsDataContractDate.Cast, null));
                        position.ServiceDate = tsDataContractDate.Start;
                        position.AddContractDate(tsDataContractDate);
                        ts_DataCostUnit contMasterCostUnit = tsDataContractDate.GetDefaultCostUnit();
                        // The contract date's own cost unit takes priority; the information
                        // default is used only when that is null.
                        position.CostUnit = contMasterCostUnit ?? information.DefaultCostUnit;

                        position.CashValue = tsDataContractDate.MaturityAmount;
                        // The separator is always written, so an empty note still gives a leading
                        // "-".
                        position.Description = tsDataContractDate.Note + "-" + tsDataContractDate.MaturityDescription;

                        // nextSort is a local copy, so the caller's counter does not advance; the
                        // caller has to add the count of contract dates itself.
                        nextSort++;
                    }
                }

                /// <summary>
                /// Erzeugt für die angegebene <see cref="ts_DataCashCommand"/> eine neue <see cref="ts_DataCashCommandPos"/>.
                /// </summary>
                /// <param name="command">Instanz von <see cref="ts_DataCashCommand"/>, welche die zu erzeugende Positoion aufnehmen soll.</param>
                /// <param name="information">Instanz von <see cref="CashCommandInformation"/>, welche die Stammdaten zur Kassenposition aufnimmt.</param>
                /// <param name="sort">Sortierindex, welche an der neuen Kassenposition gesetzt wird.</param>
                /// <param name="remark">Bemerkung die an der Kassenposition gesetzt wird.</param>
                /// <returns>Die erzeugte Kassenposition.</returns>
                public ts_DataCashCommandPos CreateNewPosition(ts_DataCashCommand command, CashCommandInformation information, int sort, String remark)
                {
                    // The position is registered both through CashCommand and in
                    // command.Positions, so both sides of the link stay in step.
                    var position = ts_evt.DataCache.GetDataNew<ts_DataCashCommandPos_C, ts_DataCashCommandPos>();
                    position.WageType = information.WageType;
                    position.BudgetItem = information.BudgetItem;
                    position.CostCenter = information.CostCenter;
                    position.Sort = sort;
                    position.Quantity = 1;
                    position.Remarks = remark;
                    position.CashCommand = command;

                    command.Positions.Add(position);
                    return position;
                }

                /// <summary>
                /// Enthält die eigentlichen Core-Kassenauftrag-Einstellungen.
                /// </summary>
                public CashCommandsSettings CashCommandsSettings
                {
                    // Settings are loaded on first access and cached for the life of the instance;
                    // SaveSettings writes this cached object back.
                    get { return m_cashCommandsSettings ?? (m_cashCommandsSettings = LoadSettings()); }
                }

                /// <summary>
                /// Filter für die Ermittlung von Bemerkungen.
                /// </summary>
                private class SettingFilter
                {
                    /// <summary>
                    /// Zuweisung für welche Module der Filter gültig ist.
                    /// </summary>
                    public ts_Module Modules { get; set; }
                    /// <summary>
                    /// Liste von Abteilungen die gefiltert werden sollen.
                    /// </summary>
                    [CanBeNull]
                    public HashSet<ts_DataDepartment> Departments { get; set; }
                    /// <summary>
                    /// Boolester Wert der angibt ob der Filter für Rollenbesetzungen gültig ist.
                    /// </summary>
                    public bool? IsReplacement { get; set; }
                }
            }
}
