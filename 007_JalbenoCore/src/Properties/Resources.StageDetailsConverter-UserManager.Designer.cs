namespace Jalbeno.Core.Properties {
    public partial class Resources {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerkshöhen umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageGroundlevelDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageGroundlevelDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerkshöhe (Mitte) umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageHeightDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageHeightDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerkslänge umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageLengthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageLengthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerkshöhe minimal umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageMinHeightDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageMinHeightDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerkshöhe minimal umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageMinLengthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageMinLengthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerkbreite minimal umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageMinWidthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageMinWidthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerk-Hinweis umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageNoteDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageNoteDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerkspläne vorhanden umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StagePlansExistsDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StagePlansExistsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bühnen-Toröffnung Höhe umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StagePortalHeigthtDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StagePortalHeigthtDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bühnen-Toröffnung Länge umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StagePortalLengthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StagePortalLengthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bühnen-Toröffnung Notiz umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StagePortalNoteDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StagePortalNoteDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bühnen-Toröffnung Breite umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StagePortalWidthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StagePortalWidthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerkeinschränkung umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageRestrictionDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageRestrictionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Raumtyp umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageRoomTypeDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageRoomTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zugang zum Fundus umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageTrolleyAccessDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageTrolleyAccessDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stockwerkbreite umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_StageWidthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageWidthDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zugang Zuschauerraum umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_WardrobeAuditoriumAccessDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_WardrobeAuditoriumAccessDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umkleide-Hinweis umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_WardrobeNoteDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_WardrobeNoteDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bühnenzugang umgebungsraumbeschreibung ähnelt.
        /// </summary>
        public static string StageDetailsConverter_WardrobeStageAccessDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_WardrobeStageAccessDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name: {0} | Beschr.: {1} ähnelt.
        /// </summary>
        public static string StageOutputListStringFormat {
            get {
                return ResourceManager.GetString("StageOutputListStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string Status_attributeName {
            get {
                return ResourceManager.GetString("Status_attributeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status Gruppierung ähnelt.
        /// </summary>
        public static string Status_Grouping {
            get {
                return ResourceManager.GetString("Status_Grouping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Person: Geschlecht ähnelt.
        /// </summary>
        public static string StatusGrouping_Gender {
            get {
                return ResourceManager.GetString("StatusGrouping_Gender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine Gruppierung ähnelt.
        /// </summary>
        public static string StatusGrouping_None {
            get {
                return ResourceManager.GetString("StatusGrouping_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status: Notiz ähnelt.
        /// </summary>
        public static string StatusGrouping_Note {
            get {
                return ResourceManager.GetString("StatusGrouping_Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Person ähnelt.
        /// </summary>
        public static string StatusGrouping_Person {
            get {
                return ResourceManager.GetString("StatusGrouping_Person", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string StatusGrouping_StatusType {
            get {
                return ResourceManager.GetString("StatusGrouping_StatusType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status:   Druckname ähnelt.
        /// </summary>
        public static string StatusGrouping_StatusTypePrintName {
            get {
                return ResourceManager.GetString("StatusGrouping_StatusTypePrintName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine Zeichenkettenkonvertierung ähnelt.
        /// </summary>
        public static string StringConversion_None {
            get {
                return ResourceManager.GetString("StringConversion_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Akzentzeichen entfernen ähnelt.
        /// </summary>
        public static string StringConversion_RemoveDiacritics {
            get {
                return ResourceManager.GetString("StringConversion_RemoveDiacritics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leerzeichen entfernen ähnelt.
        /// </summary>
        public static string StringConversion_StripSpaces {
            get {
                return ResourceManager.GetString("StringConversion_StripSpaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In Kleinbuchstaben konvertieren ähnelt.
        /// </summary>
        public static string StringConversion_ToLower {
            get {
                return ResourceManager.GetString("StringConversion_ToLower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In Großbuchstaben konvertiere ähnelt.
        /// </summary>
        public static string StringConversion_ToUpper {
            get {
                return ResourceManager.GetString("StringConversion_ToUpper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mehrzwecke ähnelt.
        /// </summary>
        public static string SubCategories {
            get {
                return ResourceManager.GetString("SubCategories", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgabestil ähnelt.
        /// </summary>
        public static string SubscriptionConvererFieldInnerSettings_OutputStyle {
            get {
                return ResourceManager.GetString("SubscriptionConvererFieldInnerSettings_OutputStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freier Verkauf wenn Leer ähnelt.
        /// </summary>
        public static string SubscriptionOutputStyle_FreeSaleIfEmpty {
            get {
                return ResourceManager.GetString("SubscriptionOutputStyle_FreeSaleIfEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abonnement und freier Verkauf ähnelt.
        /// </summary>
        public static string SubscriptionOutputStyle_SubscriptionAndFreeSale {
            get {
                return ResourceManager.GetString("SubscriptionOutputStyle_SubscriptionAndFreeSale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abonnement oder leer ähnelt.
        /// </summary>
        public static string SubscriptionOutputStyle_SubscriptionOrEmpty {
            get {
                return ResourceManager.GetString("SubscriptionOutputStyle_SubscriptionOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die und ähnelt.
        /// </summary>
        public static string Subscriptions_And {
            get {
                return ResourceManager.GetString("Subscriptions_And", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die normale Vorstellung ind Mini _Abo (aktuelle Vorstellung) und (aktuelle Situation) ähnelt.
        /// </summary>
        public static string SubscriptionsConverterField_Description {
            get {
                return ResourceManager.GetString("SubscriptionsConverterField_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freier Verkauf ähnelt.
        /// </summary>
        public static string SubscriptionsConverterField_FreeSaleText {
            get {
                return ResourceManager.GetString("SubscriptionsConverterField_FreeSaleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestellung ähnelt.
        /// </summary>
        public static string SumItemToolTipSettings_ToolTipTitle {
            get {
                return ResourceManager.GetString("SumItemToolTipSettings_ToolTipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Merkmalname ähnelt.
        /// </summary>
        public static string SupplementaryDataConverter_NameDescription {
            get {
                return ResourceManager.GetString("SupplementaryDataConverter_NameDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Merkmalwert ähnelt.
        /// </summary>
        public static string SupplementaryDataConverter_ValueDescription {
            get {
                return ResourceManager.GetString("SupplementaryDataConverter_ValueDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Merkmalstypen ähnelt.
        /// </summary>
        public static string SupplementaryDataTypes_Caption {
            get {
                return ResourceManager.GetString("SupplementaryDataTypes_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hintergrundfarbe abwechselnd im Terminplan ähnelt.
        /// </summary>
        public static string SystemColorType_AlternateBackColor {
            get {
                return ResourceManager.GetString("SystemColorType_AlternateBackColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hintergrundfarbe abwechselnd im Terminplan (Druck) ähnelt.
        /// </summary>
        public static string SystemColorType_AlternateBackColorPrint {
            get {
                return ResourceManager.GetString("SystemColorType_AlternateBackColorPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopfzeile im Ausdruck ähnelt.
        /// </summary>
        public static string SystemColorType_GroupHeaderPrint {
            get {
                return ResourceManager.GetString("SystemColorType_GroupHeaderPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeilenkopfhintergrund im Terminplan ähnelt.
        /// </summary>
        public static string SystemColorType_HeaderBackColor {
            get {
                return ResourceManager.GetString("SystemColorType_HeaderBackColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hintergrundfarbe Feiertag ähnelt.
        /// </summary>
        public static string SystemColorType_Holiday {
            get {
                return ResourceManager.GetString("SystemColorType_Holiday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hintergrundfarbe Feiertag (Druck) ähnelt.
        /// </summary>
        public static string SystemColorType_HolidayPrint {
            get {
                return ResourceManager.GetString("SystemColorType_HolidayPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hintergrundfarbe Sonnabend ähnelt.
        /// </summary>
        public static string SystemColorType_Saturday {
            get {
                return ResourceManager.GetString("SystemColorType_Saturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ferienfarbe im Terminplan ähnelt.
        /// </summary>
        public static string SystemColorType_SchoolHolidaysBackColor {
            get {
                return ResourceManager.GetString("SystemColorType_SchoolHolidaysBackColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ferienfarbe im Terminplan (Druck) ähnelt.
        /// </summary>
        public static string SystemColorType_SchoolHolidaysBackColorPrint {
            get {
                return ResourceManager.GetString("SystemColorType_SchoolHolidaysBackColorPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hintergrundfarbe Sonntag ähnelt.
        /// </summary>
        public static string SystemColorType_Sunday {
            get {
                return ResourceManager.GetString("SystemColorType_Sunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hintergrundfarbe Sonntag (Druck) ähnelt.
        /// </summary>
        public static string SystemColorType_SundayPrint {
            get {
                return ResourceManager.GetString("SystemColorType_SundayPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hintergrundfarbe des heutigen Tages im Terminplan ähnelt.
        /// </summary>
        public static string SystemColorType_TodayBackColor {
            get {
                return ResourceManager.GetString("SystemColorType_TodayBackColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tarifname ähnelt.
        /// </summary>
        public static string TariffConverter_NameDescription {
            get {
                return ResourceManager.GetString("TariffConverter_NameDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufgabenbereiche ähnelt.
        /// </summary>
        public static string TaskAreas_Caption {
            get {
                return ResourceManager.GetString("TaskAreas_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufgabenbereiche ähnelt.
        /// </summary>
        public static string TaskTypeArea_Caption {
            get {
                return ResourceManager.GetString("TaskTypeArea_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abteilungen, die verwendet werden, um die To-Do-Liste zu erstellen. ähnelt.
        /// </summary>
        public static string TechnicalTaskListConverterFieldInnerSettings_DepartmentIds_Description {
            get {
                return ResourceManager.GetString("TechnicalTaskListConverterFieldInnerSettings_DepartmentIds_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abteilungen ähnelt.
        /// </summary>
        public static string TechnicalTaskListConverterFieldInnerSettings_DepartmentIds_DisplayName {
            get {
                return ResourceManager.GetString("TechnicalTaskListConverterFieldInnerSettings_DepartmentIds_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konvertierte Vorlagen: {0} ähnelt.
        /// </summary>
        public static string TemplateAttachmentConverter_SummaryConverted {
            get {
                return ResourceManager.GetString("TemplateAttachmentConverter_SummaryConverted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht konvertierte eingebettete Vorlagen: {0} ähnelt.
        /// </summary>
        public static string TemplateAttachmentConverter_SummaryNotConverted {
            get {
                return ResourceManager.GetString("TemplateAttachmentConverter_SummaryNotConverted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenquelle für die Ermittlung des Raumbedarfs ähnelt.
        /// </summary>
        public static string TemplateParameterEditorDialog_GridColumnCaption_ActivityType {
            get {
                return ResourceManager.GetString("TemplateParameterEditorDialog_GridColumnCaption_ActivityType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Letzte ähnelt.
        /// </summary>
        public static string TemplateParameterEditorDialog_GridColumnCaption_FirstOrLast {
            get {
                return ResourceManager.GetString("TemplateParameterEditorDialog_GridColumnCaption_FirstOrLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Vorlage existiert nicht mehr! Trotzdem Daten exportieren? ähnelt.
        /// </summary>
        public static string TemplatePathNotFountQuestion {
            get {
                return ResourceManager.GetString("TemplatePathNotFountQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Zugehörigkeit des Stundenkontos ähnelt.
        /// </summary>
        public static string TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_fromtimeaccount_Description {
            get {
                return ResourceManager.GetString("TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_fromtimeaccount_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Notiz ähnelt.
        /// </summary>
        public static string TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_Note_Description {
            get {
                return ResourceManager.GetString("TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_Note_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sortierung ähnelt.
        /// </summary>
        public static string TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_sort_Description {
            get {
                return ResourceManager.GetString("TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_sort_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name des Zeitkontos ähnelt.
        /// </summary>
        public static string TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_timeaccountname_Description {
            get {
                return ResourceManager.GetString("TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_timeaccountname_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zu stundenkonto ähnelt.
        /// </summary>
        public static string TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_ToTimeAccount_Description {
            get {
                return ResourceManager.GetString("TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_ToTimeAccount_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wert (dezimale Stunden) ähnelt.
        /// </summary>
        public static string TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_value_Description {
            get {
                return ResourceManager.GetString("TimeAccountMonthValueConverter_TimeAccountMonthValueConverter_value_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgabestil ähnelt.
        /// </summary>
        public static string TimeRangeConverterFieldInnerSetting_OutputStyle {
            get {
                return ResourceManager.GetString("TimeRangeConverterFieldInnerSetting_OutputStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startzeit ähnelt.
        /// </summary>
        public static string TimeRangeConverterFieldInnerSetting_StartFilterTime {
            get {
                return ResourceManager.GetString("TimeRangeConverterFieldInnerSetting_StartFilterTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Zeit &lt;Umschalttaste W&gt;&lt;tt&gt;&lt;Umschalttaste L&gt;&lt;ttt&gt; filtrieren. ähnelt.
        /// </summary>
        public static string TimeRangeConverterFieldInnerSetting_StartFilterTime_Description {
            get {
                return ResourceManager.GetString("TimeRangeConverterFieldInnerSetting_StartFilterTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitformat ähnelt.
        /// </summary>
        public static string TimeRangeConverterFieldInnerSetting_TimeFormat {
            get {
                return ResourceManager.GetString("TimeRangeConverterFieldInnerSetting_TimeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitformat ähnelt.
        /// </summary>
        public static string TimeRangeConverterFieldInnerSetting_TimeFormat_Description {
            get {
                return ResourceManager.GetString("TimeRangeConverterFieldInnerSetting_TimeFormat_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stunden: Minuten ähnelt.
        /// </summary>
        public static string TimeRangeConverterFieldOutputStyle_DurationHours {
            get {
                return ResourceManager.GetString("TimeRangeConverterFieldOutputStyle_DurationHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Minuten ähnelt.
        /// </summary>
        public static string TimeRangeConverterFieldOutputStyle_DurationMinutes {
            get {
                return ResourceManager.GetString("TimeRangeConverterFieldOutputStyle_DurationMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitraum ähnelt.
        /// </summary>
        public static string TimeRangeConverterFieldOutputStyle_Period {
            get {
                return ResourceManager.GetString("TimeRangeConverterFieldOutputStyle_Period", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PersNO ähnelt.
        /// </summary>
        public static string ToolTipTools_CreateContractToolTip_ab {
            get {
                return ResourceManager.GetString("ToolTipTools_CreateContractToolTip_ab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vertragsende ähnelt.
        /// </summary>
        public static string ToolTipTools_CreateContractToolTip_bis {
            get {
                return ResourceManager.GetString("ToolTipTools_CreateContractToolTip_bis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktive Verträge ähnelt.
        /// </summary>
        public static string ToolTipTools_CreateContractToolTip_Contracts {
            get {
                return ResourceManager.GetString("ToolTipTools_CreateContractToolTip_Contracts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vertragslaufzeit ähnelt.
        /// </summary>
        public static string ToolTipTools_CreateContractToolTip_Laufzeit {
            get {
                return ResourceManager.GetString("ToolTipTools_CreateContractToolTip_Laufzeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dienstausweis-Nr. ähnelt.
        /// </summary>
        public static string ToolTipTools_CreateContractToolTip_PersonalNo {
            get {
                return ResourceManager.GetString("ToolTipTools_CreateContractToolTip_PersonalNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vertragsstelle ähnelt.
        /// </summary>
        public static string ToolTipTools_CreateContractToolTip_Position {
            get {
                return ResourceManager.GetString("ToolTipTools_CreateContractToolTip_Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vertragsbereich ähnelt.
        /// </summary>
        public static string ToolTipTools_CreateContractToolTip_Produktion_ {
            get {
                return ResourceManager.GetString("ToolTipTools_CreateContractToolTip_Produktion_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rapport ähnelt.
        /// </summary>
        public static string ToolTipTools_CreateContractToolTip_Rapport {
            get {
                return ResourceManager.GetString("ToolTipTools_CreateContractToolTip_Rapport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die unbefristet ähnelt.
        /// </summary>
        public static string ToolTipTools_CreateContractToolTip_unbefristet {
            get {
                return ResourceManager.GetString("ToolTipTools_CreateContractToolTip_unbefristet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abo ähnelt.
        /// </summary>
        public static string ToolTipTools_GetActivityToolTipText_Abos {
            get {
                return ResourceManager.GetString("ToolTipTools_GetActivityToolTipText_Abos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bühnenbild ähnelt.
        /// </summary>
        public static string ToolTipTools_GetActivityToolTipText_Bühne {
            get {
                return ResourceManager.GetString("ToolTipTools_GetActivityToolTipText_Bühne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        public static string ToolTipTools_GetActivityToolTipText_Date {
            get {
                return ResourceManager.GetString("ToolTipTools_GetActivityToolTipText_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string ToolTipTools_GetActivityToolTipText_Status {
            get {
                return ResourceManager.GetString("ToolTipTools_GetActivityToolTipText_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Titel ähnelt.
        /// </summary>
        public static string ToolTipTools_GetActivityToolTipText_Title {
            get {
                return ResourceManager.GetString("ToolTipTools_GetActivityToolTipText_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Typ ähnelt.
        /// </summary>
        public static string ToolTipTools_GetActivityToolTipText_Typ {
            get {
                return ResourceManager.GetString("ToolTipTools_GetActivityToolTipText_Typ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Uhrzeit ähnelt.
        /// </summary>
        public static string ToolTipTools_GetActivityToolTipText_Uhrzeit {
            get {
                return ResourceManager.GetString("ToolTipTools_GetActivityToolTipText_Uhrzeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Variante ähnelt.
        /// </summary>
        public static string ToolTipTools_GetActivityToolTipText_Variante {
            get {
                return ResourceManager.GetString("ToolTipTools_GetActivityToolTipText_Variante", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Qualifikationen der Person ähnelt.
        /// </summary>
        public static string ToolTipTools_GetContractToolTipText_Qualifikationen_der_Person {
            get {
                return ResourceManager.GetString("ToolTipTools_GetContractToolTipText_Qualifikationen_der_Person", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rolle und Produktion ähnelt.
        /// </summary>
        public static string ToolTipTools_GetContractToolTipText_RoleProduction {
            get {
                return ResourceManager.GetString("ToolTipTools_GetContractToolTipText_RoleProduction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vertragliche Qualifikationen ähnelt.
        /// </summary>
        public static string ToolTipTools_GetContractToolTipText_Vertragl__Qualifikationen {
            get {
                return ResourceManager.GetString("ToolTipTools_GetContractToolTipText_Vertragl__Qualifikationen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die benötigte Qualifikationen ähnelt.
        /// </summary>
        public static string ToolTipTools_GetRoleToolTipText_benötigte_Qualifikationen {
            get {
                return ResourceManager.GetString("ToolTipTools_GetRoleToolTipText_benötigte_Qualifikationen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bereich ähnelt.
        /// </summary>
        public static string ToolTipTools_GetRoleToolTipText_Bereich {
            get {
                return ResourceManager.GetString("ToolTipTools_GetRoleToolTipText_Bereich", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string ToolTipTools_GetRoleToolTipText_Name {
            get {
                return ResourceManager.GetString("ToolTipTools_GetRoleToolTipText_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Produktion ähnelt.
        /// </summary>
        public static string ToolTipTools_GetRoleToolTipText_Produktion {
            get {
                return ResourceManager.GetString("ToolTipTools_GetRoleToolTipText_Produktion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesamthonorar ähnelt.
        /// </summary>
        public static string TotalFeeConverterField_Description {
            get {
                return ResourceManager.GetString("TotalFeeConverterField_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesamthonorar ähnelt.
        /// </summary>
        public static string TotalFeeEngagementConverterField_Description_TotalFee {
            get {
                return ResourceManager.GetString("TotalFeeEngagementConverterField_Description_TotalFee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Erstelldatum ähnelt.
        /// </summary>
        public static string TourConverter_CreateDate_Description {
            get {
                return ResourceManager.GetString("TourConverter_CreateDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Beschreibung ähnelt.
        /// </summary>
        public static string TourConverter_Description_Description {
            get {
                return ResourceManager.GetString("TourConverter_Description_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ende ähnelt.
        /// </summary>
        public static string TourConverter_End_Description {
            get {
                return ResourceManager.GetString("TourConverter_End_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Enddatum ähnelt.
        /// </summary>
        public static string TourConverter_EndDate_Description {
            get {
                return ResourceManager.GetString("TourConverter_EndDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Endzeit ähnelt.
        /// </summary>
        public static string TourConverter_EndTime_Description {
            get {
                return ResourceManager.GetString("TourConverter_EndTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Endzeitstatus ähnelt.
        /// </summary>
        public static string TourConverter_HasEndTime_Description {
            get {
                return ResourceManager.GetString("TourConverter_HasEndTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Startzeitstatus ähnelt.
        /// </summary>
        public static string TourConverter_HasStartTime_Description {
            get {
                return ResourceManager.GetString("TourConverter_HasStartTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-ID ähnelt.
        /// </summary>
        public static string TourConverter_InternalId_Description {
            get {
                return ResourceManager.GetString("TourConverter_InternalId_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Hinweis ähnelt.
        /// </summary>
        public static string TourConverter_Note_Description {
            get {
                return ResourceManager.GetString("TourConverter_Note_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Zeitraum ähnelt.
        /// </summary>
        public static string TourConverter_Period_Description {
            get {
                return ResourceManager.GetString("TourConverter_Period_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anfang ähnelt.
        /// </summary>
        public static string TourConverter_Start_Description {
            get {
                return ResourceManager.GetString("TourConverter_Start_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Anfangsdatum ähnelt.
        /// </summary>
        public static string TourConverter_StartDate_Description {
            get {
                return ResourceManager.GetString("TourConverter_StartDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Startzeit ähnelt.
        /// </summary>
        public static string TourConverter_StartTime_Description {
            get {
                return ResourceManager.GetString("TourConverter_StartTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Status ähnelt.
        /// </summary>
        public static string TourConverter_Status_Description {
            get {
                return ResourceManager.GetString("TourConverter_Status_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Titel ähnelt.
        /// </summary>
        public static string TourConverter_Title_Description {
            get {
                return ResourceManager.GetString("TourConverter_Title_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Anwender ähnelt.
        /// </summary>
        public static string TourConverter_UserName_Description {
            get {
                return ResourceManager.GetString("TourConverter_UserName_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kostenbeschreibung ähnelt.
        /// </summary>
        public static string TourCostConverter_Description_Description {
            get {
                return ResourceManager.GetString("TourCostConverter_Description_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kostenwert  ähnelt.
        /// </summary>
        public static string TourCostConverter_Value_Description {
            get {
                return ResourceManager.GetString("TourCostConverter_Value_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endzeit des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_End_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_End_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enddatum des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_EndDate_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_EndDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endzeit des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_EndTime_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_EndTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enddatum des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_HasEndData_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_HasEndData_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status Endzeit des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_HasEndTime_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_HasEndTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startdatumstatus des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_HasStartDate_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_HasStartDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status Startzeit des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_HasStartTime_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_HasStartTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinweis zum Teilnehmer ähnelt.
        /// </summary>
        public static string TourMemberConverter_Note_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_Note_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitraum des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_Period_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_Period_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anfang ähnelt.
        /// </summary>
        public static string TourMemberConverter_Start_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_Start_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startdatum des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_StartDate_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_StartDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startzeit des Teilnehmers ähnelt.
        /// </summary>
        public static string TourMemberConverter_StartTime_Description {
            get {
                return ResourceManager.GetString("TourMemberConverter_StartTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundreisen-Beschreibung ähnelt.
        /// </summary>
        public static string TravelConverter_Description_Description {
            get {
                return ResourceManager.GetString("TravelConverter_Description_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesamt-Journeys ähnelt.
        /// </summary>
        public static string TravelConverter_HasAnyJourneyTravelSteps_Description {
            get {
                return ResourceManager.GetString("TravelConverter_HasAnyJourneyTravelSteps_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesamt Übernachtungen ähnelt.
        /// </summary>
        public static string TravelConverter_HasAnyOvernightStayTravelSteps_Description {
            get {
                return ResourceManager.GetString("TravelConverter_HasAnyOvernightStayTravelSteps_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hinweis zur Rundreise ähnelt.
        /// </summary>
        public static string TravelConverter_Note_Description {
            get {
                return ResourceManager.GetString("TravelConverter_Note_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reiseschritte ähnelt.
        /// </summary>
        public static string TravelConverter_TravelSteps_Description {
            get {
                return ResourceManager.GetString("TravelConverter_TravelSteps_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Buchung einer Reise ähnelt.
        /// </summary>
        public static string TravelStepConverter_BookingName_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_BookingName_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Buchungsnummer einer Reise ähnelt.
        /// </summary>
        public static string TravelStepConverter_BookingNumber_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_BookingNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Buchungsstatus einer Reise ähnelt.
        /// </summary>
        public static string TravelStepConverter_BookingStatus_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_BookingStatus_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kosten ähnelt.
        /// </summary>
        public static string TravelStepConverter_Costs_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_Costs_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wegstation-Ziel ähnelt.
        /// </summary>
        public static string TravelStepConverter_Destination_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_Destination_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wegstation-Abschluss ähnelt.
        /// </summary>
        public static string TravelStepConverter_End_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_End_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reisen-Schritte-Enddatum ähnelt.
        /// </summary>
        public static string TravelStepConverter_EndDate_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_EndDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ende der Reisestationzeit ähnelt.
        /// </summary>
        public static string TravelStepConverter_EndTime_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_EndTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wegstationsflug-Zugnummer ähnelt.
        /// </summary>
        public static string TravelStepConverter_FlightTrainNumber_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_FlightTrainNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wegstation-Starten ähnelt.
        /// </summary>
        public static string TravelStepConverter_From_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_From_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Voll bezahlt (mit Standardreisevariante) ähnelt.
        /// </summary>
        public static string TravelStepConverter_IsPaidByTraveler {
            get {
                return ResourceManager.GetString("TravelStepConverter_IsPaidByTraveler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Notiz der Wegstation ähnelt.
        /// </summary>
        public static string TravelStepConverter_Notes_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_Notes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reisenanordnung ähnelt.
        /// </summary>
        public static string TravelStepConverter_Sort_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_Sort_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wegstation-Anfang ähnelt.
        /// </summary>
        public static string TravelStepConverter_Start_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_Start_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reisen-Schritte-Startdatum ähnelt.
        /// </summary>
        public static string TravelStepConverter_StartDate_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_StartDate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reisestationsstartzeit ähnelt.
        /// </summary>
        public static string TravelStepConverter_StartTime_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_StartTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status bezahlt durch Reisender ähnelt.
        /// </summary>
        public static string TravelStepConverter_StatusOfIsPaidByTraveler_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_StatusOfIsPaidByTraveler_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fahrkartennummer ähnelt.
        /// </summary>
        public static string TravelStepConverter_TicketNumber_Description {
            get {
                return ResourceManager.GetString("TravelStepConverter_TicketNumber_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reisestationstyp in Reise ähnelt.
        /// </summary>
        public static string TravelStepListConverterField_DefaultDescription {
            get {
                return ResourceManager.GetString("TravelStepListConverterField_DefaultDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wegstation-Typ ähnelt.
        /// </summary>
        public static string TravelStepsConverterFieldInnerSettings_StepTypeIds {
            get {
                return ResourceManager.GetString("TravelStepsConverterFieldInnerSettings_StepTypeIds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Buchungsstatus ähnelt.
        /// </summary>
        public static string TravelStepsConverterFieldInnerSettings_TravelBookingStatus {
            get {
                return ResourceManager.GetString("TravelStepsConverterFieldInnerSettings_TravelBookingStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reise-Schritt-Reise ähnelt.
        /// </summary>
        public static string TravelStepTypeConverter_IsJourney_Description {
            get {
                return ResourceManager.GetString("TravelStepTypeConverter_IsJourney_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reise-Schritt-Übernachtung ähnelt.
        /// </summary>
        public static string TravelStepTypeConverter_IsJourneyIsOvernightStay_Description {
            get {
                return ResourceManager.GetString("TravelStepTypeConverter_IsJourneyIsOvernightStay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Typname ähnelt.
        /// </summary>
        public static string TravelStepTypeConverter_Name_Description {
            get {
                return ResourceManager.GetString("TravelStepTypeConverter_Name_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Metallbasiert ähnelt.
        /// </summary>
        public static string TsPlaningMode_Balanced {
            get {
                return ResourceManager.GetString("TsPlaningMode_Balanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximum ähnelt.
        /// </summary>
        public static string TsPlaningMode_Maximum {
            get {
                return ResourceManager.GetString("TsPlaningMode_Maximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Minimum ähnelt.
        /// </summary>
        public static string TsPlaningMode_Minimum {
            get {
                return ResourceManager.GetString("TsPlaningMode_Minimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kein Plan ähnelt.
        /// </summary>
        public static string TsPlaningMode_NoPlan {
            get {
                return ResourceManager.GetString("TsPlaningMode_NoPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Typ ähnelt.
        /// </summary>
        public static string Type_AttributeName {
            get {
                return ResourceManager.GetString("Type_AttributeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle verfügbaren Wechselkurse wurden von https://exchangeratesapi.io aktualisiert. ähnelt.
        /// </summary>
        public static string UpdateExchangeRatesCommand_RaiseInfoMessage {
            get {
                return ResourceManager.GetString("UpdateExchangeRatesCommand_RaiseInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Benutzername ähnelt.
        /// </summary>
        public static string UserConverter_UsernameDescription {
            get {
                return ResourceManager.GetString("UserConverter_UsernameDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ein Fehler trat auf während der Änderung des Passworts. ähnelt.
        /// </summary>
        public static string UserManager_ChangePasswordInternal_ErrorChangingPassword {
            get {
                return ResourceManager.GetString("UserManager_ChangePasswordInternal_ErrorChangingPassword", resourceCulture);
            }
        }
    }
}
