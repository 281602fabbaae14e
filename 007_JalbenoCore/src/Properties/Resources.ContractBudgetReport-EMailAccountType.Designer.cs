namespace Jalbeno.Core.Properties {
    public partial class Resources {
        
        public static string ContractBudgetReport_Caption {
            get {
                return ResourceManager.GetString("ContractBudgetReport_Caption", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_Header {
            get {
                return ResourceManager.GetString("ContractBudgetReport_Header", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_NewContractFlag {
            get {
                return ResourceManager.GetString("ContractBudgetReport_NewContractFlag", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_RowHeaderAvaiableBudget {
            get {
                return ResourceManager.GetString("ContractBudgetReport_RowHeaderAvaiableBudget", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_RowHeaderBudget {
            get {
                return ResourceManager.GetString("ContractBudgetReport_RowHeaderBudget", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_RowHeaderFictivContracts {
            get {
                return ResourceManager.GetString("ContractBudgetReport_RowHeaderFictivContracts", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_RowHeaderNewBudget {
            get {
                return ResourceManager.GetString("ContractBudgetReport_RowHeaderNewBudget", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_RowHeaderOldBudget {
            get {
                return ResourceManager.GetString("ContractBudgetReport_RowHeaderOldBudget", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_RowHeaderRequested {
            get {
                return ResourceManager.GetString("ContractBudgetReport_RowHeaderRequested", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_RowHeaderTotalFictiveContracts {
            get {
                return ResourceManager.GetString("ContractBudgetReport_RowHeaderTotalFictiveContracts", resourceCulture);
            }
        }
        
        public static string ContractBudgetReport_RowHeaderTotalRequested {
            get {
                return ResourceManager.GetString("ContractBudgetReport_RowHeaderTotalRequested", resourceCulture);
            }
        }
        
        public static string ContractConverter_contractPeriodPersStatus_Description {
            get {
                return ResourceManager.GetString("ContractConverter_contractPeriodPersStatus_Description", resourceCulture);
            }
        }
        
        public static string ContractConverter_CreateMainFunctions_activityPeriodPersStatus_Description {
            get {
                return ResourceManager.GetString("ContractConverter_CreateMainFunctions_activityPeriodPersStatus_Description", resourceCulture);
            }
        }
        
        public static string ContractConverter_ForeignerTax_Description {
            get {
                return ResourceManager.GetString("ContractConverter_ForeignerTax_Description", resourceCulture);
            }
        }
        
        public static string ContractConverter_GuestHolidays_Description {
            get {
                return ResourceManager.GetString("ContractConverter_GuestHolidays_Description", resourceCulture);
            }
        }
        
        public static string ContractConverter_NonTarifholidays_Description {
            get {
                return ResourceManager.GetString("ContractConverter_NonTarifholidays_Description", resourceCulture);
            }
        }
        
        public static string ContractConverter_SalesTaxType_Description {
            get {
                return ResourceManager.GetString("ContractConverter_SalesTaxType_Description", resourceCulture);
            }
        }
        
        public static string ContractConverter_ShiftsDescription {
            get {
                return ResourceManager.GetString("ContractConverter_ShiftsDescription", resourceCulture);
            }
        }
        
        public static string ContractFieldConverterField_Description {
            get {
                return ResourceManager.GetString("ContractFieldConverterField_Description", resourceCulture);
            }
        }
        
        public static string ContractFieldConverterFieldInnerSettings_Item_Description {
            get {
                return ResourceManager.GetString("ContractFieldConverterFieldInnerSettings_Item_Description", resourceCulture);
            }
        }
        
        public static string ContractFieldConverterFieldInnerSettings_Item_DisplayName {
            get {
                return ResourceManager.GetString("ContractFieldConverterFieldInnerSettings_Item_DisplayName", resourceCulture);
            }
        }

        public static string ContractMeasureGroupTokenEditDropDownControl_NameColumnCaption {
            get {
                return ResourceManager.GetString("ContractMeasureGroupTokenEditDropDownControl_NameColumnCaption", resourceCulture);
            }
        }
        
        public static string ContractPersoCyclesControl_CaptionEndDateColumn {
            get {
                return ResourceManager.GetString("ContractPersoCyclesControl_CaptionEndDateColumn", resourceCulture);
            }
        }
        
        public static string ContractPersoCyclesControl_CaptionOffsetColumn {
            get {
                return ResourceManager.GetString("ContractPersoCyclesControl_CaptionOffsetColumn", resourceCulture);
            }
        }
        
        public static string ContractPersoCyclesControl_CaptionStartDateColumn {
            get {
                return ResourceManager.GetString("ContractPersoCyclesControl_CaptionStartDateColumn", resourceCulture);
            }
        }
        
        public static string ContractPersoCyclesControl_CaptionWorkingCycleColumn {
            get {
                return ResourceManager.GetString("ContractPersoCyclesControl_CaptionWorkingCycleColumn", resourceCulture);
            }
        }
        
        public static string ContractPersoCyclesControl_GetShiftDateColumnCaption {
            get {
                return ResourceManager.GetString("ContractPersoCyclesControl_GetShiftDateColumnCaption", resourceCulture);
            }
        }
        
        public static string ContractPersoCyclesControl_ToolTipOffsetColumn {
            get {
                return ResourceManager.GetString("ContractPersoCyclesControl_ToolTipOffsetColumn", resourceCulture);
            }
        }
        
        public static string ContractRoleConverter_ContractRoleConverter_FeeComment_Description {
            get {
                return ResourceManager.GetString("ContractRoleConverter_ContractRoleConverter_FeeComment_Description", resourceCulture);
            }
        }
        
        public static string ContractRoleConverter_ContractRoleConverter_RehearsalFeeComment_Description {
            get {
                return ResourceManager.GetString("ContractRoleConverter_ContractRoleConverter_RehearsalFeeComment_Description", resourceCulture);
            }
        }
        
        public static string ContractService_BudgetExceededMessage {
            get {
                return ResourceManager.GetString("ContractService_BudgetExceededMessage", resourceCulture);
            }
        }
        
        public static string ContractService_ValidateContract_BudgetInfoMessage {
            get {
                return ResourceManager.GetString("ContractService_ValidateContract_BudgetInfoMessage", resourceCulture);
            }
        }
        
        public static string ContractToolTipSettings_ToolTipTitle_Vertragsinformationen {
            get {
                return ResourceManager.GetString("ContractToolTipSettings_ToolTipTitle_Vertragsinformationen", resourceCulture);
            }
        }
        
        public static string ContractTypeConverter_Description_Description {
            get {
                return ResourceManager.GetString("ContractTypeConverter_Description_Description", resourceCulture);
            }
        }
        
        public static string ContractTypeConverter_Name_Description {
            get {
                return ResourceManager.GetString("ContractTypeConverter_Name_Description", resourceCulture);
            }
        }
        
        public static string ContractTypeConverter_Type_Description {
            get {
                return ResourceManager.GetString("ContractTypeConverter_Type_Description", resourceCulture);
            }
        }
        
        public static string ConverterBase_GetValue_GetValueFailedUnknownError {
            get {
                return ResourceManager.GetString("ConverterBase_GetValue_GetValueFailedUnknownError", resourceCulture);
            }
        }
        
        public static string CopyContractTypeContractFieldTypesCommand_Caption {
            get {
                return ResourceManager.GetString("CopyContractTypeContractFieldTypesCommand_Caption", resourceCulture);
            }
        }
        
        public static string CostUnitTriggerBehaviour_NonUnique {
            get {
                return ResourceManager.GetString("CostUnitTriggerBehaviour_NonUnique", resourceCulture);
            }
        }
        
        public static string CostUnitTriggerBehaviour_Unique {
            get {
                return ResourceManager.GetString("CostUnitTriggerBehaviour_Unique", resourceCulture);
            }
        }
        
        public static string CostUnitTriggerBehaviour_UniqueInPeriod {
            get {
                return ResourceManager.GetString("CostUnitTriggerBehaviour_UniqueInPeriod", resourceCulture);
            }
        }
        
        public static string CreateCashCommandMergeOption_AlwaysCreateNew {
            get {
                return ResourceManager.GetString("CreateCashCommandMergeOption_AlwaysCreateNew", resourceCulture);
            }
        }
        
        public static string CreateCashCommandMergeOption_AutoMergeAll {
            get {
                return ResourceManager.GetString("CreateCashCommandMergeOption_AutoMergeAll", resourceCulture);
            }
        }
        
        public static string CreateCashCommandMergeOption_AutoMergePerAllocationGroup {
            get {
                return ResourceManager.GetString("CreateCashCommandMergeOption_AutoMergePerAllocationGroup", resourceCulture);
            }
        }
        
        public static string CreateCashCommandMergeOption_AutoMergePerProduction {
            get {
                return ResourceManager.GetString("CreateCashCommandMergeOption_AutoMergePerProduction", resourceCulture);
            }
        }
        
        public static string CreateCashCommandMergeOption_OnlyOne {
            get {
                return ResourceManager.GetString("CreateCashCommandMergeOption_OnlyOne", resourceCulture);
            }
        }
        
        public static string CsvExpoirt_RequiresDelimiterError {
            get {
                return ResourceManager.GetString("CsvExpoirt_RequiresDelimiterError", resourceCulture);
            }
        }
        
        public static string CsvExpoirt_RequiresDelimiterError_Caption {
            get {
                return ResourceManager.GetString("CsvExpoirt_RequiresDelimiterError_Caption", resourceCulture);
            }
        }
        
        public static string ctrlActivityCategoriesTreeView_AllCategories {
            get {
                return ResourceManager.GetString("ctrlActivityCategoriesTreeView_AllCategories", resourceCulture);
            }
        }
        
        public static string ctrlActivityCategoriesTreeView_CastRelevantButton_Caption {
            get {
                return ResourceManager.GetString("ctrlActivityCategoriesTreeView_CastRelevantButton_Caption", resourceCulture);
            }
        }

        public static string ctrlAddressfilter_ColumnCaptionCity {
            get {
                return ResourceManager.GetString("ctrlAddressfilter_ColumnCaptionCity", resourceCulture);
            }
        }
        
        public static string ctrlAddressfilter_ColumnCaptionContact {
            get {
                return ResourceManager.GetString("ctrlAddressfilter_ColumnCaptionContact", resourceCulture);
            }
        }
        
        public static string ctrlAddressfilter_ColumnCaptionFirstName {
            get {
                return ResourceManager.GetString("ctrlAddressfilter_ColumnCaptionFirstName", resourceCulture);
            }
        }
        
        public static string ctrlAddressfilter_ColumnCaptionLastName {
            get {
                return ResourceManager.GetString("ctrlAddressfilter_ColumnCaptionLastName", resourceCulture);
            }
        }
        
        public static string ctrlAddressfilter_ColumnCaptionPersonalNo {
            get {
                return ResourceManager.GetString("ctrlAddressfilter_ColumnCaptionPersonalNo", resourceCulture);
            }
        }
        
        public static string ctrlAddressfilter_ColumnCaptionSearchName {
            get {
                return ResourceManager.GetString("ctrlAddressfilter_ColumnCaptionSearchName", resourceCulture);
            }
        }
        
        public static string ctrlAddressfilter_ColumnCaptionZipCode {
            get {
                return ResourceManager.GetString("ctrlAddressfilter_ColumnCaptionZipCode", resourceCulture);
            }
        }
        
        public static string ctrlAddressfilter_InactiveText {
            get {
                return ResourceManager.GetString("ctrlAddressfilter_InactiveText", resourceCulture);
            }
        }
        
        public static string ctrlContactCategoryTreeView_AlleContactCategorys {
            get {
                return ResourceManager.GetString("ctrlContactCategoryTreeView_AlleContactCategorys", resourceCulture);
            }
        }
        
        public static string ctrlContactCategoryTreeView_Collectivs {
            get {
                return ResourceManager.GetString("ctrlContactCategoryTreeView_Collectivs", resourceCulture);
            }
        }
        
        public static string ctrlContractTreeView_RootNodeCaption {
            get {
                return ResourceManager.GetString("ctrlContractTreeView_RootNodeCaption", resourceCulture);
            }
        }
        
        public static string ctrlGenreTreeView_ActiveNoteCaptions_All {
            get {
                return ResourceManager.GetString("ctrlGenreTreeView_ActiveNoteCaptions_All", resourceCulture);
            }
        }
        
        public static string ctrlGenreTreeView_AllBranches {
            get {
                return ResourceManager.GetString("ctrlGenreTreeView_AllBranches", resourceCulture);
            }
        }
        
        public static string ctrlLeadingTeamRoleTreeView_Acters {
            get {
                return ResourceManager.GetString("ctrlLeadingTeamRoleTreeView_Acters", resourceCulture);
            }
        }
        
        public static string ctrlLeadingTeamRoleTreeView_AllParties {
            get {
                return ResourceManager.GetString("ctrlLeadingTeamRoleTreeView_AllParties", resourceCulture);
            }
        }
        
        public static string ctrlLeadingTeamRoleTreeView_Collectivs {
            get {
                return ResourceManager.GetString("ctrlLeadingTeamRoleTreeView_Collectivs", resourceCulture);
            }
        }
        
        public static string ctrlLeadingTeamRoleTreeView_Leading {
            get {
                return ResourceManager.GetString("ctrlLeadingTeamRoleTreeView_Leading", resourceCulture);
            }
        }
        
        public static string ctrlMeasureType_LoadAttachmentPage_Caption {
            get {
                return ResourceManager.GetString("ctrlMeasureType_LoadAttachmentPage_Caption", resourceCulture);
            }
        }

        public static string ctrlPersContractTypeTreeView_Actor {
            get {
                return ResourceManager.GetString("ctrlPersContractTypeTreeView_Actor", resourceCulture);
            }
        }
        
        public static string ctrlPersContractTypeTreeView_All {
            get {
                return ResourceManager.GetString("ctrlPersContractTypeTreeView_All", resourceCulture);
            }
        }
        
        public static string ctrlPersContractTypeTreeView_Ensemble {
            get {
                return ResourceManager.GetString("ctrlPersContractTypeTreeView_Ensemble", resourceCulture);
            }
        }
        
        public static string ctrlPersContractTypeTreeView_Guests {
            get {
                return ResourceManager.GetString("ctrlPersContractTypeTreeView_Guests", resourceCulture);
            }
        }
        
        public static string ctrlPersContractTypeTreeView_Productionteam {
            get {
                return ResourceManager.GetString("ctrlPersContractTypeTreeView_Productionteam", resourceCulture);
            }
        }
        
        public static string ctrlPersContractTypeTreeView_withoutContract {
            get {
                return ResourceManager.GetString("ctrlPersContractTypeTreeView_withoutContract", resourceCulture);
            }
        }
        
        public static string ctrlRoleCategoryTreeView_AllCategoriesCaption {
            get {
                return ResourceManager.GetString("ctrlRoleCategoryTreeView_AllCategoriesCaption", resourceCulture);
            }
        }
        
        public static string ctrlRoleCategoryTreeView_WithCategoriesCaption {
            get {
                return ResourceManager.GetString("ctrlRoleCategoryTreeView_WithCategoriesCaption", resourceCulture);
            }
        }
        
        public static string ctrlRoleCategoryTreeView_WithoutCategoriesCaption {
            get {
                return ResourceManager.GetString("ctrlRoleCategoryTreeView_WithoutCategoriesCaption", resourceCulture);
            }
        }
        
        public static string ctrlRoleTypeTreeView_ActiveNoteCaptions {
            get {
                return ResourceManager.GetString("ctrlRoleTypeTreeView_ActiveNoteCaptions", resourceCulture);
            }
        }

        public static string ctrlStageTreeView_AllStages {
            get {
                return ResourceManager.GetString("ctrlStageTreeView_AllStages", resourceCulture);
            }
        }
        
        public static string ctrlStatusTreeView_Absend {
            get {
                return ResourceManager.GetString("ctrlStatusTreeView_Absend", resourceCulture);
            }
        }
        
        public static string ctrlStatusTreeView_All {
            get {
                return ResourceManager.GetString("ctrlStatusTreeView_All", resourceCulture);
            }
        }
        
        public static string ctrlStatusTreeView_Presen {
            get {
                return ResourceManager.GetString("ctrlStatusTreeView_Presen", resourceCulture);
            }
        }
        
        public static string ctrlSubscriptionList_AllSubscriptions {
            get {
                return ResourceManager.GetString("ctrlSubscriptionList_AllSubscriptions", resourceCulture);
            }
        }
        
        public static string ctrlSubscriptionList_FreeSaleNodeName {
            get {
                return ResourceManager.GetString("ctrlSubscriptionList_FreeSaleNodeName", resourceCulture);
            }
        }
        
        public static string Culture_Description {
            get {
                return ResourceManager.GetString("Culture_Description", resourceCulture);
            }
        }
        
        public static string Culture_Name {
            get {
                return ResourceManager.GetString("Culture_Name", resourceCulture);
            }
        }
        
        public static string CustomModuleCatalog_InnerLoad_LicenseNotAvailable {
            get {
                return ResourceManager.GetString("CustomModuleCatalog_InnerLoad_LicenseNotAvailable", resourceCulture);
            }
        }
        
        public static string CustomModuleCatalog_InnerLoad_RequiredModuleDeactivated {
            get {
                return ResourceManager.GetString("CustomModuleCatalog_InnerLoad_RequiredModuleDeactivated", resourceCulture);
            }
        }
        
        public static string DailyBonusView_Caption {
            get {
                return ResourceManager.GetString("DailyBonusView_Caption", resourceCulture);
            }
        }
        
        public static string DailyDepartmentInformationField_Description {
            get {
                return ResourceManager.GetString("DailyDepartmentInformationField_Description", resourceCulture);
            }
        }
        
        public static string DailyDepartmentInformationFieldInnerSettings_Department_DisplayName {
            get {
                return ResourceManager.GetString("DailyDepartmentInformationFieldInnerSettings_Department_DisplayName", resourceCulture);
            }
        }
        
        public static string DailyDepartmentInformationFieldInnerSettings_NoteCategories_Description {
            get {
                return ResourceManager.GetString("DailyDepartmentInformationFieldInnerSettings_NoteCategories_Description", resourceCulture);
            }
        }
        
        public static string DailyScheduleConverter_CollectiveCast_Description {
            get {
                return ResourceManager.GetString("DailyScheduleConverter_CollectiveCast_Description", resourceCulture);
            }
        }

        public static string DailyScheduleConverter_GetCollectiveTime_To {
            get {
                return ResourceManager.GetString("DailyScheduleConverter_GetCollectiveTime_To", resourceCulture);
            }
        }
        
        public static string DataDisplay {
            get {
                return ResourceManager.GetString("DataDisplay", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_Configuration {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_Configuration", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_DataDeletedSummary {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_DataDeletedSummary", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_DataErrorsSummary {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_DataErrorsSummary", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_DataImportedSummary {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_DataImportedSummary", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_DataSkippedSummary {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_DataSkippedSummary", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_DeletingFile {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_DeletingFile", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_Failed {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_Failed", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_FieldNotFound {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_FieldNotFound", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_FileEncoding {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_FileEncoding", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_Header {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_Header", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_HeaderNotFound {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_HeaderNotFound", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_IdentityValueIsMissing {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_IdentityValueIsMissing", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_ImportFinnished {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_ImportFinnished", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_ImportingFile {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_ImportingFile", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_ImportingLine {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_ImportingLine", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_InternalErrorFieldNotFound {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_InternalErrorFieldNotFound", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_InvalidRecordValuesCount {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_InvalidRecordValuesCount", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_Mappings {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_Mappings", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_MovingFile {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_MovingFile", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_No {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_No", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_Ok {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_Ok", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_PostAction {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_PostAction", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_SavePersonDataFailed {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_SavePersonDataFailed", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_SourceDirectory {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_SourceDirectory", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_StartingImport {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_StartingImport", resourceCulture);
            }
        }

        public static string DataImporter_ImportLogPhrase_UnknownExceptionOnImportingValue {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_UnknownExceptionOnImportingValue", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_VerificationFailed {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_VerificationFailed", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_VerifyingMappings {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_VerifyingMappings", resourceCulture);
            }
        }
        
        public static string DataImporter_ImportLogPhrase_Yes {
            get {
                return ResourceManager.GetString("DataImporter_ImportLogPhrase_Yes", resourceCulture);
            }
        }
        
        public static string DataImporter_InvalidSettingsMessage_InvalidIdentityColumn {
            get {
                return ResourceManager.GetString("DataImporter_InvalidSettingsMessage_InvalidIdentityColumn", resourceCulture);
            }
        }
        
        public static string DataImporter_InvalidSettingsMessage_UnknownFields {
            get {
                return ResourceManager.GetString("DataImporter_InvalidSettingsMessage_UnknownFields", resourceCulture);
            }
        }
        
        public static string DataImporter_LogConfiguration_Address {
            get {
                return ResourceManager.GetString("DataImporter_LogConfiguration_Address", resourceCulture);
            }
        }
        
        public static string DataImporter_LogConfiguration_DownloadFolder {
            get {
                return ResourceManager.GetString("DataImporter_LogConfiguration_DownloadFolder", resourceCulture);
            }
        }
        
        public static string DataImporter_LogConfiguration_ImportSource {
            get {
                return ResourceManager.GetString("DataImporter_LogConfiguration_ImportSource", resourceCulture);
            }
        }
        
        public static string DataImporter_LogText_DownloadFailed {
            get {
                return ResourceManager.GetString("DataImporter_LogText_DownloadFailed", resourceCulture);
            }
        }
        
        public static string DataImporter_LogText_DownloadingFile {
            get {
                return ResourceManager.GetString("DataImporter_LogText_DownloadingFile", resourceCulture);
            }
        }
        
        public static string DataImporter_LogText_ImportWillBeCanceled {
            get {
                return ResourceManager.GetString("DataImporter_LogText_ImportWillBeCanceled", resourceCulture);
            }
        }
        
        public static string DataImporter_VerificationOfSettingsFailed {
            get {
                return ResourceManager.GetString("DataImporter_VerificationOfSettingsFailed", resourceCulture);
            }
        }
        
        public static string DataImportSettings_Verify_IdentityColumnMissing {
            get {
                return ResourceManager.GetString("DataImportSettings_Verify_IdentityColumnMissing", resourceCulture);
            }
        }
        
        public static string DataImportSettings_Verify_MultipleIdentityColumnsFound {
            get {
                return ResourceManager.GetString("DataImportSettings_Verify_MultipleIdentityColumnsFound", resourceCulture);
            }
        }
        
        public static string DataTableFileImportDlg_AllProvider {
            get {
                return ResourceManager.GetString("DataTableFileImportDlg_AllProvider", resourceCulture);
            }
        }
        
        public static string DateTimeConditionRule_WeekdayDisplayName {
            get {
                return ResourceManager.GetString("DateTimeConditionRule_WeekdayDisplayName", resourceCulture);
            }
        }
        
        public static string DepartmentFilter_AllContracts {
            get {
                return ResourceManager.GetString("DepartmentFilter_AllContracts", resourceCulture);
            }
        }
        
        public static string DisplayStyle {
            get {
                return ResourceManager.GetString("DisplayStyle", resourceCulture);
            }
        }
        
        public static string DispoContractTypeTree_AllTypesNode {
            get {
                return ResourceManager.GetString("DispoContractTypeTree_AllTypesNode", resourceCulture);
            }
        }
        
        public static string DispoContractTypeTree_EnsembleNode {
            get {
                return ResourceManager.GetString("DispoContractTypeTree_EnsembleNode", resourceCulture);
            }
        }
        
        public static string DispoContractTypeTree_GuestNode {
            get {
                return ResourceManager.GetString("DispoContractTypeTree_GuestNode", resourceCulture);
            }
        }
        
        public static string DispoContractTypeTree_ProductionteamNode {
            get {
                return ResourceManager.GetString("DispoContractTypeTree_ProductionteamNode", resourceCulture);
            }
        }
        
        public static string DispoContractTypeTree_SoloistsNode {
            get {
                return ResourceManager.GetString("DispoContractTypeTree_SoloistsNode", resourceCulture);
            }
        }
        
        public static string DispoContractTypeTree_WithContractNode {
            get {
                return ResourceManager.GetString("DispoContractTypeTree_WithContractNode", resourceCulture);
            }
        }
        
        public static string DispoContractTypeTree_WithoutContractNode {
            get {
                return ResourceManager.GetString("DispoContractTypeTree_WithoutContractNode", resourceCulture);
            }
        }
        
        public static string Distinct {
            get {
                return ResourceManager.GetString("Distinct", resourceCulture);
            }
        }
        
        public static string DocumentBuilder_SetFooterDefault_Page {
            get {
                return ResourceManager.GetString("DocumentBuilder_SetFooterDefault_Page", resourceCulture);
            }
        }
        
        public static string DocumentBuilder_SetFooterDefault_PrintDate {
            get {
                return ResourceManager.GetString("DocumentBuilder_SetFooterDefault_PrintDate", resourceCulture);
            }
        }
        
        public static string DurationOutputStyle {
            get {
                return ResourceManager.GetString("DurationOutputStyle", resourceCulture);
            }
        }
        
        public static string DurationOutputStyle_FourHours {
            get {
                return ResourceManager.GetString("DurationOutputStyle_FourHours", resourceCulture);
            }
        }
        
        public static string DurationOutputStyle_Hours {
            get {
                return ResourceManager.GetString("DurationOutputStyle_Hours", resourceCulture);
            }
        }
        
        public static string DurationOutputStyle_HoursAndMinutes {
            get {
                return ResourceManager.GetString("DurationOutputStyle_HoursAndMinutes", resourceCulture);
            }
        }
        
        public static string DurationOutputStyle_HoursRounded {
            get {
                return ResourceManager.GetString("DurationOutputStyle_HoursRounded", resourceCulture);
            }
        }
        
        public static string DurationOutputStyle_Minutes {
            get {
                return ResourceManager.GetString("DurationOutputStyle_Minutes", resourceCulture);
            }
        }
        
        public static string DynamicCastConverterField_ActivityTimeSection_InAdditionValue {
            get {
                return ResourceManager.GetString("DynamicCastConverterField_ActivityTimeSection_InAdditionValue", resourceCulture);
            }
        }
        
        public static string DynamicCastConverterField_CollectiveGroupKey {
            get {
                return ResourceManager.GetString("DynamicCastConverterField_CollectiveGroupKey", resourceCulture);
            }
        }
        
        public static string DynamicCastConverterField_PersonsGroupKey {
            get {
                return ResourceManager.GetString("DynamicCastConverterField_PersonsGroupKey", resourceCulture);
            }
        }
        
        public static string DynamicDateTimeConverterFieldInnerSetting_DateTimeFormat {
            get {
                return ResourceManager.GetString("DynamicDateTimeConverterFieldInnerSetting_DateTimeFormat", resourceCulture);
            }
        }
        
        public static string DynamicTimeSpanConverterFieldInnerSetting_TimeFormat {
            get {
                return ResourceManager.GetString("DynamicTimeSpanConverterFieldInnerSetting_TimeFormat", resourceCulture);
            }
        }
        
        public static string DynamicTimeSpanConverterFieldInnerSetting_TimeFormatDescription {
            get {
                return ResourceManager.GetString("DynamicTimeSpanConverterFieldInnerSetting_TimeFormatDescription", resourceCulture);
            }
        }
        
        public static string ElementsInList {
            get {
                return ResourceManager.GetString("ElementsInList", resourceCulture);
            }
        }
        
        public static string EMailAccountType_BusynessFirst {
            get {
                return ResourceManager.GetString("EMailAccountType_BusynessFirst", resourceCulture);
            }
        }
        
        public static string EMailAccountType_BusynessOnly {
            get {
                return ResourceManager.GetString("EMailAccountType_BusynessOnly", resourceCulture);
            }
        }
        
        public static string EMailAccountType_PrivateFirst {
            get {
                return ResourceManager.GetString("EMailAccountType_PrivateFirst", resourceCulture);
            }
        }
    }
}
