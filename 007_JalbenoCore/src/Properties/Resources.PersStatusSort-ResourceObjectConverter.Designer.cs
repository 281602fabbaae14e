namespace Jalbeno.Core.Properties {
    public partial class Resources {

        public static string PersStatusSort_PersonName {
            get {
                return ResourceManager.GetString("PersStatusSort_PersonName", resourceCulture);
            }
        }

        public static string Planing {
            get {
                return ResourceManager.GetString("Planing", resourceCulture);
            }
        }

        public static string PlanPermissionsSettingsService_CheckPlanPermissionSetting_NoPlanSettedMessage {
            get {
                return ResourceManager.GetString("PlanPermissionsSettingsService_CheckPlanPermissionSetting_NoPlanSettedMessage" +
                        "", resourceCulture);
            }
        }

        public static string PlanPermissionsSettingsService_CheckPlanPermissionSetting_NoUserGroupSetted {
            get {
                return ResourceManager.GetString("PlanPermissionsSettingsService_CheckPlanPermissionSetting_NoUserGroupSetted", resourceCulture);
            }
        }

        public static string PlanPermissionsSettingsService_CheckPlanPermissionSetting_SettingAlreadyExists {
            get {
                return ResourceManager.GetString("PlanPermissionsSettingsService_CheckPlanPermissionSetting_SettingAlreadyExists", resourceCulture);
            }
        }

        public static string PlanPermissionsSettingsService_CheckPlanPermissionSetting_StartEndValidationFailedMessage {
            get {
                return ResourceManager.GetString("PlanPermissionsSettingsService_CheckPlanPermissionSetting_StartEndValidationFaile" +
                        "dMessage", resourceCulture);
            }
        }

        public static string PlanService_GenerateHeaderByStages_AllStagesExceptHeaderPrefix {
            get {
                return ResourceManager.GetString("PlanService_GenerateHeaderByStages_AllStagesExceptHeaderPrefix", resourceCulture);
            }
        }

        public static string PriceGroupConverter_FieldDescription_PriceRange {
            get {
                return ResourceManager.GetString("PriceGroupConverter_FieldDescription_PriceRange", resourceCulture);
            }
        }

        public static string PriceGroupConverter_FieldDescription_ShortName {
            get {
                return ResourceManager.GetString("PriceGroupConverter_FieldDescription_ShortName", resourceCulture);
            }
        }

        public static string PriceGroupConverterField_Description {
            get {
                return ResourceManager.GetString("PriceGroupConverterField_Description", resourceCulture);
            }
        }

        public static string PricegroupConverterFieldInnerSetting_OutputValue {
            get {
                return ResourceManager.GetString("PricegroupConverterFieldInnerSetting_OutputValue", resourceCulture);
            }
        }

        public static string PriceOutputValue_Both {
            get {
                return ResourceManager.GetString("PriceOutputValue_Both", resourceCulture);
            }
        }

        public static string PriceOutputValue_Price {
            get {
                return ResourceManager.GetString("PriceOutputValue_Price", resourceCulture);
            }
        }

        public static string PriceOutputValue_PriceGroup {
            get {
                return ResourceManager.GetString("PriceOutputValue_PriceGroup", resourceCulture);
            }
        }

        public static string PrimaryBasicCastGrouping_None {
            get {
                return ResourceManager.GetString("PrimaryBasicCastGrouping_None", resourceCulture);
            }
        }

        public static string PrimaryBasicCastGrouping_ProductionPart {
            get {
                return ResourceManager.GetString("PrimaryBasicCastGrouping_ProductionPart", resourceCulture);
            }
        }

        public static string PrimaryRoleGrouping_None {
            get {
                return ResourceManager.GetString("PrimaryRoleGrouping_None", resourceCulture);
            }
        }

        public static string PrimaryRoleGrouping_ProductionPart {
            get {
                return ResourceManager.GetString("PrimaryRoleGrouping_ProductionPart", resourceCulture);
            }
        }

        public static string ProductionCastConverterField_Description {
            get {
                return ResourceManager.GetString("ProductionCastConverterField_Description", resourceCulture);
            }
        }

        public static string ProductionCastConverterFieldInnerSettings_DatesByAllPersons_DisplayName {
            get {
                return ResourceManager.GetString("ProductionCastConverterFieldInnerSettings_DatesByAllPersons_DisplayName", resourceCulture);
            }
        }

        public static string ProductionCastConverterFieldInnerSettings_DayFormat_DisplayName {
            get {
                return ResourceManager.GetString("ProductionCastConverterFieldInnerSettings_DayFormat_DisplayName", resourceCulture);
            }
        }

        public static string ProductionCastConverterFieldInnerSettings_IncludeAllMultipartProductionParts_Description {
            get {
                return ResourceManager.GetString("ProductionCastConverterFieldInnerSettings_IncludeAllMultipartProductionParts_Desc" +
                        "ription", resourceCulture);
            }
        }

        public static string ProductionCastConverterFieldInnerSettings_IncludeAllMultipartProductionParts_DisplayName {
            get {
                return ResourceManager.GetString("ProductionCastConverterFieldInnerSettings_IncludeAllMultipartProductionParts_Disp" +
                        "layName", resourceCulture);
            }
        }

        public static string ProductionCastConverterFieldInnerSettings_IssueDates_DisplayName {
            get {
                return ResourceManager.GetString("ProductionCastConverterFieldInnerSettings_IssueDates_DisplayName", resourceCulture);
            }
        }

        public static string ProductionCastConverterFieldInnerSettings_MonthFormat_DisplayName {
            get {
                return ResourceManager.GetString("ProductionCastConverterFieldInnerSettings_MonthFormat_DisplayName", resourceCulture);
            }
        }

        public static string ProductionCastConverterFieldInnerSettings_SortFilter_DisplayName {
            get {
                return ResourceManager.GetString("ProductionCastConverterFieldInnerSettings_SortFilter_DisplayName", resourceCulture);
            }
        }

        public static string ProductionConverter_Branch_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_Branch_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_Composer_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_Composer_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_CostUnitNumbers_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_CostUnitNumbers_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_DepartmentInformation_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_DepartmentInformation_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_Description_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_Description_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_Duration_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_Duration_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_ExpectedEnd_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_ExpectedEnd_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_ExpectedStart_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_ExpectedStart_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_Genre_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_Genre_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_Inactive {
            get {
                return ResourceManager.GetString("ProductionConverter_Inactive", resourceCulture);
            }
        }

        public static string ProductionConverter_InactiveDate {
            get {
                return ResourceManager.GetString("ProductionConverter_InactiveDate", resourceCulture);
            }
        }

        public static string ProductionConverter_InternalNote {
            get {
                return ResourceManager.GetString("ProductionConverter_InternalNote", resourceCulture);
            }
        }

        public static string ProductionConverter_Name_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_Name_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_No {
            get {
                return ResourceManager.GetString("ProductionConverter_No", resourceCulture);
            }
        }

        public static string ProductionConverter_Note {
            get {
                return ResourceManager.GetString("ProductionConverter_Note", resourceCulture);
            }
        }

        public static string ProductionConverter_OriginalTitle_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_OriginalTitle_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_OwnerGroup_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_OwnerGroup_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_PremiereDate_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_PremiereDate_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_PremiereStage_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_PremiereStage_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_ProductionCode_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_ProductionCode_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_PureTitle {
            get {
                return ResourceManager.GetString("ProductionConverter_PureTitle", resourceCulture);
            }
        }

        public static string ProductionConverter_RehearsalStart_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_RehearsalStart_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_Royalty {
            get {
                return ResourceManager.GetString("ProductionConverter_Royalty", resourceCulture);
            }
        }

        public static string ProductionConverter_RoyaltyChoreography {
            get {
                return ResourceManager.GetString("ProductionConverter_RoyaltyChoreography", resourceCulture);
            }
        }

        public static string ProductionConverter_RoyaltyMusic {
            get {
                return ResourceManager.GetString("ProductionConverter_RoyaltyMusic", resourceCulture);
            }
        }

        public static string ProductionConverter_Title {
            get {
                return ResourceManager.GetString("ProductionConverter_Title", resourceCulture);
            }
        }

        public static string ProductionConverter_Title_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_Title_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_TitleOrg_Description {
            get {
                return ResourceManager.GetString("ProductionConverter_TitleOrg_Description", resourceCulture);
            }
        }

        public static string ProductionConverter_Yes {
            get {
                return ResourceManager.GetString("ProductionConverter_Yes", resourceCulture);
            }
        }

        public static string ProductionCostConverter_Name {
            get {
                return ResourceManager.GetString("ProductionCostConverter_Name", resourceCulture);
            }
        }

        public static string ProductionCostConverter_Value {
            get {
                return ResourceManager.GetString("ProductionCostConverter_Value", resourceCulture);
            }
        }

        public static string ProductionCostConverterField_Description {
            get {
                return ResourceManager.GetString("ProductionCostConverterField_Description", resourceCulture);
            }
        }

        public static string ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter__Note1_Description {
            get {
                return ResourceManager.GetString("ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter" +
                        "__Note1_Description", resourceCulture);
            }
        }

        public static string ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter__Note2_Description {
            get {
                return ResourceManager.GetString("ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter" +
                        "__Note2_Description", resourceCulture);
            }
        }

        public static string ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter__SeasonNote1_Description {
            get {
                return ResourceManager.GetString("ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter" +
                        "__SeasonNote1_Description", resourceCulture);
            }
        }

        public static string ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter__SeasonNote2_Description {
            get {
                return ResourceManager.GetString("ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter" +
                        "__SeasonNote2_Description", resourceCulture);
            }
        }

        public static string ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter_ShiftCount_Description {
            get {
                return ResourceManager.GetString("ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter" +
                        "_ShiftCount_Description", resourceCulture);
            }
        }

        public static string ProductionDepartmentInformationFieldInnerSettings_DepartmentIds_Description {
            get {
                return ResourceManager.GetString("ProductionDepartmentInformationFieldInnerSettings_DepartmentIds_Description", resourceCulture);
            }
        }
        
        public static string ProductionDepartmentInformationFieldInnerSettings_DepartmentIds_DisplayName {
            get {
                return ResourceManager.GetString("ProductionDepartmentInformationFieldInnerSettings_DepartmentIds_DisplayName", resourceCulture);
            }
        }
        
        public static string ProductionFieldDataConverterFieldInnerSetting_ProductionFieldIds_DisplayName {
            get {
                return ResourceManager.GetString("ProductionFieldDataConverterFieldInnerSetting_ProductionFieldIds_DisplayName", resourceCulture);
            }
        }

        public static string ProductionImageAttachmentConverterFieldInnerSettings_AttachmentCategory {
            get {
                return ResourceManager.GetString("ProductionImageAttachmentConverterFieldInnerSettings_AttachmentCategory", resourceCulture);
            }
        }

        public static string ProductionImageAttachmentConverterFieldInnerSettings_AttachmentCategory_Description {
            get {
                return ResourceManager.GetString("ProductionImageAttachmentConverterFieldInnerSettings_AttachmentCategory_Descripti" +
                        "on", resourceCulture);
            }
        }

        public static string ProductionNoConverterField_Description {
            get {
                return ResourceManager.GetString("ProductionNoConverterField_Description", resourceCulture);
            }
        }

        public static string ProductionNoConverterFieldInnerSetting_OutputStyle_DisplayName {
            get {
                return ResourceManager.GetString("ProductionNoConverterFieldInnerSetting_OutputStyle_DisplayName", resourceCulture);
            }
        }

        public static string ProductionNoConverterFieldInnerSetting_Seperator_Description {
            get {
                return ResourceManager.GetString("ProductionNoConverterFieldInnerSetting_Seperator_Description", resourceCulture);
            }
        }

        public static string ProductionNoConverterFieldInnerSetting_Seperator_DisplayName {
            get {
                return ResourceManager.GetString("ProductionNoConverterFieldInnerSetting_Seperator_DisplayName", resourceCulture);
            }
        }

        public static string ProductionNoConvFieldSetting_OnlyCurrentSeason_DisplayName {
            get {
                return ResourceManager.GetString("ProductionNoConvFieldSetting_OnlyCurrentSeason_DisplayName", resourceCulture);
            }
        }

        public static string ProductionNoOutputStyle_AllSeasons {
            get {
                return ResourceManager.GetString("ProductionNoOutputStyle_AllSeasons", resourceCulture);
            }
        }

        public static string ProductionNoOutputStyle_CurrentSeason {
            get {
                return ResourceManager.GetString("ProductionNoOutputStyle_CurrentSeason", resourceCulture);
            }
        }

        public static string ProductionNoOutputStyle_Everything {
            get {
                return ResourceManager.GetString("ProductionNoOutputStyle_Everything", resourceCulture);
            }
        }

        public static string ProductionPlanCastOverlapConverterField_Description {
            get {
                return ResourceManager.GetString("ProductionPlanCastOverlapConverterField_Description", resourceCulture);
            }
        }

        public static string ProductionPlanCastOverlapConverterFieldInnerSettings_OnlyActivityOverlapping_Description {
            get {
                return ResourceManager.GetString("ProductionPlanCastOverlapConverterFieldInnerSettings_OnlyActivityOverlapping_Des" +
                        "cription", resourceCulture);
            }
        }

        public static string ProductionPlanCastOverlapConverterFieldInnerSettings_OnlyActivityOverlapping_DisplayName {
            get {
                return ResourceManager.GetString("ProductionPlanCastOverlapConverterFieldInnerSettings_OnlyActivityOverlapping_Dis" +
                        "playName", resourceCulture);
            }
        }

        public static string ProductionPlanCastOverlapConverterFieldInnerSettings_PerformanceCastInUpperCase_Description {
            get {
                return ResourceManager.GetString("ProductionPlanCastOverlapConverterFieldInnerSettings_PerformanceCastInUpperCase_D" +
                        "escription", resourceCulture);
            }
        }

        public static string ProductionPlanCastOverlapConverterFieldInnerSettings_PerformanceCastInUpperCase_DisplayName {
            get {
                return ResourceManager.GetString("ProductionPlanCastOverlapConverterFieldInnerSettings_PerformanceCastInUpperCase_D" +
                        "isplayName", resourceCulture);
            }
        }

        public static string ProductionPlanCastOverlapConverterFieldInnerSettings_Sort_Description {
            get {
                return ResourceManager.GetString("ProductionPlanCastOverlapConverterFieldInnerSettings_Sort_Description", resourceCulture);
            }
        }

        public static string ProductionPlanCastOverlapConverterFieldInnerSettings_Sort_DisplayName {
            get {
                return ResourceManager.GetString("ProductionPlanCastOverlapConverterFieldInnerSettings_Sort_DisplayName", resourceCulture);
            }
        }

        public static string ProductionPlanTemplate_Name {
            get {
                return ResourceManager.GetString("ProductionPlanTemplate_Name", resourceCulture);
            }
        }

        public static string ProductionSceneConverter_ProductionSceneConverter_RoleInScene_Description {
            get {
                return ResourceManager.GetString("ProductionSceneConverter_ProductionSceneConverter_RoleInScene_Description", resourceCulture);
            }
        }

        public static string ProductionWorkVersionConverter_ProductionWorkVersionConverter_DurationInMinutes_Description {
            get {
                return ResourceManager.GetString("ProductionWorkVersionConverter_ProductionWorkVersionConverter_DurationInMinutes_D" +
                        "escription", resourceCulture);
            }
        }

        public static string ProductionWorkVersionConverter_ProductionWorkVersionConverter_Name_Description {
            get {
                return ResourceManager.GetString("ProductionWorkVersionConverter_ProductionWorkVersionConverter_Name_Description", resourceCulture);
            }
        }

        public static string ProductionWorkVersionConverter_ProductionWorkVersionConverter_NameOrContent_Description {
            get {
                return ResourceManager.GetString("ProductionWorkVersionConverter_ProductionWorkVersionConverter_NameOrContent_Descri" +
                        "ption", resourceCulture);
            }
        }

        public static string ProductionWorkVersionConverter_ProductionWorkVersionConverter_Roles_Description {
            get {
                return ResourceManager.GetString("ProductionWorkVersionConverter_ProductionWorkVersionConverter_Roles_Description", resourceCulture);
            }
        }

        public static string ProductLicenseData_Demo {
            get {
                return ResourceManager.GetString("ProductLicenseData_Demo", resourceCulture);
            }
        }

        public static string ProductLicenseData_FullLicense {
            get {
                return ResourceManager.GetString("ProductLicenseData_FullLicense", resourceCulture);
            }
        }

        public static string ProductLicenseData_GetSummary_Expired {
            get {
                return ResourceManager.GetString("ProductLicenseData_GetSummary_Expired", resourceCulture);
            }
        }

        public static string ProductLicenseData_HouseLicense {
            get {
                return ResourceManager.GetString("ProductLicenseData_HouseLicense", resourceCulture);
            }
        }

        public static string ProductLicenseData_UnknownProduct {
            get {
                return ResourceManager.GetString("ProductLicenseData_UnknownProduct", resourceCulture);
            }
        }

        public static string ProductLicenseData_ValidUntil {
            get {
                return ResourceManager.GetString("ProductLicenseData_ValidUntil", resourceCulture);
            }
        }

        public static string ProductLicenseData_ViewLicense {
            get {
                return ResourceManager.GetString("ProductLicenseData_ViewLicense", resourceCulture);
            }
        }

        public static string ProfilePictureControl_ProfilePictureFileDialogFilter {
            get {
                return ResourceManager.GetString("ProfilePictureControl_ProfilePictureFileDialogFilter", resourceCulture);
            }
        }

        public static string ProjectTaskConverter_EndDateTime {
            get {
                return ResourceManager.GetString("ProjectTaskConverter_EndDateTime", resourceCulture);
            }
        }

        public static string ProjectTaskConverter_IsCanceled {
            get {
                return ResourceManager.GetString("ProjectTaskConverter_IsCanceled", resourceCulture);
            }
        }

        public static string ProjectTaskConverter_Name {
            get {
                return ResourceManager.GetString("ProjectTaskConverter_Name", resourceCulture);
            }
        }

        public static string ProjectTaskConverter_Note {
            get {
                return ResourceManager.GetString("ProjectTaskConverter_Note", resourceCulture);
            }
        }

        public static string ProjectTaskConverter_ParentProjectTaskId {
            get {
                return ResourceManager.GetString("ProjectTaskConverter_ParentProjectTaskId", resourceCulture);
            }
        }

        public static string ProjectTaskConverter_Period {
            get {
                return ResourceManager.GetString("ProjectTaskConverter_Period", resourceCulture);
            }
        }

        public static string ProjectTaskConverter_Progress {
            get {
                return ResourceManager.GetString("ProjectTaskConverter_Progress", resourceCulture);
            }
        }

        public static string ProjectTaskConverter_RequiredWorkingHours {
            get {
                return ResourceManager.GetString("ProjectTaskConverter_RequiredWorkingHours", resourceCulture);
            }
        }

        public static string ProjectTaskConverter_StartDateTime {
            get {
                return ResourceManager.GetString("ProjectTaskConverter_StartDateTime", resourceCulture);
            }
        }

        public static string ProjectTaskMemberConverter_IsInCharge {
            get {
                return ResourceManager.GetString("ProjectTaskMemberConverter_IsInCharge", resourceCulture);
            }
        }

        public static string ProjectTaskMemberConverter_Note {
            get {
                return ResourceManager.GetString("ProjectTaskMemberConverter_Note", resourceCulture);
            }
        }

        public static string ProjectTaskTypeConverter_Description {
            get {
                return ResourceManager.GetString("ProjectTaskTypeConverter_Description", resourceCulture);
            }
        }

        public static string ProjectTaskTypeConverter_IsMileStone {
            get {
                return ResourceManager.GetString("ProjectTaskTypeConverter_IsMileStone", resourceCulture);
            }
        }

        public static string ProjectTaskTypeConverter_Name {
            get {
                return ResourceManager.GetString("ProjectTaskTypeConverter_Name", resourceCulture);
            }
        }

        public static string QualificationConverter_QualificationConverter_Category_Description {
            get {
                return ResourceManager.GetString("QualificationConverter_QualificationConverter_Category_Description", resourceCulture);
            }
        }

        public static string QualificationConverter_QualificationConverter_isPrimary_Description {
            get {
                return ResourceManager.GetString("QualificationConverter_QualificationConverter_isPrimary_Description", resourceCulture);
            }
        }

        public static string QualificationConverter_QualificationConverter_NameDescription {
            get {
                return ResourceManager.GetString("QualificationConverter_QualificationConverter_NameDescription", resourceCulture);
            }
        }

        public static string QualificationConverter_QualificationConverter_ShortnameDescription {
            get {
                return ResourceManager.GetString("QualificationConverter_QualificationConverter_ShortnameDescription", resourceCulture);
            }
        }

        public static string QualificationFilter_AllQualifications {
            get {
                return ResourceManager.GetString("QualificationFilter_AllQualifications", resourceCulture);
            }
        }

        public static string RapportInfomationConverter_CostUnits_Description {
            get {
                return ResourceManager.GetString("RapportInfomationConverter_CostUnits_Description", resourceCulture);
            }
        }

        public static string RemoteDailyScheduleService_EditActivity_Question {
            get {
                return ResourceManager.GetString("RemoteDailyScheduleService_EditActivity_Question", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_DataSources_Displayname {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_DataSources_Displayname", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_Filter_Category {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_Filter_Category", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_FilterSeason_DisplayName {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_FilterSeason_DisplayName", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_GroupHeaderFormat_Description {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_GroupHeaderFormat_Description", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_GroupHeaderFormat_Displayname {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_GroupHeaderFormat_Displayname", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_Grouping_Displayname {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_Grouping_Displayname", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_GroupSeparator_Displayname {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_GroupSeparator_Displayname", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_MaxUnderstudyPosition_Description {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_MaxUnderstudyPosition_Description", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_MaxUnderstudyPosition_Displayname {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_MaxUnderstudyPosition_Displayname", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_MinUnderstudyPosition_Description {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_MinUnderstudyPosition_Description", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_MinUnderstudyPosition_Displayname {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_MinUnderstudyPosition_Displayname", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_Output_Category {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_Output_Category", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_OutputFunction_DisplayName {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_OutputFunction_DisplayName", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_Sortings_Displayname {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_Sortings_Displayname", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_WithInactive_Category {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_WithInactive_Category", resourceCulture);
            }
        }

        public static string RepertoireConverterFieldInnerSettings_WithInactive_Displayname {
            get {
                return ResourceManager.GetString("RepertoireConverterFieldInnerSettings_WithInactive_Displayname", resourceCulture);
            }
        }

        public static string RepertoireDataSources_All {
            get {
                return ResourceManager.GetString("RepertoireDataSources_All", resourceCulture);
            }
        }

        public static string RepertoireDataSources_BasicCast {
            get {
                return ResourceManager.GetString("RepertoireDataSources_BasicCast", resourceCulture);
            }
        }

        public static string RepertoireDataSources_Cast {
            get {
                return ResourceManager.GetString("RepertoireDataSources_Cast", resourceCulture);
            }
        }

        public static string RepertoireDataSources_None {
            get {
                return ResourceManager.GetString("RepertoireDataSources_None", resourceCulture);
            }
        }

        public static string RepertoireDataSources_RepertoireEntries {
            get {
                return ResourceManager.GetString("RepertoireDataSources_RepertoireEntries", resourceCulture);
            }
        }

        public static string RepertoireDataSources_WorkRepertoire {
            get {
                return ResourceManager.GetString("RepertoireDataSources_WorkRepertoire", resourceCulture);
            }
        }

        public static string RepertoireGrouping_None {
            get {
                return ResourceManager.GetString("RepertoireGrouping_None", resourceCulture);
            }
        }

        public static string RepertoireGrouping_Production {
            get {
                return ResourceManager.GetString("RepertoireGrouping_Production", resourceCulture);
            }
        }

        public static string RepertoireItem_InfoFormat {
            get {
                return ResourceManager.GetString("RepertoireItem_InfoFormat", resourceCulture);
            }
        }

        public static string RepertoireItem_NoneText {
            get {
                return ResourceManager.GetString("RepertoireItem_NoneText", resourceCulture);
            }
        }

        public static string RepertoireSorting_RoleLeporello {
            get {
                return ResourceManager.GetString("RepertoireSorting_RoleLeporello", resourceCulture);
            }
        }

        public static string RepertoireSorting_RoleName {
            get {
                return ResourceManager.GetString("RepertoireSorting_RoleName", resourceCulture);
            }
        }

        public static string RepertoireSorting_RolePlacard {
            get {
                return ResourceManager.GetString("RepertoireSorting_RolePlacard", resourceCulture);
            }
        }

        public static string RepertoireSorting_RoleSort {
            get {
                return ResourceManager.GetString("RepertoireSorting_RoleSort", resourceCulture);
            }
        }

        public static string ResourceContainerContentConverterField_Description {
            get {
                return ResourceManager.GetString("ResourceContainerContentConverterField_Description", resourceCulture);
            }
        }

        public static string ResourceContainerConverter_Code_Description {
            get {
                return ResourceManager.GetString("ResourceContainerConverter_Code_Description", resourceCulture);
            }
        }

        public static string ResourceContainerConverter_Exemplarcount_Description {
            get {
                return ResourceManager.GetString("ResourceContainerConverter_Exemplarcount_Description", resourceCulture);
            }
        }

        public static string ResourceContainerConverter_Name_Description {
            get {
                return ResourceManager.GetString("ResourceContainerConverter_Name_Description", resourceCulture);
            }
        }

        public static string ResourceContainerConverter_Note_Description {
            get {
                return ResourceManager.GetString("ResourceContainerConverter_Note_Description", resourceCulture);
            }
        }

        public static string ResourceContainerImageAttachmentConverterFieldInnerSettings_AttachmentCategory {
            get {
                return ResourceManager.GetString("ResourceContainerImageAttachmentConverterFieldInnerSettings_AttachmentCategory", resourceCulture);
            }
        }

        public static string ResourceContainerImageAttachmentConverterFieldInnerSettings_AttachmentCategory_Description {
            get {
                return ResourceManager.GetString("ResourceContainerImageAttachmentConverterFieldInnerSettings_AttachmentCategory_De" +
                        "scription", resourceCulture);
            }
        }

        public static string ResourceConverter_Count {
            get {
                return ResourceManager.GetString("ResourceConverter_Count", resourceCulture);
            }
        }

        public static string ResourceConverter_NameDescription {
            get {
                return ResourceManager.GetString("ResourceConverter_NameDescription", resourceCulture);
            }
        }

        public static string ResourceConverter_NoteDescription {
            get {
                return ResourceManager.GetString("ResourceConverter_NoteDescription", resourceCulture);
            }
        }

        public static string ResourceFieldDataConverterField_Description {
            get {
                return ResourceManager.GetString("ResourceFieldDataConverterField_Description", resourceCulture);
            }
        }

        public static string ResourceObjectConditionConverter_Name_Description {
            get {
                return ResourceManager.GetString("ResourceObjectConditionConverter_Name_Description", resourceCulture);
            }
        }

        public static string ResourceObjectConditionConverter_ShortName_Description {
            get {
                return ResourceManager.GetString("ResourceObjectConditionConverter_ShortName_Description", resourceCulture);
            }
        }

        public static string ResourceObjectConverter_ConditionDescription {
            get {
                return ResourceManager.GetString("ResourceObjectConverter_ConditionDescription", resourceCulture);
            }
        }

        public static string ResourceObjectConverter_IdDescription {
            get {
                return ResourceManager.GetString("ResourceObjectConverter_IdDescription", resourceCulture);
            }
        }
    }
}
