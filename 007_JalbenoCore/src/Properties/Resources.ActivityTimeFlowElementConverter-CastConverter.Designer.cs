namespace Jalbeno.Core.Properties {
    using System;
    
    
    public partial class Resources {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die gewünschten Sendungen (Cast) Bsp.: 
        ///Es wurden 7 gewünschte Sendungen für diesen Zeitraum angelegt. ähnelt.
        /// </summary>
        public static string ActivityTimeFlowElementConverter_ActivityTimeFlowElementConverter_Cast_Description {
            get {
                return ResourceManager.GetString("ActivityTimeFlowElementConverter_ActivityTimeFlowElementConverter_Cast_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die gewünschten Szenen (scenes) Bsp.: 
        ///Es wurden 7 gewünschte Szenen für diesen Zeitraum angelegt. ähnelt.
        /// </summary>
        public static string ActivityTimeFlowElementConverter_ActivityTimeFlowElementConverter_scenes_Description {
            get {
                return ResourceManager.GetString("ActivityTimeFlowElementConverter_ActivityTimeFlowElementConverter_scenes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endzeit ähnelt.
        /// </summary>
        public static string ActivityTimeSectionConverter_EndText_Description {
            get {
                return ResourceManager.GetString("ActivityTimeSectionConverter_EndText_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startzeit ähnelt.
        /// </summary>
        public static string ActivityTimeSectionConverter_StartText_Description {
            get {
                return ResourceManager.GetString("ActivityTimeSectionConverter_StartText_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktivitätsinformationen ähnelt.
        /// </summary>
        public static string ActivityToolTipSettings_ToolTipTitle_Aktivitätsinformationen {
            get {
                return ResourceManager.GetString("ActivityToolTipSettings_ToolTipTitle_Aktivitätsinformationen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beteiligte Aktivitätstypen ähnelt.
        /// </summary>
        public static string ActivityTypesCaption {
            get {
                return ResourceManager.GetString("ActivityTypesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge für das Ausgabeformat der Aktivitätstypenliste.
        /// </summary>
        public static string ActivityTypesOutputListStringFormat {
            get {
                return ResourceManager.GetString("ActivityTypesOutputListStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge für das Ausgabeformat der Aktivitätsstatusliste.
        /// </summary>
        public static string ActivtyStatesOutputListStringFormat {
            get {
                return ResourceManager.GetString("ActivtyStatesOutputListStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Akt ähnelt.
        /// </summary>
        public static string ActType_Act {
            get {
                return ResourceManager.GetString("ActType_Act", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Akt und Pause ähnelt.
        /// </summary>
        public static string ActType_Both {
            get {
                return ResourceManager.GetString("ActType_Both", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pause ähnelt.
        /// </summary>
        public static string ActType_Break {
            get {
                return ResourceManager.GetString("ActType_Break", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle ähnelt.
        /// </summary>
        public static string AdditionalDataTypeFilterController_AllNodeText {
            get {
                return ResourceManager.GetString("AdditionalDataTypeFilterController_AllNodeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Markiert im aktuellen Element nicht belegte Produktionsteammitarbeiter ähnelt.
        /// </summary>
        public static string AddProductionTeam_Description {
            get {
                return ResourceManager.GetString("AddProductionTeam_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Produktionsteammitarbeiter ähnelt.
        /// </summary>
        public static string AddProductionTeam_DisplayName {
            get {
                return ResourceManager.GetString("AddProductionTeam_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgabe ähnelt.
        /// </summary>
        public static string AddressesConverterFieldInnerSettings_Output_Category {
            get {
                return ResourceManager.GetString("AddressesConverterFieldInnerSettings_Output_Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgabefunktion ähnelt.
        /// </summary>
        public static string AddressesConverterFieldInnerSettings_OutputFunction_DisplayName {
            get {
                return ResourceManager.GetString("AddressesConverterFieldInnerSettings_OutputFunction_DisplayName", resourceCulture);
            }
        }
        
        public static string AddressTypes_DisplayName {
            get {
                return ResourceManager.GetString("AddressTypes_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontakt mit diesem Login ist bereits vorhanden ähnelt.
        /// </summary>
        public static string AddUser_Warnings_ContactWithLogin {
            get {
                return ResourceManager.GetString("AddUser_Warnings_ContactWithLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Login-Name existiert bereits ähnelt.
        /// </summary>
        public static string AddUser_Warnings_LoginExists {
            get {
                return ResourceManager.GetString("AddUser_Warnings_LoginExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail-Adresse unbekannt ähnelt.
        /// </summary>
        public static string AddUser_Warnings_NoEMail {
            get {
                return ResourceManager.GetString("AddUser_Warnings_NoEMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Linksbündig ähnelt.
        /// </summary>
        public static string Alignment_Left {
            get {
                return ResourceManager.GetString("Alignment_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rechtsbündig ähnelt.
        /// </summary>
        public static string Alignment_Right {
            get {
                return ResourceManager.GetString("Alignment_Right", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle ähnelt.
        /// </summary>
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datumsdifferenz: [D.M.[J]J] ähnelt.
        /// </summary>
        public static string AnniversaryField_Description {
            get {
                return ResourceManager.GetString("AnniversaryField_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Monat ähnelt.
        /// </summary>
        public static string AppointmentGroupingMonth_AppointmentGroupingName {
            get {
                return ResourceManager.GetString("AppointmentGroupingMonth_AppointmentGroupingName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kalenderwoche ähnelt.
        /// </summary>
        public static string AppointmentGroupingWeek_AppointmentGroupingName {
            get {
                return ResourceManager.GetString("AppointmentGroupingWeek_AppointmentGroupingName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die KW ähnelt.
        /// </summary>
        public static string AppointmentService_CalendarWeek {
            get {
                return ResourceManager.GetString("AppointmentService_CalendarWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zielordner wurde nicht gefunden ähnelt.
        /// </summary>
        public static string AppointmentService_OutputToOutlook_DirectoryNotFoundMessage {
            get {
                return ResourceManager.GetString("AppointmentService_OutputToOutlook_DirectoryNotFoundMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zielordner wurde wegen fehlender Berechtigung nicht gefunden ähnelt.
        /// </summary>
        public static string AppointmentService_OutputToOutlook_UnauthorizedAccesMessage {
            get {
                return ResourceManager.GetString("AppointmentService_OutputToOutlook_UnauthorizedAccesMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kategorie ähnelt.
        /// </summary>
        public static string AttachmentPictureViewer_Category_Caption {
            get {
                return ResourceManager.GetString("AttachmentPictureViewer_Category_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Anlegen des Anhang ist fehlgeschlagen ähnelt.
        /// </summary>
        public static string AttachmentPictureViewer_CreateNewAttachment_SaveFaildMessage {
            get {
                return ResourceManager.GetString("AttachmentPictureViewer_CreateNewAttachment_SaveFaildMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie den aktuell angezeigten Anhang wirklich löschen? ähnelt.
        /// </summary>
        public static string AttachmentPictureViewer_DeleteCurrent_Question {
            get {
                return ResourceManager.GetString("AttachmentPictureViewer_DeleteCurrent_Question", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dateityp ähnelt.
        /// </summary>
        public static string AttachmentPictureViewer_FileType_Caption {
            get {
                return ResourceManager.GetString("AttachmentPictureViewer_FileType_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string AttachmentPictureViewer_Name_Caption {
            get {
                return ResourceManager.GetString("AttachmentPictureViewer_Name_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Notiz ähnelt.
        /// </summary>
        public static string AttachmentPictureViewer_Note_Caption {
            get {
                return ResourceManager.GetString("AttachmentPictureViewer_Note_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position ähnelt.
        /// </summary>
        public static string AttachmentPictureViewer_Sort_Caption {
            get {
                return ResourceManager.GetString("AttachmentPictureViewer_Sort_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anhangdienst gibt es nicht mehr. ähnelt.
        /// </summary>
        public static string AttachmentToolsService_ServiceNotAvailableMessage {
            get {
                return ResourceManager.GetString("AttachmentToolsService_ServiceNotAvailableMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Besetzungs-Datum: [Datum] ähnelt.
        /// </summary>
        public static string AuditionConverter_Date_Description {
            get {
                return ResourceManager.GetString("AuditionConverter_Date_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Besetzungs-Rolle: [Rolle] ähnelt.
        /// </summary>
        public static string AuditionConverter_Role_Description {
            get {
                return ResourceManager.GetString("AuditionConverter_Role_Description", resourceCulture);
            }
        }
        
        public static string AuditionTypes_Caption {
            get {
                return ResourceManager.GetString("AuditionTypes_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verfügbarkeit ähnelt.
        /// </summary>
        public static string AvailableStatusFilter_Name {
            get {
                return ResourceManager.GetString("AvailableStatusFilter_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bankkonto: Kontoinhaber ähnelt.
        /// </summary>
        public static string BankAccountConverter_BankAccountConverter_Accountholder_Description {
            get {
                return ResourceManager.GetString("BankAccountConverter_BankAccountConverter_Accountholder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bankkonto: Kontonummer ähnelt.
        /// </summary>
        public static string BankAccountConverter_BankAccountConverter_AccountNumber_Description {
            get {
                return ResourceManager.GetString("BankAccountConverter_BankAccountConverter_AccountNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bankkonto: Kontonummer ähnelt.
        /// </summary>
        public static string BankAccountConverter_BankAccountConverter_BankCode_Description {
            get {
                return ResourceManager.GetString("BankAccountConverter_BankAccountConverter_BankCode_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bankkonto: Ort ähnelt.
        /// </summary>
        public static string BankAccountConverter_BankAccountConverter_city_Description {
            get {
                return ResourceManager.GetString("BankAccountConverter_BankAccountConverter_city_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bankkonto: Land ähnelt.
        /// </summary>
        public static string BankAccountConverter_BankAccountConverter_Countrycode_Description {
            get {
                return ResourceManager.GetString("BankAccountConverter_BankAccountConverter_Countrycode_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bankkonto: Bank ähnelt.
        /// </summary>
        public static string BankAccountConverter_BankAccountConverter_name_Description {
            get {
                return ResourceManager.GetString("BankAccountConverter_BankAccountConverter_name_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bankkonto: Notiz ähnelt.
        /// </summary>
        public static string BankAccountConverter_BankAccountConverter_Note_Description {
            get {
                return ResourceManager.GetString("BankAccountConverter_BankAccountConverter_Note_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bankkonto: Postleitzahl ähnelt.
        /// </summary>
        public static string BankAccountConverter_BankAccountConverter_zip_Description {
            get {
                return ResourceManager.GetString("BankAccountConverter_BankAccountConverter_zip_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AutoModule ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_AutoModule_Description {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_AutoModule_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AutoModule ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_AutoModule_DisplayName {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_AutoModule_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CalculateChecksum ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_CalculateChecksum_Description {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_CalculateChecksum_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Prüfsumme berechnen ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_CalculateChecksum_DisplayName {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_CalculateChecksum_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Code128 ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Category_Code128 {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Category_Code128", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Allgemein ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Category_Common {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Category_Common", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeichensatz ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Code128Charset_DisplayName {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Code128Charset_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Height_Description {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Height_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Height_DisplayName {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Height_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Modul ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Module_Description {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Module_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Modul ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Module_DisplayName {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Module_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ShowText ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_ShowText_Description {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_ShowText_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Text anzeigen ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_ShowText_DisplayName {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_ShowText_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Symbolik ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Symbology_Description {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Symbology_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Codierung ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Symbology_DisplayName {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Symbology_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Breite ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Width_Description {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Width_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Breite ähnelt.
        /// </summary>
        public static string BarCodeImageConverterFieldSettingsInnerSettings_Width_DisplayName {
            get {
                return ResourceManager.GetString("BarCodeImageConverterFieldSettingsInnerSettings_Width_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BaseCategories ähnelt.
        /// </summary>
        public static string BaseCategories {
            get {
                return ResourceManager.GetString("BaseCategories", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum: [Datum] ähnelt.
        /// </summary>
        public static string BonusEntryConverter_DateDescription {
            get {
                return ResourceManager.GetString("BonusEntryConverter_DateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Typ: [Typ] ähnelt.
        /// </summary>
        public static string BonusEntryConverter_TypeDescription {
            get {
                return ResourceManager.GetString("BonusEntryConverter_TypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wert: [Wert] ähnelt.
        /// </summary>
        public static string BonusEntryConverter_ValueDescription {
            get {
                return ResourceManager.GetString("BonusEntryConverter_ValueDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summe: [Summe] ähnelt.
        /// </summary>
        public static string BonusGroupConverter_Sum_Description {
            get {
                return ResourceManager.GetString("BonusGroupConverter_Sum_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Bonuszahlungen ähnelt.
        /// </summary>
        public static string BonusGroupedByAccountTreeView_AllBonuses {
            get {
                return ResourceManager.GetString("BonusGroupedByAccountTreeView_AllBonuses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzerdefiniert ähnelt.
        /// </summary>
        public static string BoolOutputStyle_Custom {
            get {
                return ResourceManager.GetString("BoolOutputStyle_Custom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Numerisch ähnelt.
        /// </summary>
        public static string BoolOutputStyle_Numeric {
            get {
                return ResourceManager.GetString("BoolOutputStyle_Numeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WAHR / FALSCH ähnelt.
        /// </summary>
        public static string BoolOutputStyle_TrueFalse {
            get {
                return ResourceManager.GetString("BoolOutputStyle_TrueFalse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ja / Nein ähnelt.
        /// </summary>
        public static string BoolOutputStyle_YesNo {
            get {
                return ResourceManager.GetString("BoolOutputStyle_YesNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CustomFormat ähnelt.
        /// </summary>
        public static string BoolValueParameter_CustomFormat {
            get {
                return ResourceManager.GetString("BoolValueParameter_CustomFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzerdefiniertes Format ähnelt.
        /// </summary>
        public static string BoolValueParameter_CustomFormat_Description {
            get {
                return ResourceManager.GetString("BoolValueParameter_CustomFormat_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FALSCH ähnelt.
        /// </summary>
        public static string BoolValueParameter_FormatValue_False {
            get {
                return ResourceManager.GetString("BoolValueParameter_FormatValue_False", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nein ähnelt.
        /// </summary>
        public static string BoolValueParameter_FormatValue_No {
            get {
                return ResourceManager.GetString("BoolValueParameter_FormatValue_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WAHR ähnelt.
        /// </summary>
        public static string BoolValueParameter_FormatValue_True {
            get {
                return ResourceManager.GetString("BoolValueParameter_FormatValue_True", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ja ähnelt.
        /// </summary>
        public static string BoolValueParameter_FormatValue_Yes {
            get {
                return ResourceManager.GetString("BoolValueParameter_FormatValue_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OutputStyle ähnelt.
        /// </summary>
        public static string BoolValueParameter_OutputStyle {
            get {
                return ResourceManager.GetString("BoolValueParameter_OutputStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihgabe: Ende ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowEndDate_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowEndDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihgabe: Rückgabedatum voraus. ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowExpectedEndDate_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowExpectedEndDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihgabe: Ausleiher ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowLender_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowLender_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihgabe: Pauschalpreis ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowLumpSum_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowLumpSum_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihgabe: Bezeichnung ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowName_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowName_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihgabe: Notiz ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowNote_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowNote_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Projekt ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowProject_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowProject_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihgabe: Leihliste ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowSetId_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowSetId_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihgabe: Leihlistennummer ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowsetNumber_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowsetNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihgabe: Beginn ähnelt.
        /// </summary>
        public static string BorrowConverter_BorrowStartDate_Description {
            get {
                return ResourceManager.GetString("BorrowConverter_BorrowStartDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leihliste: Rückgabedatum ähnelt.
        /// </summary>
        public static string BorrowSetSumsConverter_Total_Description {
            get {
                return ResourceManager.GetString("BorrowSetSumsConverter_Total_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summe: [Summe] ähnelt.
        /// </summary>
        public static string BorrowSetSumsConverter_TotalPosition_Description {
            get {
                return ResourceManager.GetString("BorrowSetSumsConverter_TotalPosition_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Agenturhonorar Gastspielanteil ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_AgencyFeeGuestPart_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_AgencyFeeGuestPart_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Agenturhonorar Theateranteil ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_AgencyFeeTheaterPart_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_AgencyFeeTheaterPart_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Haushaltsjahr ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_BookingYear_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_BookingYear_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Belegnummer ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_CashCommandNo_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_CashCommandNo_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Belegdatum ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_CashDate_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_CashDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Notiz ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_ContractNote_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_ContractNote_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Kostenstelle ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_CostUnitDescription {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_CostUnitDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Datum Ende ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_EndDate_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_EndDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Freitextadresse ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_FreeTextAdress_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_FreeTextAdress_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Agenturhonorar vorhanden ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_HasAgency_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_HasAgency_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Agenturhonorar Theateranteil vorhanden ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_HasAgencyFeeTheaterPart_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_HasAgencyFeeTheaterPart_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Agenturhonorar Gastspielanteil vorhanden ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_HasAgencyGuestPart_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_HasAgencyGuestPart_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Bankkontodaten vorhanden ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_HasBankAccount_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_HasBankAccount_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Notiz für Rechnungswesen ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_NoteForAccounting_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_NoteForAccounting_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Datum Beginn ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_Startdate_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_Startdate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Steuersatz ähnelt.
        /// </summary>
        public static string CashCommandConverter_CashCommandConverter_Tax_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_CashCommandConverter_Tax_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beleg: Positionen ähnelt.
        /// </summary>
        public static string CashCommandConverter_Positions_Description {
            get {
                return ResourceManager.GetString("CashCommandConverter_Positions_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Daten überprüfen ähnelt.
        /// </summary>
        public static string CashCommandCreator_CheckData_Caption {
            get {
                return ResourceManager.GetString("CashCommandCreator_CheckData_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0:d}: ähnelt.
        /// </summary>
        public static string CashCommandCreator_CreateCash_RehearsalTextFormat {
            get {
                return ResourceManager.GetString("CashCommandCreator_CreateCash_RehearsalTextFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Festsumme ähnelt.
        /// </summary>
        public static string CashCommandManager_GetRehearsalPaymentTypeText_Flast {
            get {
                return ResourceManager.GetString("CashCommandManager_GetRehearsalPaymentTypeText_Flast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tageslohn ähnelt.
        /// </summary>
        public static string CashCommandManager_GetRehearsalPaymentTypeText_PerDay {
            get {
                return ResourceManager.GetString("CashCommandManager_GetRehearsalPaymentTypeText_PerDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Monatslohn ähnelt.
        /// </summary>
        public static string CashCommandManager_GetRehearsalPaymentTypeText_PerMonth {
            get {
                return ResourceManager.GetString("CashCommandManager_GetRehearsalPaymentTypeText_PerMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenlohn ähnelt.
        /// </summary>
        public static string CashCommandManager_GetRehearsalPaymentTypeText_PerRehearsal {
            get {
                return ResourceManager.GetString("CashCommandManager_GetRehearsalPaymentTypeText_PerRehearsal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wochenlohn ähnelt.
        /// </summary>
        public static string CashCommandManager_GetRehearsalPaymentTypeText_PerWeek {
            get {
                return ResourceManager.GetString("CashCommandManager_GetRehearsalPaymentTypeText_PerWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Besetzung ähnelt.
        /// </summary>
        public static string CashCommandPositionConverter_Casts_Description {
            get {
                return ResourceManager.GetString("CashCommandPositionConverter_Casts_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BelegBemerkungsOptionen-Parameter ähnelt.
        /// </summary>
        public static string CashCommandRemarksSettings_DepartmentIds {
            get {
                return ResourceManager.GetString("CashCommandRemarksSettings_DepartmentIds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Berücksichtigung ausgehend vom verantwortlichen Mitarbeiter des Belegs. ähnelt.
        /// </summary>
        public static string CashCommandRemarksSettings_DepartmentIds_Description {
            get {
                return ResourceManager.GetString("CashCommandRemarksSettings_DepartmentIds_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschau-Probe berücksichtigen ähnelt.
        /// </summary>
        public static string CashCommandRemarksSettings_FilterByIsReplacement {
            get {
                return ResourceManager.GetString("CashCommandRemarksSettings_FilterByIsReplacement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Module nach denen die Schauspieler gefiltert (nach denen in der Besetzung vorkommen) werden sollen Komma getrennt angeben ähnelt.
        /// </summary>
        public static string CashCommandRemarksSettings_FilterByModules {
            get {
                return ResourceManager.GetString("CashCommandRemarksSettings_FilterByModules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BemerkungMehrfachOption-Parameter ähnelt.
        /// </summary>
        public static string CashCommandRemarksSettings_RemarkValue {
            get {
                return ResourceManager.GetString("CashCommandRemarksSettings_RemarkValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BelegBeschreibungsFormat ähnelt.
        /// </summary>
        public static string CashCommandsSettings_CashCommandDescriptionFormat {
            get {
                return ResourceManager.GetString("CashCommandsSettings_CashCommandDescriptionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Formatierung gemäß String.Format. ähnelt.
        /// </summary>
        public static string CashCommandsSettings_CashCommandDescriptionFormat_Description {
            get {
                return ResourceManager.GetString("CashCommandsSettings_CashCommandDescriptionFormat_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum der Proben-Position bei entsprechenden Belegtypen, gleich Datum der letzten Aktivität/AT_LastActivity ähnelt.
        /// </summary>
        public static string CashCommandsSettings_CashPositionDateIsLastActivity {
            get {
                return ResourceManager.GetString("CashCommandsSettings_CashPositionDateIsLastActivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Setzt das Datum der Proben-Position bei FiDoWin auf das Enddatum der letzten Aktivität. Ansonsten steht im Enddatum der Position das Datum der letzten Probe. ähnelt.
        /// </summary>
        public static string CashCommandsSettings_CashPositionDateIsLastActivity_Description {
            get {
                return ResourceManager.GetString("CashCommandsSettings_CashPositionDateIsLastActivity_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die KompaktAusgabe ähnelt.
        /// </summary>
        public static string CashCommandsSettings_CompactOutput {
            get {
                return ResourceManager.GetString("CashCommandsSettings_CompactOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ProbenPositionenZusammenfassen ähnelt.
        /// </summary>
        public static string CashCommandsSettings_GroupRehearsalPositions {
            get {
                return ResourceManager.GetString("CashCommandsSettings_GroupRehearsalPositions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Proben gleicher Weise bezahlt (gleicher Typ der Proben-Position: Tageslohn, Wochenlohn, Festbetrag o. ä.) in einer Position zusammenfassen. Im Enddatum der Position steht das Datum der letzten Proben. ähnelt.
        /// </summary>
        public static string CashCommandsSettings_GroupRehearsalPositions_Description {
            get {
                return ResourceManager.GetString("CashCommandsSettings_GroupRehearsalPositions_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beim kompakter Ausgabe ignoriert Datum/Beschreibung der Belegposition. ähnelt.
        /// </summary>
        public static string CashCommandsSettings_IgnoreDateAndDescriptionForCompactOutput {
            get {
                return ResourceManager.GetString("CashCommandsSettings_IgnoreDateAndDescriptionForCompactOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge für die Beschreibung der Option zum Ignorieren von Datum/Beschreibung bei kompakter Ausgabe.
        /// </summary>
        public static string CashCommandsSettings_IgnoreDateAndDescriptionForCompactOutput_Description {
            get {
                return ResourceManager.GetString("CashCommandsSettings_IgnoreDateAndDescriptionForCompactOutput_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenanfang- und Ende in den Erläuterungstext aufnehmen ähnelt.
        /// </summary>
        public static string CashCommandsSettings_PrintRehearsalPeriodInNote {
            get {
                return ResourceManager.GetString("CashCommandsSettings_PrintRehearsalPeriodInNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bemerkungsoptionen ähnelt.
        /// </summary>
        public static string CashCommandsSettings_RemarkSettings {
            get {
                return ResourceManager.GetString("CashCommandsSettings_RemarkSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Formatierungsoptionen für Bemerkungen in der Beleg-Position. ähnelt.
        /// </summary>
        public static string CashCommandsSettings_RemarkSettings_Description {
            get {
                return ResourceManager.GetString("CashCommandsSettings_RemarkSettings_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Besetzung ähnelt.
        /// </summary>
        public static string Cast {
            get {
                return ResourceManager.GetString("Cast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_Cast_DateColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_Cast_DateColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tag ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_Cast_DayColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_Cast_DayColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Produktion ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_Cast_ProductionColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_Cast_ProductionColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_Cast_StatusColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_Cast_StatusColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rolle ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_Cats_RoleColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_Cats_RoleColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die KomprimierteSpaltenAufführung_Summe_FormatOption-Parameter ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_CreateCastColumns_PerformanceSum_Format {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_CreateCastColumns_PerformanceSum_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die KompakteSpaltenSumme_Format_Probe_Parameter ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_CreateCastColumns_RehearsalSum_Format {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_CreateCastColumns_RehearsalSum_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tage ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_PersStatus_DaysColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_PersStatus_DaysColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ende ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_PersStatus_EndColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_PersStatus_EndColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verfügbarkeiten ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_PersStatus_Footer {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_PersStatus_Footer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Notiz ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_PersStatus_NoteColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_PersStatus_NoteColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beginn ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_PersStatus_StartColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_PersStatus_StartColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_PersStatus_StatusColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_PersStatus_StatusColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Typ ähnelt.
        /// </summary>
        public static string CastAndPersStatusPlanService_PersStatus_TypeColumnCaption {
            get {
                return ResourceManager.GetString("CastAndPersStatusPlanService_PersStatus_TypeColumnCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sonderoptionen besetzung ähnelt.
        /// </summary>
        public static string CastConvererField_Group_DisplayName {
            get {
                return ResourceManager.GetString("CastConvererField_Group_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufführungsdatum - Aufführungsstunde: [Stunde] ähnelt.
        /// </summary>
        public static string CastConverter_CastTimeHoursDescription {
            get {
                return ResourceManager.GetString("CastConverter_CastTimeHoursDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufführungsdatum - Aufführungsminute: [Minute] ähnelt.
        /// </summary>
        public static string CastConverter_CastTimeMinutesDescription {
            get {
                return ResourceManager.GetString("CastConverter_CastTimeMinutesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufführungsdatum - Dauer inkl. Pause: [Negierung], Zeitraum ähnelt.
        /// </summary>
        public static string CastConverter_DiffEnd_Description {
            get {
                return ResourceManager.GetString("CastConverter_DiffEnd_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufführungsdatum - Dauer Akt inkl. Pause: [Negierung], Zeitraum ähnelt.
        /// </summary>
        public static string CastConverter_DiffSectionEnd_Description {
            get {
                return ResourceManager.GetString("CastConverter_DiffSectionEnd_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufführungsdatum - Dauer exkl. Pause: [Negierung], Zeitraum ähnelt.
        /// </summary>
        public static string CastConverter_DiffStart_Description {
            get {
                return ResourceManager.GetString("CastConverter_DiffStart_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ZeitDifferenzen ähnelt.
        /// </summary>
        public static string CastConverter_DiffTimesDescription {
            get {
                return ResourceManager.GetString("CastConverter_DiffTimesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufführungsdatum - Endeuhrzeit: [Uhrzeit] ähnelt.
        /// </summary>
        public static string CastConverter_End_Description {
            get {
                return ResourceManager.GetString("CastConverter_End_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufführungsdatum - Endeuhrzeit (erzwungen): [Uhrzeit] ähnelt.
        /// </summary>
        public static string CastConverter_EndForced_Description {
            get {
                return ResourceManager.GetString("CastConverter_EndForced_Description", resourceCulture);
            }
        }
    }
}
