namespace Jalbeno.Core.Properties {
    public partial class Resources {
        
        public static string EMailAccountType_PrivateOnly {
            get {
                return ResourceManager.GetString("EMailAccountType_PrivateOnly", resourceCulture);
            }
        }
        
        public static string EMailAccountType_SortNumber {
            get {
                return ResourceManager.GetString("EMailAccountType_SortNumber", resourceCulture);
            }
        }
        
        public static string EMailReason_ActivityMailMailinglist {
            get {
                return ResourceManager.GetString("EMailReason_ActivityMailMailinglist", resourceCulture);
            }
        }
        
        public static string EMailReason_DutyRosterPrintReceiver {
            get {
                return ResourceManager.GetString("EMailReason_DutyRosterPrintReceiver", resourceCulture);
            }
        }
        
        public static string EMailReason_DutyRosterReceiver {
            get {
                return ResourceManager.GetString("EMailReason_DutyRosterReceiver", resourceCulture);
            }
        }
        
        public static string EMailReason_DutyRosterReleaseHeadOfDepartment {
            get {
                return ResourceManager.GetString("EMailReason_DutyRosterReleaseHeadOfDepartment", resourceCulture);
            }
        }
        
        public static string EMailReason_DutyRosterReleaseMailingList {
            get {
                return ResourceManager.GetString("EMailReason_DutyRosterReleaseMailingList", resourceCulture);
            }
        }
        
        public static string EMailReason_ProductionMailingList {
            get {
                return ResourceManager.GetString("EMailReason_ProductionMailingList", resourceCulture);
            }
        }
        
        public static string EMailReason_RapportReceiver {
            get {
                return ResourceManager.GetString("EMailReason_RapportReceiver", resourceCulture);
            }
        }
        
        public static string EMailSalutationFemaleMale {
            get {
                return ResourceManager.GetString("EMailSalutationFemaleMale", resourceCulture);
            }
        }
        
        public static string EMailTransport_Automatic {
            get {
                return ResourceManager.GetString("EMailTransport_Automatic", resourceCulture);
            }
        }
        
        public static string EMailTransport_MailClient {
            get {
                return ResourceManager.GetString("EMailTransport_MailClient", resourceCulture);
            }
        }
        
        public static string EMailTransport_Smtp {
            get {
                return ResourceManager.GetString("EMailTransport_Smtp", resourceCulture);
            }
        }
        
        public static string EmptyTemplate_Name {
            get {
                return ResourceManager.GetString("EmptyTemplate_Name", resourceCulture);
            }
        }
        
        public static string EnumValueParameter_Format_Description {
            get {
                return ResourceManager.GetString("EnumValueParameter_Format_Description", resourceCulture);
            }
        }
        
        public static string ExceptionMessageDialog_CancelButtonText {
            get {
                return ResourceManager.GetString("ExceptionMessageDialog_CancelButtonText", resourceCulture);
            }
        }
        
        public static string ExceptionMessageDialog_IgnoreButtonText {
            get {
                return ResourceManager.GetString("ExceptionMessageDialog_IgnoreButtonText", resourceCulture);
            }
        }
        
        public static string ExceptionMessageDialog_OkButtonText {
            get {
                return ResourceManager.GetString("ExceptionMessageDialog_OkButtonText", resourceCulture);
            }
        }
        
        public static string ExceptionMessageDialog_QuiteProgramButtonText {
            get {
                return ResourceManager.GetString("ExceptionMessageDialog_QuiteProgramButtonText", resourceCulture);
            }
        }
        
        public static string ExceptionReportDialog_TechnicalDetailsModeDialogCaption {
            get {
                return ResourceManager.GetString("ExceptionReportDialog_TechnicalDetailsModeDialogCaption", resourceCulture);
            }
        }
        
        public static string ExportConverterFieldsCommand_ExportHeaderText {
            get {
                return ResourceManager.GetString("ExportConverterFieldsCommand_ExportHeaderText", resourceCulture);
            }
        }
        
        public static string FeatureStatus_Activated_Name {
            get {
                return ResourceManager.GetString("FeatureStatus_Activated_Name", resourceCulture);
            }
        }
        
        public static string FeatureStatus_Deactivated_Name {
            get {
                return ResourceManager.GetString("FeatureStatus_Deactivated_Name", resourceCulture);
            }
        }
        
        public static string FeatureStatus_DefaultActivated_Name {
            get {
                return ResourceManager.GetString("FeatureStatus_DefaultActivated_Name", resourceCulture);
            }
        }
        
        public static string FeatureStatus_DefaultDeactivated_Name {
            get {
                return ResourceManager.GetString("FeatureStatus_DefaultDeactivated_Name", resourceCulture);
            }
        }
        
        public static string FeatureStatus_InheritedActivated_Name {
            get {
                return ResourceManager.GetString("FeatureStatus_InheritedActivated_Name", resourceCulture);
            }
        }
        
        public static string FeatureStatus_InheritedDeactivated_Name {
            get {
                return ResourceManager.GetString("FeatureStatus_InheritedDeactivated_Name", resourceCulture);
            }
        }
        
        public static string FeatureStatus_JalbenoDefault_Name {
            get {
                return ResourceManager.GetString("FeatureStatus_JalbenoDefault_Name", resourceCulture);
            }
        }
        
        public static string FeeValuePart_Agency {
            get {
                return ResourceManager.GetString("FeeValuePart_Agency", resourceCulture);
            }
        }
        
        public static string FeeValuePart_AgencyTax {
            get {
                return ResourceManager.GetString("FeeValuePart_AgencyTax", resourceCulture);
            }
        }
        
        public static string FeeValuePart_All {
            get {
                return ResourceManager.GetString("FeeValuePart_All", resourceCulture);
            }
        }
        
        public static string FeeValuePart_Dues {
            get {
                return ResourceManager.GetString("FeeValuePart_Dues", resourceCulture);
            }
        }
        
        public static string FeeValuePart_Tax {
            get {
                return ResourceManager.GetString("FeeValuePart_Tax", resourceCulture);
            }
        }
        
        public static string FeeValuePart_Value {
            get {
                return ResourceManager.GetString("FeeValuePart_Value", resourceCulture);
            }
        }
        
        public static string FileAction_DeleteFile {
            get {
                return ResourceManager.GetString("FileAction_DeleteFile", resourceCulture);
            }
        }
        
        public static string FileAction_MoveFile {
            get {
                return ResourceManager.GetString("FileAction_MoveFile", resourceCulture);
            }
        }
        
        public static string FileAction_Nothing {
            get {
                return ResourceManager.GetString("FileAction_Nothing", resourceCulture);
            }
        }
        
        public static string FileEncoding_Default {
            get {
                return ResourceManager.GetString("FileEncoding_Default", resourceCulture);
            }
        }
        
        public static string FileEncoding_Utf8 {
            get {
                return ResourceManager.GetString("FileEncoding_Utf8", resourceCulture);
            }
        }
        
        public static string FileService_AllFilesFileFilter {
            get {
                return ResourceManager.GetString("FileService_AllFilesFileFilter", resourceCulture);
            }
        }
        
        public static string FileService_OpenFailedDefaultMessage {
            get {
                return ResourceManager.GetString("FileService_OpenFailedDefaultMessage", resourceCulture);
            }
        }
        
        public static string FileService_OpenFileDialogTitle {
            get {
                return ResourceManager.GetString("FileService_OpenFileDialogTitle", resourceCulture);
            }
        }
        
        public static string FileService_SaveFailedDefaultMessage {
            get {
                return ResourceManager.GetString("FileService_SaveFailedDefaultMessage", resourceCulture);
            }
        }
        
        public static string FileService_SaveFileFailedMessage {
            get {
                return ResourceManager.GetString("FileService_SaveFileFailedMessage", resourceCulture);
            }
        }
        
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        public static string Format_Name {
            get {
                return ResourceManager.GetString("Format_Name", resourceCulture);
            }
        }
        
        public static string frmAddOrchestraTask_RoleRequired {
            get {
                return ResourceManager.GetString("frmAddOrchestraTask_RoleRequired", resourceCulture);
            }
        }
        
        public static string frmAddUser_Message_No_UPN {
            get {
                return ResourceManager.GetString("frmAddUser_Message_No_UPN", resourceCulture);
            }
        }
        
        public static string frmConverterFieldSettingsView_ColumnSort_Caption {
            get {
                return ResourceManager.GetString("frmConverterFieldSettingsView_ColumnSort_Caption", resourceCulture);
            }
        }
        
        public static string frmConverterFieldSettingView_ColumnAlwaysShow_Caption {
            get {
                return ResourceManager.GetString("frmConverterFieldSettingView_ColumnAlwaysShow_Caption", resourceCulture);
            }
        }
        
        public static string frmConverterFieldSettingView_ColumnOutputFormat_Caption {
            get {
                return ResourceManager.GetString("frmConverterFieldSettingView_ColumnOutputFormat_Caption", resourceCulture);
            }
        }
        
        public static string frmConverterFieldSettingView_ColumnOutputPath_Caption {
            get {
                return ResourceManager.GetString("frmConverterFieldSettingView_ColumnOutputPath_Caption", resourceCulture);
            }
        }
        
        public static string frmNewPlan_ValidateNameAndHeader_NameIsEmpty {
            get {
                return ResourceManager.GetString("frmNewPlan_ValidateNameAndHeader_NameIsEmpty", resourceCulture);
            }
        }
        
        public static string frmTaskWithoutTemplate_frmTaskWithoutTemplate_NoWorkAreaWarning_Text {
            get {
                return ResourceManager.GetString("frmTaskWithoutTemplate_frmTaskWithoutTemplate_NoWorkAreaWarning_Text", resourceCulture);
            }
        }
        
        public static string frmTaskWithoutTemplate_NoWorkAreaGroupSelected {
            get {
                return ResourceManager.GetString("frmTaskWithoutTemplate_NoWorkAreaGroupSelected", resourceCulture);
            }
        }
        
        public static string FullnameColumnHeader {
            get {
                return ResourceManager.GetString("FullnameColumnHeader", resourceCulture);
            }
        }
        
        public static string genreCaption {
            get {
                return ResourceManager.GetString("genreCaption", resourceCulture);
            }
        }
        
        public static string GenreOutputListStringFormat {
            get {
                return ResourceManager.GetString("GenreOutputListStringFormat", resourceCulture);
            }
        }
        
        public static string GenreUIEditor_Caption {
            get {
                return ResourceManager.GetString("GenreUIEditor_Caption", resourceCulture);
            }
        }
        
        public static string GroupHeaderFormat_Description {
            get {
                return ResourceManager.GetString("GroupHeaderFormat_Description", resourceCulture);
            }
        }
        
        public static string GroupHeaderFormat_DisplayName {
            get {
                return ResourceManager.GetString("GroupHeaderFormat_DisplayName", resourceCulture);
            }
        }
        
        public static string Grouping {
            get {
                return ResourceManager.GetString("Grouping", resourceCulture);
            }
        }
        
        public static string GroupSeperator_DisplayName {
            get {
                return ResourceManager.GetString("GroupSeperator_DisplayName", resourceCulture);
            }
        }
        
        public static string GuestFilter_Caption {
            get {
                return ResourceManager.GetString("GuestFilter_Caption", resourceCulture);
            }
        }
        
        public static string GuestsInCapitalLettersSetting_Caption {
            get {
                return ResourceManager.GetString("GuestsInCapitalLettersSetting_Caption", resourceCulture);
            }
        }
        
        public static string GuestsInCapitalLettersSetting_CategoryCaption {
            get {
                return ResourceManager.GetString("GuestsInCapitalLettersSetting_CategoryCaption", resourceCulture);
            }
        }
        
        public static string HistoryCastConverter_NewPersonEmptyText {
            get {
                return ResourceManager.GetString("HistoryCastConverter_NewPersonEmptyText", resourceCulture);
            }
        }
        
        public static string HistoryTools_ActivityOrCastChangesDetected {
            get {
                return ResourceManager.GetString("HistoryTools_ActivityOrCastChangesDetected", resourceCulture);
            }
        }
        
        public static string HistoryTools_GetEntryTypeShortName_Deleted {
            get {
                return ResourceManager.GetString("HistoryTools_GetEntryTypeShortName_Deleted", resourceCulture);
            }
        }
        
        public static string HistoryTools_GetEntryTypeShortName_Edited {
            get {
                return ResourceManager.GetString("HistoryTools_GetEntryTypeShortName_Edited", resourceCulture);
            }
        }
        
        public static string HistoryTools_GetEntryTypeShortName_Manual {
            get {
                return ResourceManager.GetString("HistoryTools_GetEntryTypeShortName_Manual", resourceCulture);
            }
        }
        
        public static string HistoryTools_GetEntryTypeShortName_New {
            get {
                return ResourceManager.GetString("HistoryTools_GetEntryTypeShortName_New", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_ImportBudgets_NotEnoughPermissions {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_ImportBudgets_NotEnoughPermissions", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_ImportBudgets_PleaseAssignMappingsForRequiredFields {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_ImportBudgets_PleaseAssignMappingsForRequiredFields", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_ImportSalaryLevelData_ImportantMappingsMissing {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_ImportSalaryLevelData_ImportantMappingsMissing", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_ImportSalaryLevelData_InvalidPeriod {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_ImportSalaryLevelData_InvalidPeriod", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_ImportSalaryLevelData_NoMatchingEntryFound {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_ImportSalaryLevelData_NoMatchingEntryFound", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_StatusText_Created {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_StatusText_Created", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_StatusText_NoName {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_StatusText_NoName", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_StatusText_Skipped {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_StatusText_Skipped", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_StatusText_Updated {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_StatusText_Updated", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_ValidateAndGetBasicData_MultipleMatchingDataFound {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_ValidateAndGetBasicData_MultipleMatchingDataFound", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_ValidateAndGetBasicData_NoMatchingDataFound {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_ValidateAndGetBasicData_NoMatchingDataFound", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_ValidateAndGetBasicData_NoValue {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_ValidateAndGetBasicData_NoValue", resourceCulture);
            }
        }
        
        public static string ImportBasicDataDialog_ValidateAndGetDouble_NoNumber {
            get {
                return ResourceManager.GetString("ImportBasicDataDialog_ValidateAndGetDouble_NoNumber", resourceCulture);
            }
        }
        
        public static string ImportDataConfigurationDialog_ColumnIsFieldOptional_Caption {
            get {
                return ResourceManager.GetString("ImportDataConfigurationDialog_ColumnIsFieldOptional_Caption", resourceCulture);
            }
        }
        
        public static string ImportDataConfigurationDialog_LookUpEditControlOnButtonClick_ImportCaption {
            get {
                return ResourceManager.GetString("ImportDataConfigurationDialog_LookUpEditControlOnButtonClick_ImportCaption", resourceCulture);
            }
        }
        
        public static string ImportDataConfigurationDialog_LookUpEditControlOnButtonClick_ImportText {
            get {
                return ResourceManager.GetString("ImportDataConfigurationDialog_LookUpEditControlOnButtonClick_ImportText", resourceCulture);
            }
        }
        
        public static string ImportSource_FileSystem {
            get {
                return ResourceManager.GetString("ImportSource_FileSystem", resourceCulture);
            }
        }
        
        public static string ImportSource_Http {
            get {
                return ResourceManager.GetString("ImportSource_Http", resourceCulture);
            }
        }
        
        public static string InvalidCertificateException_ExceptionMessage {
            get {
                return ResourceManager.GetString("InvalidCertificateException_ExceptionMessage", resourceCulture);
            }
        }
        
        public static string InvoiceConverter_InvoiceDate_Description {
            get {
                return ResourceManager.GetString("InvoiceConverter_InvoiceDate_Description", resourceCulture);
            }
        }
        
        public static string InvoiceConverter_InvoiceId_Description {
            get {
                return ResourceManager.GetString("InvoiceConverter_InvoiceId_Description", resourceCulture);
            }
        }
        
        public static string InvoiceConverter_Invoicenumber_Description {
            get {
                return ResourceManager.GetString("InvoiceConverter_Invoicenumber_Description", resourceCulture);
            }
        }
        
        public static string InvoiceConverter_Note_Description {
            get {
                return ResourceManager.GetString("InvoiceConverter_Note_Description", resourceCulture);
            }
        }
        
        public static string InvoiceConverter_RecipientAddress_Description {
            get {
                return ResourceManager.GetString("InvoiceConverter_RecipientAddress_Description", resourceCulture);
            }
        }
        
        public static string InvoiceConverter_RecipientFirstname_Description {
            get {
                return ResourceManager.GetString("InvoiceConverter_RecipientFirstname_Description", resourceCulture);
            }
        }
        
        public static string InvoiceConverter_RecipientFullname_Description {
            get {
                return ResourceManager.GetString("InvoiceConverter_RecipientFullname_Description", resourceCulture);
            }
        }
        
        public static string InvoiceConverter_RecipientKeyname_Description {
            get {
                return ResourceManager.GetString("InvoiceConverter_RecipientKeyname_Description", resourceCulture);
            }
        }
        
        public static string InvoiceConverter_RecipientLastname_Description {
            get {
                return ResourceManager.GetString("InvoiceConverter_RecipientLastname_Description", resourceCulture);
            }
        }
        
        public static string InvoiceDetailView_SetMetadataLabels_CostCenter {
            get {
                return ResourceManager.GetString("InvoiceDetailView_SetMetadataLabels_CostCenter", resourceCulture);
            }
        }
        
        public static string InvoiceSumsConverter_EndPrice_Description {
            get {
                return ResourceManager.GetString("InvoiceSumsConverter_EndPrice_Description", resourceCulture);
            }
        }
        
        public static string InvoiceSumsConverter_NettoPrice_Description {
            get {
                return ResourceManager.GetString("InvoiceSumsConverter_NettoPrice_Description", resourceCulture);
            }
        }
        
        public static string InvoiceSumsConverter_PriceWithTaxes_Description {
            get {
                return ResourceManager.GetString("InvoiceSumsConverter_PriceWithTaxes_Description", resourceCulture);
            }
        }
        
        public static string InvoiceSumsConverter_TaxesValue_Description {
            get {
                return ResourceManager.GetString("InvoiceSumsConverter_TaxesValue_Description", resourceCulture);
            }
        }
        
        public static string InvoiceSumsConverter_TaxesValueForeign_Description {
            get {
                return ResourceManager.GetString("InvoiceSumsConverter_TaxesValueForeign_Description", resourceCulture);
            }
        }
        
        public static string InvoiceSumsConverter_TaxesValueReduced_Description {
            get {
                return ResourceManager.GetString("InvoiceSumsConverter_TaxesValueReduced_Description", resourceCulture);
            }
        }
        
        public static string InvoiceSumsConverter_TaxesValueStandard_Description {
            get {
                return ResourceManager.GetString("InvoiceSumsConverter_TaxesValueStandard_Description", resourceCulture);
            }
        }
        
        public static string InvoiceSumsConverter_TotalWithoutTaxes {
            get {
                return ResourceManager.GetString("InvoiceSumsConverter_TotalWithoutTaxes", resourceCulture);
            }
        }
        
        public static string IssueDates_Always {
            get {
                return ResourceManager.GetString("IssueDates_Always", resourceCulture);
            }
        }
        
        public static string IssueDates_Never {
            get {
                return ResourceManager.GetString("IssueDates_Never", resourceCulture);
            }
        }
        
        public static string IssueDates_WhenRequired {
            get {
                return ResourceManager.GetString("IssueDates_WhenRequired", resourceCulture);
            }
        }
        
        public static string JourneyDirectionFilter_All {
            get {
                return ResourceManager.GetString("JourneyDirectionFilter_All", resourceCulture);
            }
        }
        
        public static string JourneyDirectionFilter_OutwardJourney {
            get {
                return ResourceManager.GetString("JourneyDirectionFilter_OutwardJourney", resourceCulture);
            }
        }
        
        public static string JourneyDirectionFilter_ReturnJourney {
            get {
                return ResourceManager.GetString("JourneyDirectionFilter_ReturnJourney", resourceCulture);
            }
        }
        
        public static string JourneyTimetableConverter_Departure_Description {
            get {
                return ResourceManager.GetString("JourneyTimetableConverter_Departure_Description", resourceCulture);
            }
        }
        
        public static string JourneyTimetableConverter_Direction_Description {
            get {
                return ResourceManager.GetString("JourneyTimetableConverter_Direction_Description", resourceCulture);
            }
        }
        
        public static string JourneyTimetableConverter_NumberOfPersons_Description {
            get {
                return ResourceManager.GetString("JourneyTimetableConverter_NumberOfPersons_Description", resourceCulture);
            }
        }
        
        public static string JourneyTimeTableConverterFieldInnerSettings_Direction_DisplayName {
            get {
                return ResourceManager.GetString("JourneyTimeTableConverterFieldInnerSettings_Direction_DisplayName", resourceCulture);
            }
        }
        
        public static string JourneyTimetableGroupConverter_Name_Description {
            get {
                return ResourceManager.GetString("JourneyTimetableGroupConverter_Name_Description", resourceCulture);
            }
        }
        
        public static string JourneyTimetableGroupConverter_ShortName_Description {
            get {
                return ResourceManager.GetString("JourneyTimetableGroupConverter_ShortName_Description", resourceCulture);
            }
        }
        
        public static string KnownFileType_Document {
            get {
                return ResourceManager.GetString("KnownFileType_Document", resourceCulture);
            }
        }
        
        public static string KnownFileType_Pdf {
            get {
                return ResourceManager.GetString("KnownFileType_Pdf", resourceCulture);
            }
        }
        
        public static string KnownFileType_Picture {
            get {
                return ResourceManager.GetString("KnownFileType_Picture", resourceCulture);
            }
        }
        
        public static string KnownFileType_Text {
            get {
                return ResourceManager.GetString("KnownFileType_Text", resourceCulture);
            }
        }
        
        public static string KnownFileType_Unknown {
            get {
                return ResourceManager.GetString("KnownFileType_Unknown", resourceCulture);
            }
        }
        
        public static string KnownFileType_Workbook {
            get {
                return ResourceManager.GetString("KnownFileType_Workbook", resourceCulture);
            }
        }
        
        public static string LeadingsteamConverter_LeadingsteamConverter_NameDesc {
            get {
                return ResourceManager.GetString("LeadingsteamConverter_LeadingsteamConverter_NameDesc", resourceCulture);
            }
        }
        
        public static string LeadingsteamConverter_LeadingsteamConverter_ShortNameDesc {
            get {
                return ResourceManager.GetString("LeadingsteamConverter_LeadingsteamConverter_ShortNameDesc", resourceCulture);
            }
        }
        
        public static string Leadingteam_ListDisplayName {
            get {
                return ResourceManager.GetString("Leadingteam_ListDisplayName", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_PrimaryGrouping_Description {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_PrimaryGrouping_Description", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_PrimaryGrouping_DisplayName {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_PrimaryGrouping_DisplayName", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_PrimaryGroupingFormat_Description {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_PrimaryGroupingFormat_Description", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_PrimaryGroupingFormat_DisplayName {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_PrimaryGroupingFormat_DisplayName", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_PrimaryGroupingSeparator__Description {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_PrimaryGroupingSeparator__Description", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_PrimaryGroupingSeparator_DisplayName {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_PrimaryGroupingSeparator_DisplayName", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_SecondaryGrouping_Description {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_SecondaryGrouping_Description", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_SecondaryGrouping_DisplayName {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_SecondaryGrouping_DisplayName", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_SecondaryGroupingFormat_Description {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_SecondaryGroupingFormat_Description", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_SecondaryGroupingSeparator_Description {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_SecondaryGroupingSeparator_Description", resourceCulture);
            }
        }
        
        public static string LeadingTeamConverterFieldInnerSetting_SecondaryGroupingSeparator_DisplayName {
            get {
                return ResourceManager.GetString("LeadingTeamConverterFieldInnerSetting_SecondaryGroupingSeparator_DisplayName", resourceCulture);
            }
        }
        
        public static string LicenseExpirationCheck_CallAdmin {
            get {
                return ResourceManager.GetString("LicenseExpirationCheck_CallAdmin", resourceCulture);
            }
        }
        
        public static string LicenseExpirationCheck_LicenseExpired {
            get {
                return ResourceManager.GetString("LicenseExpirationCheck_LicenseExpired", resourceCulture);
            }
        }
        
        public static string LicenseExpirationCheck_LicenseSoonExpired {
            get {
                return ResourceManager.GetString("LicenseExpirationCheck_LicenseSoonExpired", resourceCulture);
            }
        }
        
        public static string LicenseManager_ImportLicense_InsufficientPermissions {
            get {
                return ResourceManager.GetString("LicenseManager_ImportLicense_InsufficientPermissions", resourceCulture);
            }
        }
        
        public static string LicenseManager_ImportLicense_ReadDataFailed {
            get {
                return ResourceManager.GetString("LicenseManager_ImportLicense_ReadDataFailed", resourceCulture);
            }
        }
        
        public static string LicenseManager_ImportLicense_VerificationFailed {
            get {
                return ResourceManager.GetString("LicenseManager_ImportLicense_VerificationFailed", resourceCulture);
            }
        }
        
        public static string LicenseManager_PublicKeyNotFound {
            get {
                return ResourceManager.GetString("LicenseManager_PublicKeyNotFound", resourceCulture);
            }
        }
        
        public static string LicenseUtilities_InvalidLicenseSignature {
            get {
                return ResourceManager.GetString("LicenseUtilities_InvalidLicenseSignature", resourceCulture);
            }
        }
        
        public static string ListOutputFunction_Count {
            get {
                return ResourceManager.GetString("ListOutputFunction_Count", resourceCulture);
            }
        }
        
        public static string ListOutputFunction_First {
            get {
                return ResourceManager.GetString("ListOutputFunction_First", resourceCulture);
            }
        }
        
        public static string ListOutputFunction_Last {
            get {
                return ResourceManager.GetString("ListOutputFunction_Last", resourceCulture);
            }
        }
        
        public static string ListOutputFunction_List {
            get {
                return ResourceManager.GetString("ListOutputFunction_List", resourceCulture);
            }
        }
        
        public static string ListOutputFunction_Period {
            get {
                return ResourceManager.GetString("ListOutputFunction_Period", resourceCulture);
            }
        }
        
        public static string ListOutputFunction_TimeSpan {
            get {
                return ResourceManager.GetString("ListOutputFunction_TimeSpan", resourceCulture);
            }
        }
        
        public static string MailColumnHeader {
            get {
                return ResourceManager.GetString("MailColumnHeader", resourceCulture);
            }
        }
        
        public static string MailingDeliveryType_EMailBCC {
            get {
                return ResourceManager.GetString("MailingDeliveryType_EMailBCC", resourceCulture);
            }
        }
        
        public static string MailingDeliveryType_EMailCC {
            get {
                return ResourceManager.GetString("MailingDeliveryType_EMailCC", resourceCulture);
            }
        }
        
        public static string MailingDeliveryType_EMailTo {
            get {
                return ResourceManager.GetString("MailingDeliveryType_EMailTo", resourceCulture);
            }
        }
        
        public static string MailingDeliveryType_Fax {
            get {
                return ResourceManager.GetString("MailingDeliveryType_Fax", resourceCulture);
            }
        }
        
        public static string MailingDeliveryType_Letter {
            get {
                return ResourceManager.GetString("MailingDeliveryType_Letter", resourceCulture);
            }
        }
        
        public static string MailReceiverSelector_ReceiverAddress_Caption {
            get {
                return ResourceManager.GetString("MailReceiverSelector_ReceiverAddress_Caption", resourceCulture);
            }
        }
        
        public static string MailReceiverSelector_SendMail_NoDeliveryMethodSelected_Message {
            get {
                return ResourceManager.GetString("MailReceiverSelector_SendMail_NoDeliveryMethodSelected_Message", resourceCulture);
            }
        }
        
        public static string MasterPlanFieldConverter_MasterPlanFieldConverter_ProductionSet_Description {
            get {
                return ResourceManager.GetString("MasterPlanFieldConverter_MasterPlanFieldConverter_ProductionSet_Description", resourceCulture);
            }
        }
        
        public static string MasterPlanFieldConverter_PersonsFieldDiscription {
            get {
                return ResourceManager.GetString("MasterPlanFieldConverter_PersonsFieldDiscription", resourceCulture);
            }
        }
        
        public static string MasterPlanSpecialFieldsConverter_OutputtedActivitiesCount_Description {
            get {
                return ResourceManager.GetString("MasterPlanSpecialFieldsConverter_OutputtedActivitiesCount_Description", resourceCulture);
            }
        }
        
        public static string MeasureConverter_MeasureConverter_MeasuredValue_Description {
            get {
                return ResourceManager.GetString("MeasureConverter_MeasureConverter_MeasuredValue_Description", resourceCulture);
            }
        }
        
        public static string MeasureConverter_MeasureConverter_Note_Description {
            get {
                return ResourceManager.GetString("MeasureConverter_MeasureConverter_Note_Description", resourceCulture);
            }
        }
    }
}
