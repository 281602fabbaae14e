namespace Jalbeno.Perso.Properties {
    /// <summary>
    ///Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert,
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen ResGen anschließend erneut aus,
    // mit der /str-Option oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalbeno.Perso.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Konto ähnelt.
        /// </summary>
        internal static string AbsencesAccountsReport_Account {
            get {
                return ResourceManager.GetString("AbsencesAccountsReport_Account", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Differenz ähnelt.
        /// </summary>
        internal static string AbsencesAccountsReport_Difference {
            get {
                return ResourceManager.GetString("AbsencesAccountsReport_Difference", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anspruch ähnelt.
        /// </summary>
        internal static string AbsencesAccountsReport_Entitlement {
            get {
                return ResourceManager.GetString("AbsencesAccountsReport_Entitlement", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        internal static string AbsencesAccountsReport_Name {
            get {
                return ResourceManager.GetString("AbsencesAccountsReport_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Auf einen Blick - Abwesenheiten ähnelt.
        /// </summary>
        internal static string AbsencesAccountsReport_PageHeader {
            get {
                return ResourceManager.GetString("AbsencesAccountsReport_PageHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die geplant ähnelt.
        /// </summary>
        internal static string AbsencesAccountsReport_Planned {
            get {
                return ResourceManager.GetString("AbsencesAccountsReport_Planned", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string AbsencesAccountsReport_Sum {
            get {
                return ResourceManager.GetString("AbsencesAccountsReport_Sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Möchten Sie den markierten Zeitraum im Planzeitbereich sperren? ähnelt.
        /// </summary>
        internal static string AbsenteeismManager_LockedRangeQuestion {
            get {
                return ResourceManager.GetString("AbsenteeismManager_LockedRangeQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Möchten Sie den markierten Zeitraum im IST-Zeitbereich sperren? ähnelt.
        /// </summary>
        internal static string AbsenteeismManager_RigRangeQuestion {
            get {
                return ResourceManager.GetString("AbsenteeismManager_RigRangeQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kontoschwellenwert ähnelt.
        /// </summary>
        internal static string AccountValueValidationRule_DisplayName {
            get {
                return ResourceManager.GetString("AccountValueValidationRule_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Warnung wenn außerhalb des zulässigen Bereichs liegend {0} bis {1} ähnelt.
        /// </summary>
        internal static string AccountValueValidationRuleConfiguration_ConfigurationInformation {
            get {
                return ResourceManager.GetString("AccountValueValidationRuleConfiguration_ConfigurationInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Betrag ähnelt.
        /// </summary>
        internal static string AmountField_DisplayName {
            get {
                return ResourceManager.GetString("AmountField_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Betrag oder Anzahl der Stunden ähnelt.
        /// </summary>
        internal static string AmountOrNumHoursField_DisplayName {
            get {
                return ResourceManager.GetString("AmountOrNumHoursField_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der Vertrag der Person ist gekündigt. Zuordnung ist nicht möglich! ähnelt.
        /// </summary>
        internal static string ArtisticDutyRosterManager_GetDutyRosterEntryToolTipText_CastIsCanceled {
            get {
                return ResourceManager.GetString("ArtisticDutyRosterManager_GetDutyRosterEntryToolTipText_CastIsCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Vertrag aus{0}
        ///{1} - {2} 
        ///({3} Stunden) ähnelt.
        /// </summary>
        internal static string ArtisticDutyRosterManager_GetDutyRosterEntryToolTipText_FromDifferentContract {
            get {
                return ResourceManager.GetString("ArtisticDutyRosterManager_GetDutyRosterEntryToolTipText_FromDifferentContract", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kein Vertrag ähnelt.
        /// </summary>
        internal static string ArtisticDutyRosterManager_GetDutyRosterEntryToolTipText_NoContract {
            get {
                return ResourceManager.GetString("ArtisticDutyRosterManager_GetDutyRosterEntryToolTipText_NoContract", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Freier Tag fehlt ähnelt.
        /// </summary>
        internal static string ArtisticDutyRosterManager_GetWarnings_NoFreeDay {
            get {
                return ResourceManager.GetString("ArtisticDutyRosterManager_GetWarnings_NoFreeDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Keine freier Tag mehr möglich ähnelt.
        /// </summary>
        internal static string ArtisticDutyRosterManager_GetWarnings_NoFreeDayPossible {
            get {
                return ResourceManager.GetString("ArtisticDutyRosterManager_GetWarnings_NoFreeDayPossible", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Aktivität ähnelt.
        /// </summary>
        internal static string AuffuehrungsanforderungenManager_AddToTooltip_ActivityText {
            get {
                return ResourceManager.GetString("AuffuehrungsanforderungenManager_AddToTooltip_ActivityText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tagesdienst ähnelt.
        /// </summary>
        internal static string AuffuehrungsanforderungenManager_AddToTooltip_DayDuty_Text {
            get {
                return ResourceManager.GetString("AuffuehrungsanforderungenManager_AddToTooltip_DayDuty_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zulagenschwellenwert ähnelt.
        /// </summary>
        internal static string BonusValueValidationRule_DisplayName {
            get {
                return ResourceManager.GetString("BonusValueValidationRule_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Warnung wenn außerhalb des zulässigen Bereichs liegend {0} bis {1} ähnelt.
        /// </summary>
        internal static string BonusValueValidationRuleConfiguration_ConfigurationInformation_Warnung_wenn__0___1_ {
            get {
                return ResourceManager.GetString("BonusValueValidationRuleConfiguration_ConfigurationInformation_Warnung_wenn__0___1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Es wurde keine gültige Personalnummer im Dienstplan zugeordnet ähnelt.
        /// </summary>
        internal static string BsoLohnartExporter_ErrorText_InvalidPersonnelNumber {
            get {
                return ResourceManager.GetString("BsoLohnartExporter_ErrorText_InvalidPersonnelNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Daten für {0} werden exportiert... ähnelt.
        /// </summary>
        internal static string BsoLohnartExporter_ProgressText_ExportingDataForPerson {
            get {
                return ResourceManager.GetString("BsoLohnartExporter_ProgressText_ExportingDataForPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Daten werden geladen ähnelt.
        /// </summary>
        internal static string BsoLohnartExporter_ProgressText_LoadingData {
            get {
                return ResourceManager.GetString("BsoLohnartExporter_ProgressText_LoadingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Alle Bühnen ähnelt.
        /// </summary>
        internal static string BuehnenGruppe_All_Caption {
            get {
                return ResourceManager.GetString("BuehnenGruppe_All_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Bühnengruppen ähnelt.
        /// </summary>
        internal static string BuehnenGruppe_GroupedStages_Caption {
            get {
                return ResourceManager.GetString("BuehnenGruppe_GroupedStages_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Keine Daten für Seite {0} ähnelt.
        /// </summary>
        internal static string C1Helper_NoDataForText {
            get {
                return ResourceManager.GetString("C1Helper_NoDataForText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Seite {0} von {1} ähnelt.
        /// </summary>
        internal static string C1Helper_PageFooterState {
            get {
                return ResourceManager.GetString("C1Helper_PageFooterState", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Daten für {0} {1} müssen noch eingegeben werden. ähnelt.
        /// </summary>
        internal static string ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text {
            get {
                return ResourceManager.GetString("ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Hinweis: ähnelt.
        /// </summary>
        internal static string ComparerDutyRosterStyleManager_GetCompare_Note_Text {
            get {
                return ResourceManager.GetString("ComparerDutyRosterStyleManager_GetCompare_Note_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienste kopieren ähnelt.
        /// </summary>
        internal static string CopyDutiesJob_Description {
            get {
                return ResourceManager.GetString("CopyDutiesJob_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die CopyDutiesJob ähnelt.
        /// </summary>
        internal static string CopyDutiesJob_Name {
            get {
                return ResourceManager.GetString("CopyDutiesJob_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kostenstel ähnelt.
        /// </summary>
        internal static string CostCenterNumberField_DisplayName {
            get {
                return ResourceManager.GetString("CostCenterNumberField_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die nächste Woche: ähnelt.
        /// </summary>
        internal static string DayOffLabeler_NextWeekPrefix {
            get {
                return ResourceManager.GetString("DayOffLabeler_NextWeekPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die letzte Woche: ähnelt.
        /// </summary>
        internal static string DayOffLabeler_PreviousWeekPrefix {
            get {
                return ResourceManager.GetString("DayOffLabeler_PreviousWeekPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zeitkonten ähnelt.
        /// </summary>
        internal static string DebitReportFormulaSettings_TimeAccountIds_DisplayName {
            get {
                return ResourceManager.GetString("DebitReportFormulaSettings_TimeAccountIds_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die {0} | {1} ähnelt.
        /// </summary>
        internal static string DebitReportFormulaSettings_ToStringFormat {
            get {
                return ResourceManager.GetString("DebitReportFormulaSettings_ToStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Eine SI Schicht ist genommen und bekommt Mehrarbeit. ähnelt.
        /// </summary>
        internal static string DienstExporter_ExportToFile_ShiftError {
            get {
                return ResourceManager.GetString("DienstExporter_ExportToFile_ShiftError", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Am  {0:dd.MM.yyyy} konnte die Personalnummer von {1} nicht ermittelt werden. Bitte prüfen Sie die Vertragsdaten. ähnelt.
        /// </summary>
        internal static string DienstExporter_InvalidPersonellNumber {
            get {
                return ResourceManager.GetString("DienstExporter_InvalidPersonellNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Manuell ähnelt.
        /// </summary>
        internal static string DienstplanEintragArt_Check_MissingEntrys {
            get {
                return ResourceManager.GetString("DienstplanEintragArt_Check_MissingEntrys", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Besetzung sperren ähnelt.
        /// </summary>
        internal static string DienstplanEintragArt_CheckColsed {
            get {
                return ResourceManager.GetString("DienstplanEintragArt_CheckColsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Es existieren mehr als einen Arbeitsplan für diesen Tag ähnelt.
        /// </summary>
        internal static string DienstplanManager_AtleastTwoOverlappingShifts {
            get {
                return ResourceManager.GetString("DienstplanManager_AtleastTwoOverlappingShifts", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Arbeitszeit mehr als 13 Stunden ähnelt.
        /// </summary>
        internal static string DienstplanManager_CheckWorkingTimein24h {
            get {
                return ResourceManager.GetString("DienstplanManager_CheckWorkingTimein24h", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zeitgruppe ähnelt.
        /// </summary>
        internal static string DienstplanManager_Contract {
            get {
                return ResourceManager.GetString("DienstplanManager_Contract", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zuschlag für 
        ///{0} | {1} | {2} 
        ///wirklich löschen? ähnelt.
        /// </summary>
        internal static string DienstplanManager_GetBonusDeleteMessage {
            get {
                return ResourceManager.GetString("DienstplanManager_GetBonusDeleteMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Vertragszeitraum: ähnelt.
        /// </summary>
        internal static string DienstplanManager_GetToolTip_ContractPeriod {
            get {
                return ResourceManager.GetString("DienstplanManager_GetToolTip_ContractPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stunden ähnelt.
        /// </summary>
        internal static string DienstplanManager_Hours {
            get {
                return ResourceManager.GetString("DienstplanManager_Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Laden der Zulagen fehlgeschlagen. Elementkennung: {0} {1} ähnelt.
        /// </summary>
        internal static string DienstplanManager_LoadBonusesFailed {
            get {
                return ResourceManager.GetString("DienstplanManager_LoadBonusesFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stundensatz konnte nicht ermittelt werden. ähnelt.
        /// </summary>
        internal static string DienstplanManager_NoRateError {
            get {
                return ResourceManager.GetString("DienstplanManager_NoRateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ablehnung der angegebenen Dienste konnte nicht abgeschlossen werden! ähnelt.
        /// </summary>
        internal static string DienstplanManager_PerformRejectFailedError {
            get {
                return ResourceManager.GetString("DienstplanManager_PerformRejectFailedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die PersNo. ähnelt.
        /// </summary>
        internal static string DienstplanManager_PersonalNo {
            get {
                return ResourceManager.GetString("DienstplanManager_PersonalNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Position ähnelt.
        /// </summary>
        internal static string DienstplanManager_Position {
            get {
                return ResourceManager.GetString("DienstplanManager_Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der Wert {0} kann nicht gelöscht werden, da er auf einer bzw. mehrerer KST-Zeiten verwendet wird. ähnelt.
        /// </summary>
        internal static string DienstplanManager_RemoveCostUnitTimes {
            get {
                return ResourceManager.GetString("DienstplanManager_RemoveCostUnitTimes", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der Wert {0} kann nicht gelöscht werden, da er in einem Dienst {1} verwendet wird. ähnelt.
        /// </summary>
        internal static string DienstplanManager_RemoveLinkedActivities {
            get {
                return ResourceManager.GetString("DienstplanManager_RemoveLinkedActivities", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ruhezeit am freien Tag unterschritten: ähnelt.
        /// </summary>
        internal static string DienstplanManager_RestPeriodOnFreeDayRuleBrokenError {
            get {
                return ResourceManager.GetString("DienstplanManager_RestPeriodOnFreeDayRuleBrokenError", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ruhezeit unterschritten: ähnelt.
        /// </summary>
        internal static string DienstplanManager_RestPeriodRuleBrokenError {
            get {
                return ResourceManager.GetString("DienstplanManager_RestPeriodRuleBrokenError", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Bei Änderung der Schichtart wird der Zeitplan für ein Objekt erstellt; wenn es verschiedene Zeitpläne für ein Objekt an einem Tag gibt, wird der Zeiteintrag für die Zeiteinteilung abgerufen, der am Tag zuerst gefunden wird. ähnelt.
        /// </summary>
        internal static string DienstplanManager_ShiftActivitiesNote {
            get {
                return ResourceManager.GetString("DienstplanManager_ShiftActivitiesNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Eine Schicht von weniger als 6 Stunden bei geteiltem Dienst. ähnelt.
        /// </summary>
        internal static string DienstplanManager_ShiftLenghtOnSplittetDayToShort {
            get {
                return ResourceManager.GetString("DienstplanManager_ShiftLenghtOnSplittetDayToShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schicht zu kurz. ähnelt.
        /// </summary>
        internal static string DienstplanManager_ShiftLenghtToShort {
            get {
                return ResourceManager.GetString("DienstplanManager_ShiftLenghtToShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schichtliste stimmt zeitlich nicht überein. Reihenfolge stimmt nicht. ähnelt.
        /// </summary>
        internal static string DienstplanManager_ShiftOrderNotChronologic {
            get {
                return ResourceManager.GetString("DienstplanManager_ShiftOrderNotChronologic", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schicht zu lang ähnelt.
        /// </summary>
        internal static string DienstplanManager_ShiftToLong {
            get {
                return ResourceManager.GetString("DienstplanManager_ShiftToLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ruhefrist zwischen den Schichten entspricht nicht den Anforderungen. ähnelt.
        /// </summary>
        internal static string DienstplanManager_TimeBetweenShiftsToShort {
            get {
                return ResourceManager.GetString("DienstplanManager_TimeBetweenShiftsToShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl der bezahlten Dienste im aktuellen Jahr (D) bzw. Folgejahr (DF) im Berliner Stil ähnelt.
        /// </summary>
        internal static string DienstplanSum_AKDaysBerlin_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_AKDaysBerlin_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Tage des aktuell noch gültigen Urlaubs ähnelt.
        /// </summary>
        internal static string DienstplanSum_AktUrlaub_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_AktUrlaub_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Durchschnittliche Arbeitstage innerhalb eines Zweiwochenzeitraums (nur bei zweiwöchentlicher Rotation) ähnelt.
        /// </summary>
        internal static string DienstplanSum_AzDoppelWoche_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_AzDoppelWoche_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Doppeldienste ähnelt.
        /// </summary>
        internal static string DienstplanSum_Doppeldienste_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Doppeldienste_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl aufeinanderfolgender Dreiteiler innerhalb einer Woche ähnelt.
        /// </summary>
        internal static string DienstplanSum_Dreiteiler_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Dreiteiler_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Feiertage und Gedenktage ähnelt.
        /// </summary>
        internal static string DienstplanSum_Feiertage_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Feiertage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl freie Tage innerhalb einer Woche ähnelt.
        /// </summary>
        internal static string DienstplanSum_FreieTage_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_FreieTage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Durchschnitt freier Tage innerhalb eines Zweiwochenzeitraums (nur bei zweiwöchentlicher Rotation) ähnelt.
        /// </summary>
        internal static string DienstplanSum_FreieTageDW_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_FreieTageDW_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Frühdienste ähnelt.
        /// </summary>
        internal static string DienstplanSum_Fruehschicht_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Fruehschicht_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Frühdienste während einer Vollschicht. Frühschichten während einer oder zwischen mehreren Teilschichten werden nicht mitgezählt. ähnelt.
        /// </summary>
        internal static string DienstplanSum_FruehschichtvH_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_FruehschichtvH_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl geteilter Dienste ähnelt.
        /// </summary>
        internal static string DienstplanSum_GeteilterDienstDW_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_GeteilterDienstDW_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl der Arbeitstage im aktuellen Jahr ähnelt.
        /// </summary>
        internal static string DienstplanSum_JahrAz_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_JahrAz_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Jubiläumstage ähnelt.
        /// </summary>
        internal static string DienstplanSum_Jubilee_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Jubilee_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Mittelschichten ähnelt.
        /// </summary>
        internal static string DienstplanSum_Mittelschichten_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Mittelschichten_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Mittelschichten während einer oder zwischen mehreren Teilschichten. (bisher Frühschichten während ungeteilten Diensten) ähnelt.
        /// </summary>
        internal static string DienstplanSum_MittelschichtvH_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_MittelschichtvH_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Durchschnitt Arbeitstage im aktuellen Monat ähnelt.
        /// </summary>
        internal static string DienstplanSum_MoAz_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_MoAz_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Nachtdienste ähnelt.
        /// </summary>
        internal static string DienstplanSum_Nachtschichten_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Nachtschichten_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Vollschichten mit Dienstende in der darauffolgenden Schicht. ähnelt.
        /// </summary>
        internal static string DienstplanSum_NachtschichtenvH_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_NachtschichtenvH_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Plus- Minusstunden aus vorangegangenen Wochen ähnelt.
        /// </summary>
        internal static string DienstplanSum_PlusMinus_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_PlusMinus_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Samstage ähnelt.
        /// </summary>
        internal static string DienstplanSum_SaTage_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_SaTage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kurzfrei innerhalb einer Woche (zwischen zwei Diensten) ähnelt.
        /// </summary>
        internal static string DienstplanSum_ShortFree_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_ShortFree_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Sonntage ähnelt.
        /// </summary>
        internal static string DienstplanSum_SoTage_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_SoTage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Spätdienste ähnelt.
        /// </summary>
        internal static string DienstplanSum_Spaetschichten_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Spaetschichten_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Spätdienste beginnend in der Vollschicht. ähnelt.
        /// </summary>
        internal static string DienstplanSum_SpaetschichtenvH_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_SpaetschichtenvH_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Urlaubstage ähnelt.
        /// </summary>
        internal static string DienstplanSum_Urlaub_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Urlaub_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Wochensummen ähnelt.
        /// </summary>
        internal static string DienstplanSum_WeeksInfoText {
            get {
                return ResourceManager.GetString("DienstplanSum_WeeksInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Arbeitstage innerhalb eines Wochenabschnitts (nur in Wochenzyklen) ähnelt.
        /// </summary>
        internal static string DienstplanSum_WoAz_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_WoAz_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl der Tage in denen WE Schichten zugeordnet sind ähnelt.
        /// </summary>
        internal static string DienstplanSum_Wochenende_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_Wochenende_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl Sonntage an denen dennoch auch gearbeitet wird ähnelt.
        /// </summary>
        internal static string DienstplanSum_WorkSo_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_WorkSo_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tagesbasierende Abrechnungsdaten Jahr ähnelt.
        /// </summary>
        internal static string DienstplanSum_YearDebitDays_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_YearDebitDays_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stundenbasierende Abrechnungsdaten Jahr ähnelt.
        /// </summary>
        internal static string DienstplanSum_YearDebitHours_Description {
            get {
                return ResourceManager.GetString("DienstplanSum_YearDebitHours_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stundenlohn des Vertrags ähnelt.
        /// </summary>
        internal static string DifficultyBonusReportColumnOutputStyle_ContractHourWage {
            get {
                return ResourceManager.GetString("DifficultyBonusReportColumnOutputStyle_ContractHourWage", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Erschwerniszuschlag am Wohnort ähnelt.
        /// </summary>
        internal static string DifficultyBonusReportColumnOutputStyle_DisplayName {
            get {
                return ResourceManager.GetString("DifficultyBonusReportColumnOutputStyle_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zuschlag in Prozent ähnelt.
        /// </summary>
        internal static string DifficultyBonusReportColumnOutputStyle_Percentage {
            get {
                return ResourceManager.GetString("DifficultyBonusReportColumnOutputStyle_Percentage", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Prozentsatz (ohne Stichtagsregelung) ähnelt.
        /// </summary>
        internal static string DifficultyBonusReportColumnOutputStyle_PercentageResult {
            get {
                return ResourceManager.GetString("DifficultyBonusReportColumnOutputStyle_PercentageResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienstplan Resultat ähnelt.
        /// </summary>
        internal static string DifficultyBonusReportColumnOutputStyle_Result {
            get {
                return ResourceManager.GetString("DifficultyBonusReportColumnOutputStyle_Result", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Sonderstunden Stundenlohn ähnelt.
        /// </summary>
        internal static string DifficultyBonusReportColumnOutputStyle_SpecialHourWage {
            get {
                return ResourceManager.GetString("DifficultyBonusReportColumnOutputStyle_SpecialHourWage", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schicht- / Zeitzuschlagswert um 00:00 Uhr ähnelt.
        /// </summary>
        internal static string DifficultyBonusReportColumnOutputStyle_Value {
            get {
                return ResourceManager.GetString("DifficultyBonusReportColumnOutputStyle_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienstplan: Daten bereinigen ähnelt.
        /// </summary>
        internal static string DutyRosterDataCleaningRule_Name {
            get {
                return ResourceManager.GetString("DutyRosterDataCleaningRule_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl der Monate hinter dem aktuellen Monat darf nicht 0 oder negativ sein. ähnelt.
        /// </summary>
        internal static string DutyRosterDataCleaningRuleSettings_ExpiredMonths_RangeValidation {
            get {
                return ResourceManager.GetString("DutyRosterDataCleaningRuleSettings_ExpiredMonths_RangeValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Es sind keine definierten Modulimporteinstellungen mit Importanbietern vorhanden ähnelt.
        /// </summary>
        internal static string DutyRosterImportSettingsXmlSerializer_GetImportProviderSettingsType_unknownProvider_Message {
            get {
                return ResourceManager.GetString("DutyRosterImportSettingsXmlSerializer_GetImportProviderSettingsType_unknownProvider_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abteilungskurzname ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseConverter__DepartmentShortName_Description {
            get {
                return ResourceManager.GetString("DutyRosterReleaseConverter__DepartmentShortName_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zeitpunkt der Änderung ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseConverter_ChangeDate_Description {
            get {
                return ResourceManager.GetString("DutyRosterReleaseConverter_ChangeDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abteilungsname ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseConverter_Departmentname_Description {
            get {
                return ResourceManager.GetString("DutyRosterReleaseConverter_Departmentname_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Bisheriger Dienstplanstatus ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseConverter_SourceStatus_Description {
            get {
                return ResourceManager.GetString("DutyRosterReleaseConverter_SourceStatus_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ziel-Dienstplanstatus ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseConverter_TargetStatus_Description {
            get {
                return ResourceManager.GetString("DutyRosterReleaseConverter_TargetStatus_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Workflow-Kommentar ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseConverter_WorkflowComment_Description {
            get {
                return ResourceManager.GetString("DutyRosterReleaseConverter_WorkflowComment_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anbei sende ich Ihnen den Dienstplan des &lt;Zeitraum&gt; für Ihre Abteilung &lt;Abteilung&gt;. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseMailSettings_defaultBody {
            get {
                return ResourceManager.GetString("DutyRosterReleaseMailSettings_defaultBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienstplan für &lt;Abteilung&gt; für &lt;Zeitraum&gt; ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseMailSettings_defaultSubject {
            get {
                return ResourceManager.GetString("DutyRosterReleaseMailSettings_defaultSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Es sind keine Einstellungen vorgenommen. Bitte melden Sie sich bei Ihrem Support. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SendMail_NoSettingsError {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SendMail_NoSettingsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Die Vorlagendatei zum Versand per Mail wurde nicht gefunden. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SendMail_NoTemplate {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SendMail_NoTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Mail an Abteilungsleiter &lt;Abteilungsleiter&gt; der Abteilung &lt;Abteilungsname&gt; erfolgreich versandt. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SendMail_ToHeadOfDepartmentSucceeded {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SendMail_ToHeadOfDepartmentSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Mail an Mailingliste {0} erfolgreich versandt. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SendMail_ToMailingListSucceeded {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SendMail_ToMailingListSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienstplaneintrag für Person {Person} konnte nicht in Abteilung {Abteilungsname} im Zeitraum von {Zeitraumstart} bis {Zeitraumebde} kopiert werden. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_CopyDutiesFailed {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_CopyDutiesFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienstplaneintrag für Person {Person} wurde in Abteilung {Abteilungsname} im Zeitraum von {Zeitraumstart} bis {Zeitraumebde} kopiert. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_CopyDutiesSucceeded {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_CopyDutiesSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der Ziel-Status {0} ist nicht vorgesehen. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_NoExpectedStatus {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NoExpectedStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Für {0} existieren keine Informationen zum erweiterten Workflow. Es werden keine Benachrichtigungen versendet ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_NoMailtext {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NoMailtext", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Workflow: {0} ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_NoMatchingWorkflow {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NoMatchingWorkflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die keine Informationen zum Dienstplanstatus gefunden ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_NoPeriodStatusFound {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NoPeriodStatusFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Es konnten keine Freigabedaten heruntergeladen werden. Freigabe wird nicht bearbeitet. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_NoReleaseModel {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NoReleaseModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die ´Dienstplan für Abteilung &lt;DienstplanName&gt; im Zeitraum &lt;GültigAb&gt;-&lt;GültigBis&gt; wurde vom &lt;Time&gt; von &lt;Displayname&gt; von Status &lt;Sourcestatus&gt; nach &lt;Targetstatus&gt; geändert. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_NotificationMessage {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NotificationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienstplanstatus wurde geändert ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_NotificationSubject {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_NotificationSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der Dienstplanstatus wird auf {0} gesetzt. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_PeriodStatusChanged {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_PeriodStatusChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Das Periodenobjekt {0} konnte nicht gespeichert werden. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_SaveOfPeriodFailed {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_SaveOfPeriodFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Email für Statusänderung des Dienstplans &lt;Dienstplanname&gt; konnte nicht an Person &lt;Name&gt; gesendet werden. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_SendingNotificationFailed {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_SendingNotificationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Email für Statusänderung des Dienstplans &lt;Dienstplanname&gt; konnte nicht an Personen verschickt werden. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_SendingNotificationFailed2 {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_SendingNotificationFailed2", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der Versand der Mail an die Mailingliste {0} ist fehlgeschlagen. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_SendMailFailed {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_SendMailFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der Versand der Mail an Abteilungsliste &lt;Abteilungsname&gt; ist fehlgeschlagen. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_SendMailFailed2 {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_SendMailFailed2", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der Versand der Mail an Abteilungsleiter &lt;Abteilungsleiter&gt; der Abteilung &lt;Abteilungsname&gt; ist fehlgeschlagen. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_SendMailFailed3 {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_SendMailFailed3", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der Versand der Mail an die Mailingliste &lt;Mailingliste&gt; ist fehlgeschlagen. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_SendMailFailed4 {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_SendMailFailed4", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Status ist bereits auf &lt;Die anzusteuernder Statuswert&gt; gesetzt. ähnelt.
        /// </summary>
        internal static string DutyRosterReleaseService_SetPeriodStatus_StatusAlreadySet {
            get {
                return ResourceManager.GetString("DutyRosterReleaseService_SetPeriodStatus_StatusAlreadySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schicht im aktuellen Monat ähnelt.
        /// </summary>
        internal static string DutyRosterShiftInDefaultPeriodValueValidationRule_DisplayName {
            get {
                return ResourceManager.GetString("DutyRosterShiftInDefaultPeriodValueValidationRule_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schichtbeginn ist nicht im aktuellen Monat. ähnelt.
        /// </summary>
        internal static string DutyRosterShiftInDefaultPeriodValueValidationRule_ValidateEntryFailed_ShiftStartInvalid {
            get {
                return ResourceManager.GetString("DutyRosterShiftInDefaultPeriodValueValidationRule_ValidateEntryFailed_ShiftStartInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Jahressumme (h) ähnelt.
        /// </summary>
        internal static string DutyRosterSumValueValidationRule_DisplayName {
            get {
                return ResourceManager.GetString("DutyRosterSumValueValidationRule_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Warnung wenn außerhalb des zulässigen Bereichs liegend {0} bis {1} ähnelt.
        /// </summary>
        internal static string DutyRosterSumValueValidationRuleConfiguration_ConfigurationInformation {
            get {
                return ResourceManager.GetString("DutyRosterSumValueValidationRuleConfiguration_ConfigurationInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienste ähnelt.
        /// </summary>
        internal static string DutyRosterTools_ExportDutiesToCalendarFile_CalendarName {
            get {
                return ResourceManager.GetString("DutyRosterTools_ExportDutiesToCalendarFile_CalendarName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienste {0} ähnelt.
        /// </summary>
        internal static string DutyRosterTools_ExportDutiesToCalendarFile_CalendarNameShort {
            get {
                return ResourceManager.GetString("DutyRosterTools_ExportDutiesToCalendarFile_CalendarNameShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienste ähnelt.
        /// </summary>
        internal static string DutyRosterTools_SendICalenderToPersons_Filename {
            get {
                return ResourceManager.GetString("DutyRosterTools_SendICalenderToPersons_Filename", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die des Monats {0} ähnelt.
        /// </summary>
        internal static string DutyRosterViewPeriod_BuildMonthBasedCaption_PluralPhrase {
            get {
                return ResourceManager.GetString("DutyRosterViewPeriod_BuildMonthBasedCaption_PluralPhrase", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die im {0} ähnelt.
        /// </summary>
        internal static string DutyRosterViewPeriod_BuildMonthBasedCaption_SingularPhrase {
            get {
                return ResourceManager.GetString("DutyRosterViewPeriod_BuildMonthBasedCaption_SingularPhrase", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die der Woche {0} ähnelt.
        /// </summary>
        internal static string DutyRosterViewPeriod_BuildWeekBasedCaption_PluralPhrase {
            get {
                return ResourceManager.GetString("DutyRosterViewPeriod_BuildWeekBasedCaption_PluralPhrase", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die in der KW {0} ähnelt.
        /// </summary>
        internal static string DutyRosterViewPeriod_BuildWeekBasedCaption_SingularPhrase {
            get {
                return ResourceManager.GetString("DutyRosterViewPeriod_BuildWeekBasedCaption_SingularPhrase", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Monat ähnelt.
        /// </summary>
        internal static string DutyRosterViewPeriodUnit_Month {
            get {
                return ResourceManager.GetString("DutyRosterViewPeriodUnit_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Woche ähnelt.
        /// </summary>
        internal static string DutyRosterViewPeriodUnit_Week {
            get {
                return ResourceManager.GetString("DutyRosterViewPeriodUnit_Week", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Entgeltdatenexport ähnelt.
        /// </summary>
        internal static string ExportWageDataTask_EmailSubject {
            get {
                return ResourceManager.GetString("ExportWageDataTask_EmailSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Bitte wählen Sie einen passenden Lohnartenanbieter aus. ähnelt.
        /// </summary>
        internal static string ExportWageDataTask_ExportProviderNotFound {
            get {
                return ResourceManager.GetString("ExportWageDataTask_ExportProviderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Einstellung an Abteilung verwalten ähnelt.
        /// </summary>
        internal static string FormulaSourceFrom_Department {
            get {
                return ResourceManager.GetString("FormulaSourceFrom_Department", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Einstellung an Abteilung verwalten (Benutzereinstellung) ähnelt.
        /// </summary>
        internal static string FormulaSourceFrom_UserDepartmentSetting {
            get {
                return ResourceManager.GetString("FormulaSourceFrom_UserDepartmentSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Eigene Einstellung ähnelt.
        /// </summary>
        internal static string FormulaSourceFrom_UserSettings {
            get {
                return ResourceManager.GetString("FormulaSourceFrom_UserSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienstplanzeile verfügt in diesem Monat über keinen Vertrag. Abrechnungseintrag kann keinem Vertrag zugeordnet werden. ähnelt.
        /// </summary>
        internal static string frmPersoDienstplan_cmPayOutMonth_Click_NoContract_ErrorMessage {
            get {
                return ResourceManager.GetString("frmPersoDienstplan_cmPayOutMonth_Click_NoContract_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Übertrag ähnelt.
        /// </summary>
        internal static string HolidayBalanceService_GetHolidayBalance_Forward {
            get {
                return ResourceManager.GetString("HolidayBalanceService_GetHolidayBalance_Forward", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Immer Urlaub gutschreiben ähnelt.
        /// </summary>
        internal static string HolidayBehaviour_Always {
            get {
                return ResourceManager.GetString("HolidayBehaviour_Always", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Nur bei Fehlen der Person an Reguläre Feiertagen ähnelt.
        /// </summary>
        internal static string HolidayBehaviour_HolidaysOnly {
            get {
                return ResourceManager.GetString("HolidayBehaviour_HolidaysOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Keinen Urlaub gutschreiben ähnelt.
        /// </summary>
        internal static string HolidayBehaviour_NoHolidays {
            get {
                return ResourceManager.GetString("HolidayBehaviour_NoHolidays", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Info ähnelt.
        /// </summary>
        internal static string InfoTypeField_DisplayName {
            get {
                return ResourceManager.GetString("InfoTypeField_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Am {0} konnte die Personalnummer von {1} nicht ermittelt werden. Bitte prüfen Sie die Vertragsdaten. ähnelt.
        /// </summary>
        internal static string LohnartExporter_InvalidPersonellNumber {
            get {
                return ResourceManager.GetString("LohnartExporter_InvalidPersonellNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tägliche Arbeitszeit überprüfen ähnelt.
        /// </summary>
        internal static string MaximumDailyWorkingTimeRule_CheckByWorkingTime {
            get {
                return ResourceManager.GetString("MaximumDailyWorkingTimeRule_CheckByWorkingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Maximale Arbeitszeit ähnelt.
        /// </summary>
        internal static string MaximumDailyWorkingTimeRule_DisplayName {
            get {
                return ResourceManager.GetString("MaximumDailyWorkingTimeRule_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die max. Arbeitszeit in h. ähnelt.
        /// </summary>
        internal static string MaximumDailyWorkingTimeRuleConfiguration_MaximalWorkingTime {
            get {
                return ResourceManager.GetString("MaximumDailyWorkingTimeRuleConfiguration_MaximalWorkingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Monatsabschluss kann nicht gespeichert werden. ähnelt.
        /// </summary>
        internal static string MonatsabschlussManager_SaveFailedMessage {
            get {
                return ResourceManager.GetString("MonatsabschlussManager_SaveFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Objekt mit Schlüssel {0} konnte nicht geladen werden ähnelt.
        /// </summary>
        internal static string MonatsabschlussManager_UpdateDepartmentsMonthClosingValue_ErrorMessage {
            get {
                return ResourceManager.GetString("MonatsabschlussManager_UpdateDepartmentsMonthClosingValue_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Daten werden geladen... ähnelt.
        /// </summary>
        internal static string TelvalixExportProvider_ProgressText_DataIsLoading {
            get {
                return ResourceManager.GetString("TelvalixExportProvider_ProgressText_DataIsLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schreibe Daten... ähnelt.
        /// </summary>
        internal static string TelvalixExportProvider_ProgressText_WriteData {
            get {
                return ResourceManager.GetString("TelvalixExportProvider_ProgressText_WriteData", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Export-Log-Dateien für Dienstplandaten ähnelt.
        /// </summary>
        internal static string TelvalixExportProvider_RosterDataLogHeader {
            get {
                return ResourceManager.GetString("TelvalixExportProvider_RosterDataLogHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Export-Log-Dateien für Lohndaten ähnelt.
        /// </summary>
        internal static string TelvalixExportProvider_WageDataLogHeader {
            get {
                return ResourceManager.GetString("TelvalixExportProvider_WageDataLogHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anzahl der Stunden ähnelt.
        /// </summary>
        internal static string NumHoursField_DisplayName {
            get {
                return ResourceManager.GetString("NumHoursField_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Person Name ähnelt.
        /// </summary>
        internal static string PersonNameField_DisplayName {
            get {
                return ResourceManager.GetString("PersonNameField_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Personaldisposition ähnelt.
        /// </summary>
        internal static string Personnel {
            get {
                return ResourceManager.GetString("Personnel", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Personal-Nr. ähnelt.
        /// </summary>
        internal static string PersonnelNumberField_DisplayName {
            get {
                return ResourceManager.GetString("PersonnelNumberField_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ist ähnelt.
        /// </summary>
        internal static string PlanActualReport_ColumnActualCaption {
            get {
                return ResourceManager.GetString("PlanActualReport_ColumnActualCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        internal static string PlanActualReport_ColumnDateCaption {
            get {
                return ResourceManager.GetString("PlanActualReport_ColumnDateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Keine Person gesucht ähnelt.
        /// </summary>
        internal static string PlanActualReport_ColumnPersonCaption {
            get {
                return ResourceManager.GetString("PlanActualReport_ColumnPersonCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Plan ähnelt.
        /// </summary>
        internal static string PlanActualReport_ColumnPlanCaption {
            get {
                return ResourceManager.GetString("PlanActualReport_ColumnPlanCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Auf einen Blick - Arbeitszeitplan ähnelt.
        /// </summary>
        internal static string PlanActualReport_Name {
            get {
                return ResourceManager.GetString("PlanActualReport_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string PlanActualReport_Sum {
            get {
                return ResourceManager.GetString("PlanActualReport_Sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Differenz ähnelt.
        /// </summary>
        internal static string PlanActualReport_SumDiff {
            get {
                return ResourceManager.GetString("PlanActualReport_SumDiff", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Gesamtdifferenz ähnelt.
        /// </summary>
        internal static string PlanActualReport_TotalSumDiff {
            get {
                return ResourceManager.GetString("PlanActualReport_TotalSumDiff", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Sie besitzen nicht das nötige Recht diese Operation auf dem Material einzelner Mitarbeiter durchzuführen. Es können keine Dienste übernommen werden. ähnelt.
        /// </summary>
        internal static string PlanDuties_PermissionCheckMessage {
            get {
                return ResourceManager.GetString("PlanDuties_PermissionCheckMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tagesplan ähnelt.
        /// </summary>
        internal static string PrintDailyRoster_DailyScheduleDefaultFileName {
            get {
                return ResourceManager.GetString("PrintDailyRoster_DailyScheduleDefaultFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienstplan vom ähnelt.
        /// </summary>
        internal static string PrintDailyRoster_DocumentHeaderText {
            get {
                return ResourceManager.GetString("PrintDailyRoster_DocumentHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schichten ähnelt.
        /// </summary>
        internal static string PrintShifts_Caption {
            get {
                return ResourceManager.GetString("PrintShifts_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        internal static string PrintShifts_ColumnDate_Caption {
            get {
                return ResourceManager.GetString("PrintShifts_ColumnDate_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tag ähnelt.
        /// </summary>
        internal static string PrintShifts_ColumnDay_Caption {
            get {
                return ResourceManager.GetString("PrintShifts_ColumnDay_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Std. ähnelt.
        /// </summary>
        internal static string PrintShifts_ColumnHours_Caption {
            get {
                return ResourceManager.GetString("PrintShifts_ColumnHours_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Note ähnelt.
        /// </summary>
        internal static string PrintShifts_ColumnNote_Caption {
            get {
                return ResourceManager.GetString("PrintShifts_ColumnNote_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schicht ähnelt.
        /// </summary>
        internal static string PrintShifts_ColumnShift1_Caption {
            get {
                return ResourceManager.GetString("PrintShifts_ColumnShift1_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schicht ähnelt.
        /// </summary>
        internal static string PrintShifts_ColumnShift2_Caption {
            get {
                return ResourceManager.GetString("PrintShifts_ColumnShift2_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schicht ähnelt.
        /// </summary>
        internal static string PrintShifts_ColumnShift3_Caption {
            get {
                return ResourceManager.GetString("PrintShifts_ColumnShift3_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string PrintShifts_SumDays {
            get {
                return ResourceManager.GetString("PrintShifts_SumDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Vertrag aus{0}
        ///{1} - {2} 
        ///({3} Stunden) ähnelt.
        /// </summary>
        internal static string RapportConverter_RapportConverter_isparttime_Description {
            get {
                return ResourceManager.GetString("RapportConverter_RapportConverter_isparttime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die {0}: ähnelt.
        /// </summary>
        internal static string RapportCostUnitWorkingTime_CalendarWeekFormat {
            get {
                return ResourceManager.GetString("RapportCostUnitWorkingTime_CalendarWeekFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Arbeitszeit nach Kostenstellen für Zeitraum vom {0:dd.MM.yyyy} bis {1:dd.MM.yyyy} ähnelt.
        /// </summary>
        internal static string RapportCostUnitWorkingTime_Header {
            get {
                return ResourceManager.GetString("RapportCostUnitWorkingTime_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ausgewählte Verträge, für die keine Berechtigung besteht, entfernen? ähnelt.
        /// </summary>
        internal static string RapportCostUnitWorkingTime_RemoveContractsWithoutPermission {
            get {
                return ResourceManager.GetString("RapportCostUnitWorkingTime_RemoveContractsWithoutPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summen: ähnelt.
        /// </summary>
        internal static string RapportCostUnitWorkingTime_SumText {
            get {
                return ResourceManager.GetString("RapportCostUnitWorkingTime_SumText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kostenstelle \ Zulage ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_CostUnitOrBonusText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_CostUnitOrBonusText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_DateText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_DateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tag ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_DayText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_DayText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abbuchung: ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_DebitText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_DebitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Mitarbeiter ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_GetRowColFunction_EmployeeText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_GetRowColFunction_EmployeeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Aushilfe ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_GetRowColFunction_TempsText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_GetRowColFunction_TempsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kostenstellen im Zeitraum {0:dd.MM.yyyy} - {1:dd.MM.yyyy} ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_Header {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Keine Kostenstelle ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_NoCostUnitText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_NoCostUnitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Die ausgewählte Vorlage ist nicht im Report abgelegt. ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_NoTemplateForRapportSet {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_NoTemplateForRapportSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abteilung: ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_PersonalNoText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_PersonalNoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Bitte ordnen Sie in den Stammdaten &lt;Zulage&gt; die Vorlage aus dem ExtraPayPerCostCenter Verzeichnis zu. ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_SetTemplateInMasterdata {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_SetTemplateInMasterdata", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kostenstelle \ Zulage &lt;Kostenstelle \ Zulage&gt;: ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_SumPerCostUnitOrBonusText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_SumPerCostUnitOrBonusText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_SumText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_SumText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stunden ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_SuText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_SuText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Wert ähnelt.
        /// </summary>
        internal static string RapportExtraPayPerCostUnit_ValueText {
            get {
                return ResourceManager.GetString("RapportExtraPayPerCostUnit_ValueText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ruhepause unterbrochen Pausenabschlag am {0} ähnelt.
        /// </summary>
        internal static string RapportFormelZulagenTaeglich_GetRestPeriod_NoteFormat {
            get {
                return ResourceManager.GetString("RapportFormelZulagenTaeglich_GetRestPeriod_NoteFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die In den Ergebnisdienstplänen sind überlappende Dienste enthalten. Es ist nicht klar zuzuordnen welche Dienste relevant sind. Bitte korrigieren Sie den Dienstplan. ähnelt.
        /// </summary>
        internal static string RapportFormelZulagenTaeglich_GetUntimelyBreak_OverlappingShiftsError {
            get {
                return ResourceManager.GetString("RapportFormelZulagenTaeglich_GetUntimelyBreak_OverlappingShiftsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ur ähnelt.
        /// </summary>
        internal static string RapportHolidayBalance_Holiday {
            get {
                return ResourceManager.GetString("RapportHolidayBalance_Holiday", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Urlaubssaldo am {0} ähnelt.
        /// </summary>
        internal static string RapportHolidayBalance_HolidayBalanceCaption {
            get {
                return ResourceManager.GetString("RapportHolidayBalance_HolidayBalanceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Saldo am ähnelt.
        /// </summary>
        internal static string RapportHolidayBalance_Make_BalanceDay {
            get {
                return ResourceManager.GetString("RapportHolidayBalance_Make_BalanceDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Urlaubstage ähnelt.
        /// </summary>
        internal static string RapportHolidayBalance_SumHoliday {
            get {
                return ResourceManager.GetString("RapportHolidayBalance_SumHoliday", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abs bis ähnelt.
        /// </summary>
        internal static string RapportHolidayBalance_UntilDate {
            get {
                return ResourceManager.GetString("RapportHolidayBalance_UntilDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kor. ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_CorrectionColCaption {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_CorrectionColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Monatssumme ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_CreateDocument_Sum {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_CreateDocument_Sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Übertrag ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_CreateTsDocument_TransferCaption {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_CreateTsDocument_TransferCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Übertrag ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_CreateTsDocument_TransferColCaption {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_CreateTsDocument_TransferColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Wert ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_CreateTsDocument_ValueCaption {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_CreateTsDocument_ValueCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Art : ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_KindText {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_KindText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Aus. ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_PayColCaption {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_PayColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Auszahlung ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_PayoutCaption {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_PayoutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Person: ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_PersonalNameText {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_PersonalNameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die PersNo. ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_PersonalNoText {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_PersonalNoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Gesamtsummen ähnelt.
        /// </summary>
        internal static string RapportMonthSumPrint_ReportName {
            get {
                return ResourceManager.GetString("RapportMonthSumPrint_ReportName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Konto ähnelt.
        /// </summary>
        internal static string RapportPrint_AccountCaption {
            get {
                return ResourceManager.GetString("RapportPrint_AccountCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Rech. ähnelt.
        /// </summary>
        internal static string RapportPrint_AccountingColCaption {
            get {
                return ResourceManager.GetString("RapportPrint_AccountingColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tatsächliche Zeiten: ähnelt.
        /// </summary>
        internal static string RapportPrint_ActualShiftHeaderText {
            get {
                return ResourceManager.GetString("RapportPrint_ActualShiftHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ausgabe ähnelt.
        /// </summary>
        internal static string RapportPrint_AddFooterRows_OutputCaption {
            get {
                return ResourceManager.GetString("RapportPrint_AddFooterRows_OutputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienste einer KW:: ähnelt.
        /// </summary>
        internal static string RapportPrint_ArtisticCalendarWeekInformationText {
            get {
                return ResourceManager.GetString("RapportPrint_ArtisticCalendarWeekInformationText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Saldo ähnelt.
        /// </summary>
        internal static string RapportPrint_CarriedForwardCaption {
            get {
                return ResourceManager.GetString("RapportPrint_CarriedForwardCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die abgerechnet ähnelt.
        /// </summary>
        internal static string RapportPrint_ClosedText {
            get {
                return ResourceManager.GetString("RapportPrint_ClosedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Korrektur ähnelt.
        /// </summary>
        internal static string RapportPrint_CorrectionCaption {
            get {
                return ResourceManager.GetString("RapportPrint_CorrectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anz. ähnelt.
        /// </summary>
        internal static string RapportPrint_CountText {
            get {
                return ResourceManager.GetString("RapportPrint_CountText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Gut ähnelt.
        /// </summary>
        internal static string RapportPrint_CreditCaption {
            get {
                return ResourceManager.GetString("RapportPrint_CreditCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Start: ähnelt.
        /// </summary>
        internal static string RapportPrint_CWDebitInformationText {
            get {
                return ResourceManager.GetString("RapportPrint_CWDebitInformationText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        internal static string RapportPrint_DateColCaption {
            get {
                return ResourceManager.GetString("RapportPrint_DateColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tag. ähnelt.
        /// </summary>
        internal static string RapportPrint_DayColCaption {
            get {
                return ResourceManager.GetString("RapportPrint_DayColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Start: ähnelt.
        /// </summary>
        internal static string RapportPrint_DebitInformationText {
            get {
                return ResourceManager.GetString("RapportPrint_DebitInformationText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Faktor ähnelt.
        /// </summary>
        internal static string RapportPrint_FactorCaption {
            get {
                return ResourceManager.GetString("RapportPrint_FactorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienst 1 ähnelt.
        /// </summary>
        internal static string RapportPrint_FirstShiftColCaption {
            get {
                return ResourceManager.GetString("RapportPrint_FirstShiftColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Für den gewählten Zeitraum arbeitet die Person in mehreren Abteilungen. Es kann nicht festgestellt werden, wo der Rapport abgerechnet werden muss. Bitte grenzen Sie den Zeitraum auf eine Abteilung ein. ähnelt.
        /// </summary>
        internal static string RapportPrint_GetDocumentFailed_ToMuchDepartments {
            get {
                return ResourceManager.GetString("RapportPrint_GetDocumentFailed_ToMuchDepartments", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienste vom ähnelt.
        /// </summary>
        internal static string RapportPrint_LastActualShiftHeaderText {
            get {
                return ResourceManager.GetString("RapportPrint_LastActualShiftHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Geplante Zeiten: ähnelt.
        /// </summary>
        internal static string RapportPrint_LastShiftHeaderText {
            get {
                return ResourceManager.GetString("RapportPrint_LastShiftHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die manuelle Arbeitszeit ähnelt.
        /// </summary>
        internal static string RapportPrint_ManuelWorkTimeText {
            get {
                return ResourceManager.GetString("RapportPrint_ManuelWorkTimeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der vorherige Monat ist nicht abgerechnet. ähnelt.
        /// </summary>
        internal static string RapportPrint_MonthBeforeIsNotClosed {
            get {
                return ResourceManager.GetString("RapportPrint_MonthBeforeIsNotClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Für die abgerechneten Tage der Vorperiode wurden in der aktuellen Periode Dienste zugewiesen.
        ///Bitte betreiben Sie die Monatsabrechnung für die Vorperiode in der Monatssummenübersicht. Danach können Sie den Rapport neu starten. ähnelt.
        /// </summary>
        internal static string RapportPrint_NotClosedText {
            get {
                return ResourceManager.GetString("RapportPrint_NotClosedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Notiz ähnelt.
        /// </summary>
        internal static string RapportPrint_NoteHaederText {
            get {
                return ResourceManager.GetString("RapportPrint_NoteHaederText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Die Person ist im SOLL-Zeitbereich nicht eingeplant !!! ähnelt.
        /// </summary>
        internal static string RapportPrint_NotPlanedDaysText {
            get {
                return ResourceManager.GetString("RapportPrint_NotPlanedDaysText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Pause bezahlt ähnelt.
        /// </summary>
        internal static string RapportPrint_PaidBreakColumnCaption {
            get {
                return ResourceManager.GetString("RapportPrint_PaidBreakColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ausz. ähnelt.
        /// </summary>
        internal static string RapportPrint_PayOutCaption {
            get {
                return ResourceManager.GetString("RapportPrint_PayOutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Person ähnelt.
        /// </summary>
        internal static string RapportPrint_PersonalNoColCaption {
            get {
                return ResourceManager.GetString("RapportPrint_PersonalNoColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Geplante Zeiten: ähnelt.
        /// </summary>
        internal static string RapportPrint_RegularShiftHeaderText {
            get {
                return ResourceManager.GetString("RapportPrint_RegularShiftHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Die reguläre Arbeitszeit wird manuell gebucht oder korrigiert. ähnelt.
        /// </summary>
        internal static string RapportPrint_RegularWorkingTimeIsManual {
            get {
                return ResourceManager.GetString("RapportPrint_RegularWorkingTimeIsManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Rapport ähnelt.
        /// </summary>
        internal static string RapportPrint_ReportName {
            get {
                return ResourceManager.GetString("RapportPrint_ReportName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienst 2 ähnelt.
        /// </summary>
        internal static string RapportPrint_SecondShiftColCaption {
            get {
                return ResourceManager.GetString("RapportPrint_SecondShiftColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zeit {0}: Untertitel Monat Jahr ähnelt.
        /// </summary>
        internal static string RapportPrint_ShiftHeaderText {
            get {
                return ResourceManager.GetString("RapportPrint_ShiftHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Status : ähnelt.
        /// </summary>
        internal static string RapportPrint_State {
            get {
                return ResourceManager.GetString("RapportPrint_State", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string RapportPrint_SumText {
            get {
                return ResourceManager.GetString("RapportPrint_SumText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die SCHL ähnelt.
        /// </summary>
        internal static string RapportPrint_SupervisorCaption {
            get {
                return ResourceManager.GetString("RapportPrint_SupervisorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienst 3 / Ntz ähnelt.
        /// </summary>
        internal static string RapportPrint_ThirdShiftAndNoteColCaption {
            get {
                return ResourceManager.GetString("RapportPrint_ThirdShiftAndNoteColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Übertrag ähnelt.
        /// </summary>
        internal static string RapportPrint_TransferCaption {
            get {
                return ResourceManager.GetString("RapportPrint_TransferCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die unbez. Pause ähnelt.
        /// </summary>
        internal static string RapportPrint_UnpaidBreakColumnCaption {
            get {
                return ResourceManager.GetString("RapportPrint_UnpaidBreakColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Art ähnelt.
        /// </summary>
        internal static string RapportPrint_WageTypeCaption {
            get {
                return ResourceManager.GetString("RapportPrint_WageTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die mit manueller Pause ähnelt.
        /// </summary>
        internal static string RapportPrint_WithManualBreakText {
            get {
                return ResourceManager.GetString("RapportPrint_WithManualBreakText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die ohne Pause ähnelt.
        /// </summary>
        internal static string RapportPrint_WithoutBreakText {
            get {
                return ResourceManager.GetString("RapportPrint_WithoutBreakText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Person ähnelt.
        /// </summary>
        internal static string RapportTotalSumPrint_PersonalNameColCaption {
            get {
                return ResourceManager.GetString("RapportTotalSumPrint_PersonalNameColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die PersNr. ähnelt.
        /// </summary>
        internal static string RapportTotalSumPrint_PersonalNo {
            get {
                return ResourceManager.GetString("RapportTotalSumPrint_PersonalNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienste freigeben ähnelt.
        /// </summary>
        internal static string ReleaseDutiesJob_Description {
            get {
                return ResourceManager.GetString("ReleaseDutiesJob_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die ReleaseDutiesJob ähnelt.
        /// </summary>
        internal static string ReleaseDutiesJob_Name {
            get {
                return ResourceManager.GetString("ReleaseDutiesJob_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die DF ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_AppendTableHeader_BankHolidayColCaption {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_AppendTableHeader_BankHolidayColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abbuch. ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_AppendTableHeader_debitColCaption {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_AppendTableHeader_debitColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die +/-Kor. ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_AppendTableHeader_PlusMinusColCaption {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_AppendTableHeader_PlusMinusColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_AppendTableHeader_sumColCaption {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_AppendTableHeader_sumColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Url. ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_AppendTableHeader_vacationColCaption {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_AppendTableHeader_vacationColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kor. LW ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_AppendTableHeader_WeekPlusMinusColCaption {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_AppendTableHeader_WeekPlusMinusColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Rapport ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_Caption {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Es wurde kein Layout zugeordnet ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_CreateDocument_LayoutMissingError {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_CreateDocument_LayoutMissingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Die File für das Template wurde nicht gefunden ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_TemplateNotFoundError {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_TemplateNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Es ist kein Mitarbeiter zugeordnet ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_ValidateConfiguration_NoDepartment {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_ValidateConfiguration_NoDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Es ist kein Layout zum Ausdruck der Dienstplanung zugeordnet ähnelt.
        /// </summary>
        internal static string RosterDocumentBuilder_ValidateConfiguration_NoLayout {
            get {
                return ResourceManager.GetString("RosterDocumentBuilder_ValidateConfiguration_NoLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zul. ähnelt.
        /// </summary>
        internal static string RowsCols_Bonus {
            get {
                return ResourceManager.GetString("RowsCols_Bonus", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kostenstelle ähnelt.
        /// </summary>
        internal static string RowsCols_CostUnitName {
            get {
                return ResourceManager.GetString("RowsCols_CostUnitName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Gr. ähnelt.
        /// </summary>
        internal static string RowsCols_CostUnitNo {
            get {
                return ResourceManager.GetString("RowsCols_CostUnitNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        internal static string RowsCols_Date {
            get {
                return ResourceManager.GetString("RowsCols_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Datum \ Kostenstelle ähnelt.
        /// </summary>
        internal static string RowsCols_DateCostUnitName {
            get {
                return ResourceManager.GetString("RowsCols_DateCostUnitName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Datum \ Gr. ähnelt.
        /// </summary>
        internal static string RowsCols_DateCostUnitNo {
            get {
                return ResourceManager.GetString("RowsCols_DateCostUnitNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Datum \ Produktion ähnelt.
        /// </summary>
        internal static string RowsCols_DateProduction {
            get {
                return ResourceManager.GetString("RowsCols_DateProduction", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abteilung ähnelt.
        /// </summary>
        internal static string RowsCols_Department {
            get {
                return ResourceManager.GetString("RowsCols_Department", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Genre ähnelt.
        /// </summary>
        internal static string RowsCols_Genre {
            get {
                return ResourceManager.GetString("RowsCols_Genre", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die GÄ ähnelt.
        /// </summary>
        internal static string RowsCols_GuestEmployee {
            get {
                return ResourceManager.GetString("RowsCols_GuestEmployee", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Genregruppe ähnelt.
        /// </summary>
        internal static string RowsCols_MainGenre {
            get {
                return ResourceManager.GetString("RowsCols_MainGenre", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Monat ähnelt.
        /// </summary>
        internal static string RowsCols_Month {
            get {
                return ResourceManager.GetString("RowsCols_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Person ähnelt.
        /// </summary>
        internal static string RowsCols_Person {
            get {
                return ResourceManager.GetString("RowsCols_Person", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Produktion ähnelt.
        /// </summary>
        internal static string RowsCols_Production {
            get {
                return ResourceManager.GetString("RowsCols_Production", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Woche ähnelt.
        /// </summary>
        internal static string RowsCols_Week {
            get {
                return ResourceManager.GetString("RowsCols_Week", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Arbeitsbereich ähnelt.
        /// </summary>
        internal static string RowsCols_WorkArea {
            get {
                return ResourceManager.GetString("RowsCols_WorkArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tagesbezogene Schicht- bzw. Zeitzulage des Vertrags ähnelt.
        /// </summary>
        internal static string SalaryOfDayReportColumnOutputStyle_CalculatedSalary {
            get {
                return ResourceManager.GetString("SalaryOfDayReportColumnOutputStyle_CalculatedSalary", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stundenbasierte Schicht- bzw. Zeitzulage des Vertrags ähnelt.
        /// </summary>
        internal static string SalaryOfDayReportColumnOutputStyle_DailySalaryRate {
            get {
                return ResourceManager.GetString("SalaryOfDayReportColumnOutputStyle_DailySalaryRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schicht- / Zeitzulage Kalendertag ähnelt.
        /// </summary>
        internal static string SalaryOfDayReportColumnOutputStyle_DisplayName {
            get {
                return ResourceManager.GetString("SalaryOfDayReportColumnOutputStyle_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zeitzuschlag des Vertrags ähnelt.
        /// </summary>
        internal static string SalaryOfDayReportColumnOutputStyle_HourlySalaryRate {
            get {
                return ResourceManager.GetString("SalaryOfDayReportColumnOutputStyle_HourlySalaryRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schichtzuschlag des Vertrags ähnelt.
        /// </summary>
        internal static string SalaryOfDayReportColumnOutputStyle_ServiceSalaryRate {
            get {
                return ResourceManager.GetString("SalaryOfDayReportColumnOutputStyle_ServiceSalaryRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ist Stunden Tag ähnelt.
        /// </summary>
        internal static string SalaryOfDayReportColumnOutputStyle_WorkHours {
            get {
                return ResourceManager.GetString("SalaryOfDayReportColumnOutputStyle_WorkHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienstplanstatus setzen ähnelt.
        /// </summary>
        internal static string SetDutyRosterPeriodStatusJob_Description {
            get {
                return ResourceManager.GetString("SetDutyRosterPeriodStatusJob_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die SetDutyRosterPeriodStatusJob ähnelt.
        /// </summary>
        internal static string SetDutyRosterPeriodStatusJob_Name {
            get {
                return ResourceManager.GetString("SetDutyRosterPeriodStatusJob_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tagesplan ähnelt.
        /// </summary>
        internal static string ShiftActivityReport_Caption {
            get {
                return ResourceManager.GetString("ShiftActivityReport_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Bühnen ähnelt.
        /// </summary>
        internal static string SpielplanManager_GroupedGuestStages_Caption {
            get {
                return ResourceManager.GetString("SpielplanManager_GroupedGuestStages_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Jubiläumstage ähnelt.
        /// </summary>
        internal static string Su_Jubilee_Caption {
            get {
                return ResourceManager.GetString("Su_Jubilee_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Bezahlte Tage Gesamt ähnelt.
        /// </summary>
        internal static string SuAKDaysBerlin_Caption {
            get {
                return ResourceManager.GetString("SuAKDaysBerlin_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ist ähnelt.
        /// </summary>
        internal static string SuAZ_Actual {
            get {
                return ResourceManager.GetString("SuAZ_Actual", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Arbeitstage ähnelt.
        /// </summary>
        internal static string SuAZ_Caption {
            get {
                return ResourceManager.GetString("SuAZ_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ist ähnelt.
        /// </summary>
        internal static string SuAz_Debit {
            get {
                return ResourceManager.GetString("SuAz_Debit", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Soll ähnelt.
        /// </summary>
        internal static string SuAZ_WorkingTimeFromContract {
            get {
                return ResourceManager.GetString("SuAZ_WorkingTimeFromContract", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Sonntagsdienst ähnelt.
        /// </summary>
        internal static string SuDays_WorkSunday_Caption {
            get {
                return ResourceManager.GetString("SuDays_WorkSunday_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Info Freizeitausgleichstage vorhanden ähnelt.
        /// </summary>
        internal static string SuFreeAccount_Info {
            get {
                return ResourceManager.GetString("SuFreeAccount_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Info Zeitkonto Jubiläumstage höher als Jubiläumstage des Urlaubskontos ähnelt.
        /// </summary>
        internal static string SuJubilee_Info {
            get {
                return ResourceManager.GetString("SuJubilee_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Monatsbasiert ähnelt.
        /// </summary>
        internal static string SumPeriodType_Monthly {
            get {
                return ResourceManager.GetString("SumPeriodType_Monthly", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Wochenbasiert ähnelt.
        /// </summary>
        internal static string SumPeriodType_Weekly {
            get {
                return ResourceManager.GetString("SumPeriodType_Weekly", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Frühdienst ähnelt.
        /// </summary>
        internal static string SuSchichtlage_EarlyShift {
            get {
                return ResourceManager.GetString("SuSchichtlage_EarlyShift", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Spätdienst ähnelt.
        /// </summary>
        internal static string SuSchichtlage_Evening {
            get {
                return ResourceManager.GetString("SuSchichtlage_Evening", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Mittagsdienst ähnelt.
        /// </summary>
        internal static string SuSchichtlage_Midday {
            get {
                return ResourceManager.GetString("SuSchichtlage_Midday", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Mittelschicht ähnelt.
        /// </summary>
        internal static string SuSchichtlage_Morning {
            get {
                return ResourceManager.GetString("SuSchichtlage_Morning", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Nachtdienst ähnelt.
        /// </summary>
        internal static string SuSchichtlage_Night {
            get {
                return ResourceManager.GetString("SuSchichtlage_Night", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kurzfrei ähnelt.
        /// </summary>
        internal static string SuShortFree_Caption {
            get {
                return ResourceManager.GetString("SuShortFree_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Info Kurzfrei vorhanden ähnelt.
        /// </summary>
        internal static string SuShortFree_Info {
            get {
                return ResourceManager.GetString("SuShortFree_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Freie Tage innerhalb einer Woche ähnelt.
        /// </summary>
        internal static string SuTage_SuFree_Caption {
            get {
                return ResourceManager.GetString("SuTage_SuFree_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Freizeitausgleichstage ähnelt.
        /// </summary>
        internal static string SuTage_SuFreeAccount_Caption {
            get {
                return ResourceManager.GetString("SuTage_SuFreeAccount_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Freie Tage innerhalb einer Woche ähnelt.
        /// </summary>
        internal static string SuTage_SuFreeFt_Caption {
            get {
                return ResourceManager.GetString("SuTage_SuFreeFt_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Freie Tage innerhalb einer Woche ähnelt.
        /// </summary>
        internal static string SuTage_SuFreeSa_Caption {
            get {
                return ResourceManager.GetString("SuTage_SuFreeSa_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Freie Tage innerhalb einer Woche ähnelt.
        /// </summary>
        internal static string SuTage_SuFreeSo_Caption {
            get {
                return ResourceManager.GetString("SuTage_SuFreeSo_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Freie Tage innerhalb einer Woche ähnelt.
        /// </summary>
        internal static string SuTage_SuFreeWe_Caption {
            get {
                return ResourceManager.GetString("SuTage_SuFreeWe_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Gedenktage ähnelt.
        /// </summary>
        internal static string SuTage_SuGt_Caption {
            get {
                return ResourceManager.GetString("SuTage_SuGt_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Krankheit ähnelt.
        /// </summary>
        internal static string SuTage_SuSick_Caption {
            get {
                return ResourceManager.GetString("SuTage_SuSick_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Sollarbeitszeit ähnelt.
        /// </summary>
        internal static string SuUeberStd_Caption {
            get {
                return ResourceManager.GetString("SuUeberStd_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abbuchung ähnelt.
        /// </summary>
        internal static string SuUeberStd_Closed {
            get {
                return ResourceManager.GetString("SuUeberStd_Closed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kontostände ähnelt.
        /// </summary>
        internal static string SuUeberStd_ClosedSums {
            get {
                return ResourceManager.GetString("SuUeberStd_ClosedSums", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anspruch ähnelt.
        /// </summary>
        internal static string SuUeberStd_Entitlement {
            get {
                return ResourceManager.GetString("SuUeberStd_Entitlement", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die geplant ähnelt.
        /// </summary>
        internal static string SuUeberStd_Planed {
            get {
                return ResourceManager.GetString("SuUeberStd_Planed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tagesbasierende Abrechnung ähnelt.
        /// </summary>
        internal static string SuYearDebitDays_Caption {
            get {
                return ResourceManager.GetString("SuYearDebitDays_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stundenbasierende Abrechnung ähnelt.
        /// </summary>
        internal static string SuYearDebitHours_Caption {
            get {
                return ResourceManager.GetString("SuYearDebitHours_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zeitkonten ähnelt.
        /// </summary>
        internal static string SuZeitkonten_Caption {
            get {
                return ResourceManager.GetString("SuZeitkonten_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Übertrag ähnelt.
        /// </summary>
        internal static string SuZeitkonten_CarriedForward {
            get {
                return ResourceManager.GetString("SuZeitkonten_CarriedForward", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Kor. ähnelt.
        /// </summary>
        internal static string SuZeitkonten_Correction {
            get {
                return ResourceManager.GetString("SuZeitkonten_Correction", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ansp. ähnelt.
        /// </summary>
        internal static string SuZeitkonten_Demand {
            get {
                return ResourceManager.GetString("SuZeitkonten_Demand", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ergebnis ähnelt.
        /// </summary>
        internal static string SuZeitkonten_Rest {
            get {
                return ResourceManager.GetString("SuZeitkonten_Rest", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abbuch. ähnelt.
        /// </summary>
        internal static string SuZeitkonten_Taken {
            get {
                return ResourceManager.GetString("SuZeitkonten_Taken", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die In week {0}, the following entries cannot be assigned to a specific person because multiple employees have a contract for the same person number: {1}. ähnelt.
        /// </summary>
        internal static string TabularDataDutyRosterImportProvider_CheckData_MultiplePersons {
            get {
                return ResourceManager.GetString("TabularDataDutyRosterImportProvider_CheckData_MultiplePersons", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die In week {0}, the following entries have no matching contract for the given person number: {1}. ähnelt.
        /// </summary>
        internal static string TabularDataDutyRosterImportProvider_CheckData_NoContract {
            get {
                return ResourceManager.GetString("TabularDataDutyRosterImportProvider_CheckData_NoContract", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die In week {0}, the following entries have no date: {1}. ähnelt.
        /// </summary>
        internal static string TabularDataDutyRosterImportProvider_CheckData_NoDate {
            get {
                return ResourceManager.GetString("TabularDataDutyRosterImportProvider_CheckData_NoDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die In week {0}, the following entries are outside the specified date range: {1}. ähnelt.
        /// </summary>
        internal static string TabularDataDutyRosterImportProvider_CheckData_NoDateProvided {
            get {
                return ResourceManager.GetString("TabularDataDutyRosterImportProvider_CheckData_NoDateProvided", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die In week {0}, the following entries have no person number: {1}. ähnelt.
        /// </summary>
        internal static string TabularDataDutyRosterImportProvider_CheckData_NoPersonNo {
            get {
                return ResourceManager.GetString("TabularDataDutyRosterImportProvider_CheckData_NoPersonNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die In week {0}, the following entries have no matching person number: {1}. ähnelt.
        /// </summary>
        internal static string TabularDataDutyRosterImportProvider_CheckData_NoPersons {
            get {
                return ResourceManager.GetString("TabularDataDutyRosterImportProvider_CheckData_NoPersons", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Found {0} contract for person {1} within effective period {2} - {3} ähnelt.
        /// </summary>
        internal static string TabularDataDutyRosterImportProvider_ContractCountOne {
            get {
                return ResourceManager.GetString("TabularDataDutyRosterImportProvider_ContractCountOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tabellarische Eingabedaten ähnelt.
        /// </summary>
        internal static string TabularDataDutyRosterImportProvider_Description {
            get {
                return ResourceManager.GetString("TabularDataDutyRosterImportProvider_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tabellarische Eingabedaten (DSOffice) ähnelt.
        /// </summary>
        internal static string TabularDataDutyRosterImportProvider_Name {
            get {
                return ResourceManager.GetString("TabularDataDutyRosterImportProvider_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die gast ähnelt.
        /// </summary>
        internal static string temporaryPersonnel {
            get {
                return ResourceManager.GetString("temporaryPersonnel", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        internal static string VelmetraWorksReportSort_Date {
            get {
                return ResourceManager.GetString("VelmetraWorksReportSort_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Person ähnelt.
        /// </summary>
        internal static string VelmetraWorksReportSort_Person {
            get {
                return ResourceManager.GetString("VelmetraWorksReportSort_Person", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Alle Konten mit der Option &quot;Monatliche Kontoschließung&quot; müssen demselben Zeitraum zugeordnet sein. ähnelt.
        /// </summary>
        internal static string TimeAccountManager_AllClosePeriodsRequireSamePeriod {
            get {
                return ResourceManager.GetString("TimeAccountManager_AllClosePeriodsRequireSamePeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zeitkonten: Monatsdaten bereinigen ähnelt.
        /// </summary>
        internal static string TimeAccountMonthDataCleaningRule_Name {
            get {
                return ResourceManager.GetString("TimeAccountMonthDataCleaningRule_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Auf einen Blick - Zeitkonten ähnelt.
        /// </summary>
        internal static string TimeAccountReport_Caption {
            get {
                return ResourceManager.GetString("TimeAccountReport_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Anspruch ähnelt.
        /// </summary>
        internal static string TimeAccountReport_TableColumnHeater_Entitlement {
            get {
                return ResourceManager.GetString("TimeAccountReport_TableColumnHeater_Entitlement", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Übertrag ähnelt.
        /// </summary>
        internal static string TimeAccountReport_TableColumnHeater_Forward {
            get {
                return ResourceManager.GetString("TimeAccountReport_TableColumnHeater_Forward", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Übertrag bis ähnelt.
        /// </summary>
        internal static string TimeAccountReport_TableColumnHeater_ForwardUntil {
            get {
                return ResourceManager.GetString("TimeAccountReport_TableColumnHeater_ForwardUntil", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        internal static string TimeAccountReport_TableColumnHeater_Name {
            get {
                return ResourceManager.GetString("TimeAccountReport_TableColumnHeater_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Personalnummer ähnelt.
        /// </summary>
        internal static string TimeAccountReport_TableColumnHeater_PersonelNo {
            get {
                return ResourceManager.GetString("TimeAccountReport_TableColumnHeater_PersonelNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ergebnis ähnelt.
        /// </summary>
        internal static string TimeAccountReport_TableColumnHeater_Rest {
            get {
                return ResourceManager.GetString("TimeAccountReport_TableColumnHeater_Rest", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string TimeAccountReport_TableColumnHeater_Sum {
            get {
                return ResourceManager.GetString("TimeAccountReport_TableColumnHeater_Sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Wochenarbeitszeit ähnelt.
        /// </summary>
        internal static string TimeAccountReport_TableColumnHeater_WeekWorkingTime {
            get {
                return ResourceManager.GetString("TimeAccountReport_TableColumnHeater_WeekWorkingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Auszubezahlende Stunden ohne Faktor ähnelt.
        /// </summary>
        internal static string TimeAccountTransferList_PayOutValueBeforeFactorColumn_Caption {
            get {
                return ResourceManager.GetString("TimeAccountTransferList_PayOutValueBeforeFactorColumn_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Gemeldet für: ähnelt.
        /// </summary>
        internal static string UrlaubsReport_CreateDocument_DataFrom {
            get {
                return ResourceManager.GetString("UrlaubsReport_CreateDocument_DataFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zum gewählten Zeitraum ist eine Urlaubsplanung nicht möglich, weil nach geplanten Urlaubsdiensten gesucht wurde und keine zugeordneten Dienste gefunden wurde. Bitte prüfen Sie die Auswahl! ähnelt.
        /// </summary>
        internal static string UrlaubsReport_NoEntryFoundText {
            get {
                return ResourceManager.GetString("UrlaubsReport_NoEntryFoundText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Urlaubsplanung der Abteilungen &lt;Abteilungen&gt; für Zeitraum vom {0:dd.MM.yyyy} bis {1:dd.MM.yyyy} ähnelt.
        /// </summary>
        internal static string UrlaubsReport_PageHeaderFormat {
            get {
                return ResourceManager.GetString("UrlaubsReport_PageHeaderFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Urlaubsplanung ähnelt.
        /// </summary>
        internal static string UrlaubsReport_ReportName {
            get {
                return ResourceManager.GetString("UrlaubsReport_ReportName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Tage:  {0} | Wochen: {1} ähnelt.
        /// </summary>
        internal static string UrlaubsReport_VacationSumFormat {
            get {
                return ResourceManager.GetString("UrlaubsReport_VacationSumFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Gültigkeitszeitraum ähnelt.
        /// </summary>
        internal static string ValidityPeriodField_DisplayName {
            get {
                return ResourceManager.GetString("ValidityPeriodField_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Art ähnelt.
        /// </summary>
        internal static string WageTypeField_DisplayName {
            get {
                return ResourceManager.GetString("WageTypeField_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Auf einen Blick - Stundensatz ähnelt.
        /// </summary>
        internal static string WorkingHoursReport_Caption {
            get {
                return ResourceManager.GetString("WorkingHoursReport_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stundensatz ähnelt.
        /// </summary>
        internal static string WorkingHoursReport_HourlyWageColumnCaption {
            get {
                return ResourceManager.GetString("WorkingHoursReport_HourlyWageColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stunden ähnelt.
        /// </summary>
        internal static string WorkingHoursReport_HoursColumnCaption {
            get {
                return ResourceManager.GetString("WorkingHoursReport_HoursColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Person ähnelt.
        /// </summary>
        internal static string WorkingHoursReport_PersonColumnCaption {
            get {
                return ResourceManager.GetString("WorkingHoursReport_PersonColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Stunden:{0} | Lohn:{1} ähnelt.
        /// </summary>
        internal static string WorkingHoursReport_SumFormat {
            get {
                return ResourceManager.GetString("WorkingHoursReport_SumFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string WorkingHoursReport_TotalSum {
            get {
                return ResourceManager.GetString("WorkingHoursReport_TotalSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Lohn ähnelt.
        /// </summary>
        internal static string WorkingHoursReport_WageColumnCaption {
            get {
                return ResourceManager.GetString("WorkingHoursReport_WageColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Saldo ähnelt.
        /// </summary>
        internal static string WorkingTimeMonthReport_CarriedForwardCaption {
            get {
                return ResourceManager.GetString("WorkingTimeMonthReport_CarriedForwardCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die manueller Wert ähnelt.
        /// </summary>
        internal static string WorkingTimeMonthReport_FromMonthValueText {
            get {
                return ResourceManager.GetString("WorkingTimeMonthReport_FromMonthValueText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Zeitkonto ähnelt.
        /// </summary>
        internal static string WorkingTimeMonthReport_FromTimeAccountText {
            get {
                return ResourceManager.GetString("WorkingTimeMonthReport_FromTimeAccountText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die RM Korrektur ähnelt.
        /// </summary>
        internal static string WorkingTimeMonthReport_RedMeensCorrection {
            get {
                return ResourceManager.GetString("WorkingTimeMonthReport_RedMeensCorrection", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Abrechnung ähnelt.
        /// </summary>
        internal static string WorkingTimeMonthReport_ReportName {
            get {
                return ResourceManager.GetString("WorkingTimeMonthReport_ReportName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string WorkingTimeMonthReport_SumColCaption {
            get {
                return ResourceManager.GetString("WorkingTimeMonthReport_SumColCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Summe ähnelt.
        /// </summary>
        internal static string WorkingTimeMonthReport_SumRowCaption {
            get {
                return ResourceManager.GetString("WorkingTimeMonthReport_SumRowCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Gesamtsumme ähnelt.
        /// </summary>
        internal static string WorkingTimeMonthReport_TotalSumRowCaption {
            get {
                return ResourceManager.GetString("WorkingTimeMonthReport_TotalSumRowCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Urlaub ähnelt.
        /// </summary>
        internal static string WorkingTimeServiceSettings_Holiday_Category {
            get {
                return ResourceManager.GetString("WorkingTimeServiceSettings_Holiday_Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Beeinflusst, wer an Reguläre Feiertagen Urlaubstage bekommt. ähnelt.
        /// </summary>
        internal static string WorkingTimeServicesSettings_HolidayBehaviour_Description {
            get {
                return ResourceManager.GetString("WorkingTimeServicesSettings_HolidayBehaviour_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Wie wird Urlaub angerechnet ähnelt.
        /// </summary>
        internal static string WorkingTimeServicesSettings_HolidayBehaviour_DisplayName {
            get {
                return ResourceManager.GetString("WorkingTimeServicesSettings_HolidayBehaviour_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Regelkonformität ähnelt.
        /// </summary>
        internal static string WorkSchedule_WorkTimeCycleVerification_Caption {
            get {
                return ResourceManager.GetString("WorkSchedule_WorkTimeCycleVerification_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ergebnis der Prüfungsroutinen ähnelt.
        /// </summary>
        internal static string WorkSchedule_WorkTimeCycleVerification_Description {
            get {
                return ResourceManager.GetString("WorkSchedule_WorkTimeCycleVerification_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Für den Abrechnungslauf sind nachfolgend Einstellungen aufgelistet, die das Verhalten der Routine steuern. Bitte prüfen Sie die Einstellungen. Verändert sich die Konfiguration nach 01. Januar, ist der Berechnungslauf zu wiederholen. 
        ///Dienste außerhalb des Arbeitsverhältnisses werden nicht bewertet. ähnelt.
        /// </summary>
        internal static string YearClose_CalculateAnniversaryDays_CheckSettings_MessageText {
            get {
                return ResourceManager.GetString("YearClose_CalculateAnniversaryDays_CheckSettings_MessageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Einstellungen prüfen ähnelt.
        /// </summary>
        internal static string YearClose_CalculateAnniversaryDays_CheckSettingsText {
            get {
                return ResourceManager.GetString("YearClose_CalculateAnniversaryDays_CheckSettingsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Es ist kein Einstellungsdatum zugeordnet. Mitarbeiter werden ignoriert. ähnelt.
        /// </summary>
        internal static string YearClose_CalculateAnniversaryDays_NoEntryDate {
            get {
                return ResourceManager.GetString("YearClose_CalculateAnniversaryDays_NoEntryDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Try. ähnelt.
        /// </summary>
        internal static string YearClose_CalculateEntitlements_Ready {
            get {
                return ResourceManager.GetString("YearClose_CalculateEntitlements_Ready", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der neue Zeitraum {min:yyyy} wird im folgenden Bereich für die Büromitarbeiter angelegt: Abteilungen mit Jahresabrechnung...
        ///Für diesen Zeitraum wird das Personal und entsprechende Daten, exklusive Dienstpläne, angelegt. Der eingedach ähnelt.
        /// </summary>
        internal static string YearClose_DepartmentsClosedInformation {
            get {
                return ResourceManager.GetString("YearClose_DepartmentsClosedInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Der neue Zeitraum {min:yyyy} wird im folgenden Bereich für die Bühnenmitarbeiter angelegt: Abteilungen ohne Jahresabrechnung...
        ///Für diesen Zeitraum wird das Personal und entsprechende Daten, inklusive Urlaubsplanung, angelegt. 
        ///Es erfolgt  ähnelt.
        /// </summary>
        internal static string YearClose_DepartmentsNotClosedInformation {
            get {
                return ResourceManager.GetString("YearClose_DepartmentsNotClosedInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Fehlgeschlagen ähnelt.
        /// </summary>
        internal static string YearClose_GetHolidayCalculationSummary_CalculationFailed {
            get {
                return ResourceManager.GetString("YearClose_GetHolidayCalculationSummary_CalculationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Erfolgreich ähnelt.
        /// </summary>
        internal static string YearClose_GetHolidayCalculationSummary_CalculationSucceeded {
            get {
                return ResourceManager.GetString("YearClose_GetHolidayCalculationSummary_CalculationSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Geburtstage werden nicht berücksichtigt. ähnelt.
        /// </summary>
        internal static string YearClose_GetHolidayCalculationSummary_CountMissingBirthdays {
            get {
                return ResourceManager.GetString("YearClose_GetHolidayCalculationSummary_CountMissingBirthdays", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Urlaub kann nicht berechnet werden. ähnelt.
        /// </summary>
        internal static string YearClose_GetHolidayCalculationSummary_CountMissingFirstContracts {
            get {
                return ResourceManager.GetString("YearClose_GetHolidayCalculationSummary_CountMissingFirstContracts", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Schwerbehindertentage ähnelt.
        /// </summary>
        internal static string YearClose_HandicappedLeaveDays {
            get {
                return ResourceManager.GetString("YearClose_HandicappedLeaveDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Für das Konto ist keine Abrechnung zulässig. ähnelt.
        /// </summary>
        internal static string YearClose_NoClosingAllowedForAccount {
            get {
                return ResourceManager.GetString("YearClose_NoClosingAllowedForAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Ergebnis der Prüfung ähnelt.
        /// </summary>
        internal static string YearClose_ShowCheckDialog_Caption {
            get {
                return ResourceManager.GetString("YearClose_ShowCheckDialog_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Die Jahresabrechung wird nun vorgenommen{0}.
        ///Wichtig: Die Nutzung  anderer Software bzw. eine evtl. gleichzeitige Anmeldung kann die Abrechnung stören!
        ///Danach erfolgt ein Druckdialog. ähnelt.
        /// </summary>
        internal static string YearClose_ShowCheckDialog_OkTextFormat {
            get {
                return ResourceManager.GetString("YearClose_ShowCheckDialog_OkTextFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Die Prüfung fand keine Abweichungen.
        ///Berechnungslauf durchführen? ähnelt.
        /// </summary>
        internal static string YearClose_ShowCheckDialog_Text {
            get {
                return ResourceManager.GetString("YearClose_ShowCheckDialog_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Sonderurlaubstage ähnelt.
        /// </summary>
        internal static string YearClose_SpecialLeaveDays {
            get {
                return ResourceManager.GetString("YearClose_SpecialLeaveDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Die Urlaubsplanung {0} für Person: &lt;{1}&gt; wird angelegt ähnelt.
        /// </summary>
        internal static string ZyklusManager_DoPlaningQuestion {
            get {
                return ResourceManager.GetString("ZyklusManager_DoPlaningQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die dienste ähnelt.
        /// </summary>
        internal static string ZyklusManager_Entries {
            get {
                return ResourceManager.GetString("ZyklusManager_Entries", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die Dienst ähnelt.
        /// </summary>
        internal static string ZyklusManager_Entry {
            get {
                return ResourceManager.GetString("ZyklusManager_Entry", resourceCulture);
            }
        }
        
        /// <summary>
        ///Sucht eine lokalisierte Zeichenfolge, die wurden ähnelt.
        /// </summary>
        internal static string ZyklusManager_Found {
            get {
                return ResourceManager.GetString("ZyklusManager_Found", resourceCulture);
            }
        }
    }
}
