namespace Jalbeno.Core.Properties {
    
    
    public partial class Resources {
        
        public static string MeasureSetConverter_MeasureSetConverter_MeasuredAt_Description {
            get {
                return ResourceManager.GetString("MeasureSetConverter_MeasureSetConverter_MeasuredAt_Description", resourceCulture);
            }
        }
        
        public static string MeasureSetConverter_MeasureSetConverter_measuredvalues_Description {
            get {
                return ResourceManager.GetString("MeasureSetConverter_MeasureSetConverter_measuredvalues_Description", resourceCulture);
            }
        }
        
        public static string MeasureSetConverter_MeasureSetConverter_Note_Description {
            get {
                return ResourceManager.GetString("MeasureSetConverter_MeasureSetConverter_Note_Description", resourceCulture);
            }
        }
        
        public static string MeasureSetConverterFieldInnerSetting_MeasureIds_DisplayName {
            get {
                return ResourceManager.GetString("MeasureSetConverterFieldInnerSetting_MeasureIds_DisplayName", resourceCulture);
            }
        }
        
        public static string MeasureTypeConverter_MeasureTypeConverter_Description_Description {
            get {
                return ResourceManager.GetString("MeasureTypeConverter_MeasureTypeConverter_Description_Description", resourceCulture);
            }
        }
        
        public static string MeasureTypeConverter_MeasureTypeConverter_Genderfilter_Description {
            get {
                return ResourceManager.GetString("MeasureTypeConverter_MeasureTypeConverter_Genderfilter_Description", resourceCulture);
            }
        }
        
        public static string MeasureTypeConverter_MeasureTypeConverter_name_Description {
            get {
                return ResourceManager.GetString("MeasureTypeConverter_MeasureTypeConverter_name_Description", resourceCulture);
            }
        }
        
        public static string MeasureTypeConverter_MeasureTypeConverter_BrabevanBodyMeasure_Description {
            get {
                return ResourceManager.GetString("MeasureTypeConverter_MeasureTypeConverter_BrabevanBodyMeasure_Description", resourceCulture);
            }
        }
        
        public static string MonthCalenderHeaderFormat {
            get {
                return ResourceManager.GetString("MonthCalenderHeaderFormat", resourceCulture);
            }
        }
        
        public static string NegateRuleCategoryCaption {
            get {
                return ResourceManager.GetString("NegateRuleCategoryCaption", resourceCulture);
            }
        }
        
        public static string NN {
            get {
                return ResourceManager.GetString("NN", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NotCastedRolesOutputFormat_Caption {
            get {
                return ResourceManager.GetString("NotCastedRolesOutputFormat_Caption", resourceCulture);
            }
        }
        
        public static string NoteResourceObjectConverter_ScoreType {
            get {
                return ResourceManager.GetString("NoteResourceObjectConverter_ScoreType", resourceCulture);
            }
        }
        
        public static string NotificationService_NotifyCreator_SendMailFailed {
            get {
                return ResourceManager.GetString("NotificationService_NotifyCreator_SendMailFailed", resourceCulture);
            }
        }
        
        public static string NotificationService_NotifyNextValidator_SendMailFailed {
            get {
                return ResourceManager.GetString("NotificationService_NotifyNextValidator_SendMailFailed", resourceCulture);
            }
        }
        
        public static string Office2007To2013CompatibilityMode_DisplayName {
            get {
                return ResourceManager.GetString("Office2007To2013CompatibilityMode_DisplayName", resourceCulture);
            }
        }
        
        public static string Office97To2003CompatibilityMode_DisplayName {
            get {
                return ResourceManager.GetString("Office97To2003CompatibilityMode_DisplayName", resourceCulture);
            }
        }
        
        public static string OnlyCollectives_AttributeName {
            get {
                return ResourceManager.GetString("OnlyCollectives_AttributeName", resourceCulture);
            }
        }
        
        public static string OnlyEnsemble {
            get {
                return ResourceManager.GetString("OnlyEnsemble", resourceCulture);
            }
        }
        
        public static string OnlyStageRehearsal {
            get {
                return ResourceManager.GetString("OnlyStageRehearsal", resourceCulture);
            }
        }
        
        public static string OnlyStarRoles_Caption {
            get {
                return ResourceManager.GetString("OnlyStarRoles_Caption", resourceCulture);
            }
        }
        
        public static string OpenFolderCommand_FolderDoesNotExist {
            get {
                return ResourceManager.GetString("OpenFolderCommand_FolderDoesNotExist", resourceCulture);
            }
        }
        
        public static string OpenFolderCommand_MissingParameterFolder {
            get {
                return ResourceManager.GetString("OpenFolderCommand_MissingParameterFolder", resourceCulture);
            }
        }
        
        public static string OpenOfficeCompatibilityMode_DisplayName {
            get {
                return ResourceManager.GetString("OpenOfficeCompatibilityMode_DisplayName", resourceCulture);
            }
        }
        
        public static string OutlookMailerService_ValidateSettings_NoOutlookFound {
            get {
                return ResourceManager.GetString("OutlookMailerService_ValidateSettings_NoOutlookFound", resourceCulture);
            }
        }
        
        public static string Output {
            get {
                return ResourceManager.GetString("Output", resourceCulture);
            }
        }
        
        public static string OutputFunction_Count {
            get {
                return ResourceManager.GetString("OutputFunction_Count", resourceCulture);
            }
        }
        
        public static string OutputFunction_First {
            get {
                return ResourceManager.GetString("OutputFunction_First", resourceCulture);
            }
        }
        
        public static string OutputFunction_Last {
            get {
                return ResourceManager.GetString("OutputFunction_Last", resourceCulture);
            }
        }
        
        public static string OutputFunction_List {
            get {
                return ResourceManager.GetString("OutputFunction_List", resourceCulture);
            }
        }
        
        public static string OutputOnlyIfNotDefault_Description {
            get {
                return ResourceManager.GetString("OutputOnlyIfNotDefault_Description", resourceCulture);
            }
        }
        
        public static string OutputOnlyIfNotDefault_DisplayName {
            get {
                return ResourceManager.GetString("OutputOnlyIfNotDefault_DisplayName", resourceCulture);
            }
        }
        
        public static string OutputStyle {
            get {
                return ResourceManager.GetString("OutputStyle", resourceCulture);
            }
        }
        
        public static string OutputValue {
            get {
                return ResourceManager.GetString("OutputValue", resourceCulture);
            }
        }
        
        public static string OverlappedActivityTemplate_Caption_Absent {
            get {
                return ResourceManager.GetString("OverlappedActivityTemplate_Caption_Absent", resourceCulture);
            }
        }
        
        public static string OverlappedActivityTemplate_Caption_Date {
            get {
                return ResourceManager.GetString("OverlappedActivityTemplate_Caption_Date", resourceCulture);
            }
        }
        
        public static string OverlappedActivityTemplate_Caption_Overlapping {
            get {
                return ResourceManager.GetString("OverlappedActivityTemplate_Caption_Overlapping", resourceCulture);
            }
        }
        
        public static string OverlappedActivityTemplate_Caption_Production {
            get {
                return ResourceManager.GetString("OverlappedActivityTemplate_Caption_Production", resourceCulture);
            }
        }
        
        public static string OverlappedActivityTemplate_Name {
            get {
                return ResourceManager.GetString("OverlappedActivityTemplate_Name", resourceCulture);
            }
        }
        
        public static string OverlappedActivityTemplate_ProductionPlan {
            get {
                return ResourceManager.GetString("OverlappedActivityTemplate_ProductionPlan", resourceCulture);
            }
        }
        
        public static string OverlappingCastListGrouping_Activity {
            get {
                return ResourceManager.GetString("OverlappingCastListGrouping_Activity", resourceCulture);
            }
        }
        
        public static string OverlappingCastListGrouping_None {
            get {
                return ResourceManager.GetString("OverlappingCastListGrouping_None", resourceCulture);
            }
        }
        
        public static string OverlappingCastListGrouping_Person {
            get {
                return ResourceManager.GetString("OverlappingCastListGrouping_Person", resourceCulture);
            }
        }
        
        public static string OwnerFilter_AllContacts {
            get {
                return ResourceManager.GetString("OwnerFilter_AllContacts", resourceCulture);
            }
        }
        public static string OwnerGroupConverter_Module_Description {
            get {
                return ResourceManager.GetString("OwnerGroupConverter_Module_Description", resourceCulture);
            }
        }
        
        public static string OwnerGroupConverter_Name_Description {
            get {
                return ResourceManager.GetString("OwnerGroupConverter_Name_Description", resourceCulture);
            }
        }
        
        public static string OwnerGroupConverter_Sort_Description {
            get {
                return ResourceManager.GetString("OwnerGroupConverter_Sort_Description", resourceCulture);
            }
        }
        
        public static string OwnerGroupTreeView_RootNode_Text {
            get {
                return ResourceManager.GetString("OwnerGroupTreeView_RootNode_Text", resourceCulture);
            }
        }
        
        public static string ParentChildContactConverter_ParentChildNote_Description {
            get {
                return ResourceManager.GetString("ParentChildContactConverter_ParentChildNote_Description", resourceCulture);
            }
        }
        
        public static string PasteContractTypeContractFieldTypesCommand_Caption {
            get {
                return ResourceManager.GetString("PasteContractTypeContractFieldTypesCommand_Caption", resourceCulture);
            }
        }
        
        public static string PersAbsenceStatusTreeView_Node_All {
            get {
                return ResourceManager.GetString("PersAbsenceStatusTreeView_Node_All", resourceCulture);
            }
        }
        
        public static string PersAbsenceStatusTreeView_Node_Confirmed {
            get {
                return ResourceManager.GetString("PersAbsenceStatusTreeView_Node_Confirmed", resourceCulture);
            }
        }
        
        public static string PersAbsenceStatusTreeView_Node_RejectedRoot {
            get {
                return ResourceManager.GetString("PersAbsenceStatusTreeView_Node_RejectedRoot", resourceCulture);
            }
        }
        
        public static string PersAbsenceStatusTreeView_Node_Request {
            get {
                return ResourceManager.GetString("PersAbsenceStatusTreeView_Node_Request", resourceCulture);
            }
        }
        
        public static string PersDataCategoryConverter_Code_Description {
            get {
                return ResourceManager.GetString("PersDataCategoryConverter_Code_Description", resourceCulture);
            }
        }
        
        public static string PersDataCategoryConverter_Name_Description {
            get {
                return ResourceManager.GetString("PersDataCategoryConverter_Name_Description", resourceCulture);
            }
        }
        
        public static string PersDataCategoryConverterFieldInnerSetting_PersDataCategoryIds_DisplayName {
            get {
                return ResourceManager.GetString("PersDataCategoryConverterFieldInnerSetting_PersDataCategoryIds_DisplayName", resourceCulture);
            }
        }
        
        public static string PersDataCategoryDataConverter_Value_Description {
            get {
                return ResourceManager.GetString("PersDataCategoryDataConverter_Value_Description", resourceCulture);
            }
        }
        
        public static string PersDetailConverter_PassCity_Description {
            get {
                return ResourceManager.GetString("PersDetailConverter_PassCity_Description", resourceCulture);
            }
        }
        
        public static string PersDetailConverter_PassDateOfIssue_Description {
            get {
                return ResourceManager.GetString("PersDetailConverter_PassDateOfIssue_Description", resourceCulture);
            }
        }
        
        public static string PersDetailConverter_PassExpirationDate_Description {
            get {
                return ResourceManager.GetString("PersDetailConverter_PassExpirationDate_Description", resourceCulture);
            }
        }
        
        public static string PersDetailConverter_PassOffice_Description {
            get {
                return ResourceManager.GetString("PersDetailConverter_PassOffice_Description", resourceCulture);
            }
        }
        
        public static string PersDetailConverter_PassPlaceOfIssue_Description {
            get {
                return ResourceManager.GetString("PersDetailConverter_PassPlaceOfIssue_Description", resourceCulture);
            }
        }
        
        public static string PersonAppointmentDocumentConverter_PersonAppointmentDocumentConverter_Accommodations_Description {
            get {
                return ResourceManager.GetString("PersonAppointmentDocumentConverter_PersonAppointmentDocumentConverter_Accommodations_Description", resourceCulture);
            }
        }
        
        public static string PersonDatesSeperator_Caption {
            get {
                return ResourceManager.GetString("PersonDatesSeperator_Caption", resourceCulture);
            }
        }
        
        public static string PersonDayBonusMatrix_NoContractMessage {
            get {
                return ResourceManager.GetString("PersonDayBonusMatrix_NoContractMessage", resourceCulture);
            }
        }
        
        public static string PersonFormat_Caption {
            get {
                return ResourceManager.GetString("PersonFormat_Caption", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterField_Description {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterField_Description", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_AttachmentCategory {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_AttachmentCategory", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_AttachmentCategory_Description {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_AttachmentCategory_Description", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_ChangeRatio {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_ChangeRatio", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_ChangeRatio_Description {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_ChangeRatio_Description", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_DisableResizing {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_DisableResizing", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_DisableResizing_Description {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_DisableResizing_Description", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_DisableZooming {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_DisableZooming", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_DisableZooming_Description {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_DisableZooming_Description", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_Height {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_Height", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_Height_Description {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_Height_Description", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_SpecialImageType {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_SpecialImageType", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_SpecialImageType_Description {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_SpecialImageType_Description", resourceCulture);
            }
        }

        public static string PersonImageAttachmentConverterFieldInnerSettings_SuppressInvalidDataImage {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_SuppressInvalidDataImage", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_SuppressInvalidDataImage_Description {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_SuppressInvalidDataImage_Description", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_Width {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_Width", resourceCulture);
            }
        }
        
        public static string PersonImageAttachmentConverterFieldInnerSettings_Width_Description {
            get {
                return ResourceManager.GetString("PersonImageAttachmentConverterFieldInnerSettings_Width_Description", resourceCulture);
            }
        }
        
        public static string PersonInRoleSort_Caption {
            get {
                return ResourceManager.GetString("PersonInRoleSort_Caption", resourceCulture);
            }
        }
        
        public static string PersonInRoleSort_FirstPerformance {
            get {
                return ResourceManager.GetString("PersonInRoleSort_FirstPerformance", resourceCulture);
            }
        }
        
        public static string PersonInRoleSort_Name {
            get {
                return ResourceManager.GetString("PersonInRoleSort_Name", resourceCulture);
            }
        }
        
        public static string PersonInRoleSort_PerformanceCount {
            get {
                return ResourceManager.GetString("PersonInRoleSort_PerformanceCount", resourceCulture);
            }
        }
        
        public static string PersonListConverterFieldInnerSetting_AnywayActivityTypeNames {
            get {
                return ResourceManager.GetString("PersonListConverterFieldInnerSetting_AnywayActivityTypeNames", resourceCulture);
            }
        }
        
        public static string PersonListConverterFieldInnerSetting_AnywayProperties {
            get {
                return ResourceManager.GetString("PersonListConverterFieldInnerSetting_AnywayProperties", resourceCulture);
            }
        }
        
        public static string PersonListConverterFieldInnerSetting_AnywayStatusStatus {
            get {
                return ResourceManager.GetString("PersonListConverterFieldInnerSetting_AnywayStatusStatus", resourceCulture);
            }
        }
        
        public static string PersonListConverterFieldInnerSetting_AnywayStatusTypeIds {
            get {
                return ResourceManager.GetString("PersonListConverterFieldInnerSetting_AnywayStatusTypeIds", resourceCulture);
            }
        }
        
        public static string PersonListConverterFieldInnerSetting_ContactCategories {
            get {
                return ResourceManager.GetString("PersonListConverterFieldInnerSetting_ContactCategories", resourceCulture);
            }
        }
        
        public static string PersonListConverterFieldInnerSetting_ContractGroups {
            get {
                return ResourceManager.GetString("PersonListConverterFieldInnerSetting_ContractGroups", resourceCulture);
            }
        }
        
        public static string PersonListConverterFieldInnerSetting_ContractTypes {
            get {
                return ResourceManager.GetString("PersonListConverterFieldInnerSetting_ContractTypes", resourceCulture);
            }
        }
        
        public static string PersonListConverterFieldInnerSetting_Filter {
            get {
                return ResourceManager.GetString("PersonListConverterFieldInnerSetting_Filter", resourceCulture);
            }
        }
        
        public static string PersonNoteConverter_PersonNoteConverter_body_Description {
            get {
                return ResourceManager.GetString("PersonNoteConverter_PersonNoteConverter_body_Description", resourceCulture);
            }
        }
        
        public static string PersonNoteConverter_PersonNoteConverter_ChangeDate_Description {
            get {
                return ResourceManager.GetString("PersonNoteConverter_PersonNoteConverter_ChangeDate_Description", resourceCulture);
            }
        }
        
        public static string PersonNoteConverter_PersonNoteConverter_CreateDate_Description {
            get {
                return ResourceManager.GetString("PersonNoteConverter_PersonNoteConverter_CreateDate_Description", resourceCulture);
            }
        }
        
        public static string PersonNoteConverter_PersonNoteConverter_creatorname_Description {
            get {
                return ResourceManager.GetString("PersonNoteConverter_PersonNoteConverter_creatorname_Description", resourceCulture);
            }
        }
        
        public static string PersonNoteConverter_PersonNoteConverter_NoteTypeName_Description {
            get {
                return ResourceManager.GetString("PersonNoteConverter_PersonNoteConverter_NoteTypeName_Description", resourceCulture);
            }
        }
        
        public static string PersonNoteConverter_PersonNoteConverter_subject_Description {
            get {
                return ResourceManager.GetString("PersonNoteConverter_PersonNoteConverter_subject_Description", resourceCulture);
            }
        }
        
        public static string PersonNotesConverterField_Description {
            get {
                return ResourceManager.GetString("PersonNotesConverterField_Description", resourceCulture);
            }
        }
        
        public static string PersonNotesConverterFieldInnerSettings_NoteTypes_Description {
            get {
                return ResourceManager.GetString("PersonNotesConverterFieldInnerSettings_NoteTypes_Description", resourceCulture);
            }
        }
        
        public static string PersonNotesConverterFieldInnerSettings_NoteTypes_DisplayName {
            get {
                return ResourceManager.GetString("PersonNotesConverterFieldInnerSettings_NoteTypes_DisplayName", resourceCulture);
            }
        }
        
        public static string PersonNotesConverterFieldInnerSettings_OnlyOwnEntries_Description {
            get {
                return ResourceManager.GetString("PersonNotesConverterFieldInnerSettings_OnlyOwnEntries_Description", resourceCulture);
            }
        }
        
        public static string PersonNotesConverterFieldInnerSettings_OnlyOwnEntries_DisplayName {
            get {
                return ResourceManager.GetString("PersonNotesConverterFieldInnerSettings_OnlyOwnEntries_DisplayName", resourceCulture);
            }
        }
        
        public static string PersonPersonSeperator_Caption {
            get {
                return ResourceManager.GetString("PersonPersonSeperator_Caption", resourceCulture);
            }
        }
        
        public static string PersonRepertoireConverterField_Description {
            get {
                return ResourceManager.GetString("PersonRepertoireConverterField_Description", resourceCulture);
            }
        }
        
        public static string PersonReportController_RemoveCurrentReportQuestion {
            get {
                return ResourceManager.GetString("PersonReportController_RemoveCurrentReportQuestion", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateDocument_HeaderTextIfIsCalculation {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateDocument_HeaderTextIfIsCalculation", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateDocument_HeaderTextIfNotIsCalculation {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateDocument_HeaderTextIfNotIsCalculation", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateDocument_TotalSumText {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateDocument_TotalSumText", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateTable_BonusColumnCaption {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateTable_BonusColumnCaption", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateTable_CostUnitColumnCaption {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateTable_CostUnitColumnCaption", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateTable_DateColumnCaption {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateTable_DateColumnCaption", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateTable_DayFeeColumnCaption {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateTable_DayFeeColumnCaption", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateTable_PersonColumnCaption {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateTable_PersonColumnCaption", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateTable_PersonnelNoColumnCaption {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateTable_PersonnelNoColumnCaption", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateTable_ProductionColumnCaption {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateTable_ProductionColumnCaption", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateTable_RoleColumnCaption {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateTable_RoleColumnCaption", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_CreateTable_WeekdayColumnCaption {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_CreateTable_WeekdayColumnCaption", resourceCulture);
            }
        }
        
        public static string PersonReportDocumentBuilder_DayFeeText {
            get {
                return ResourceManager.GetString("PersonReportDocumentBuilder_DayFeeText", resourceCulture);
            }
        }
        
        public static string Persons {
            get {
                return ResourceManager.GetString("Persons", resourceCulture);
            }
        }
        
        public static string PersonsGroupedByDepartmentTreeView_DepartmentsNodeText {
            get {
                return ResourceManager.GetString("PersonsGroupedByDepartmentTreeView_DepartmentsNodeText", resourceCulture);
            }
        }
        
        public static string PersonsGroupedByDepartmentTreeView_NoContractNodeText {
            get {
                return ResourceManager.GetString("PersonsGroupedByDepartmentTreeView_NoContractNodeText", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_Canceled_ShortText {
            get {
                return ResourceManager.GetString("PersStatusConverter_Canceled_ShortText", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_CreditableDaysOfEntryCount_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_CreditableDaysOfEntryCount_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_EndDate_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_EndDate_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_EndForced_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_EndForced_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_EndTime_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_EndTime_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_Inquiry_Code {
            get {
                return ResourceManager.GetString("PersStatusConverter_Inquiry_Code", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_AccountSum_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_AccountSum_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_AccountSumToDate_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_AccountSumToDate_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_AnnualCredit_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_AnnualCredit_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_AnnualEntitlement {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_AnnualEntitlement", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_AnnualForward_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_AnnualForward_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_CompensatedWeek_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_CompensatedWeek_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_From {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_From", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_IsCompensation_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_IsCompensation_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_remainingCreditTodate_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_remainingCreditTodate_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_RemainingCreditTotal_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_RemainingCreditTotal_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_RequestedAccountSum_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_RequestedAccountSum_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_PersStatusConverter_RequestedDays_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_PersStatusConverter_RequestedDays_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_Rejected_Code {
            get {
                return ResourceManager.GetString("PersStatusConverter_Rejected_Code", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_Request_Code {
            get {
                return ResourceManager.GetString("PersStatusConverter_Request_Code", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_ScheduledDays_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_ScheduledDays_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_StartDate_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_StartDate_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_StartForced_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_StartForced_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_StartTime_Description {
            get {
                return ResourceManager.GetString("PersStatusConverter_StartTime_Description", resourceCulture);
            }
        }
        
        public static string PersStatusConverter_To {
            get {
                return ResourceManager.GetString("PersStatusConverter_To", resourceCulture);
            }
        }

        public static string PersStatusList_ContactCategoryDisplayName {
            get {
                return ResourceManager.GetString("PersStatusList_ContactCategoryDisplayName", resourceCulture);
            }
        }
        
        public static string PersStatusList_ShowOnlyFirstOccurence_DisplayName {
            get {
                return ResourceManager.GetString("PersStatusList_ShowOnlyFirstOccurence_DisplayName", resourceCulture);
            }
        }
        
        public static string PersStatusList_Sort_DisplayName {
            get {
                return ResourceManager.GetString("PersStatusList_Sort_DisplayName", resourceCulture);
            }
        }
        
        public static string PersStatusListConverterField_Description {
            get {
                return ResourceManager.GetString("PersStatusListConverterField_Description", resourceCulture);
            }
        }
        
        public static string PersStatusListConverterField_FemaleText {
            get {
                return ResourceManager.GetString("PersStatusListConverterField_FemaleText", resourceCulture);
            }
        }
        
        public static string PersStatusListConverterField_MaleText {
            get {
                return ResourceManager.GetString("PersStatusListConverterField_MaleText", resourceCulture);
            }
        }
        
        public static string PersStatusListConverterField_OthersText {
            get {
                return ResourceManager.GetString("PersStatusListConverterField_OthersText", resourceCulture);
            }
        }
        
        public static string PersStatusListConverterFieldInnerSetting_GroupSeperator_Caption {
            get {
                return ResourceManager.GetString("PersStatusListConverterFieldInnerSetting_GroupSeperator_Caption", resourceCulture);
            }
        }
        
        public static string PersStatusSort_DateTime {
            get {
                return ResourceManager.GetString("PersStatusSort_DateTime", resourceCulture);
            }
        }
    }
}
