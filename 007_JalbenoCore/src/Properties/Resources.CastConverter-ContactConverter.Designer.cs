namespace Jalbeno.Core.Properties {
    public partial class Resources {
        
        public static string CastConverter_EndOffsetMinutesDescription {
            get {
                return ResourceManager.GetString("CastConverter_EndOffsetMinutesDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_EndWorkingTimeDescription {
            get {
                return ResourceManager.GetString("CastConverter_EndWorkingTimeDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_FieldPerson_Description {
            get {
                return ResourceManager.GetString("CastConverter_FieldPerson_Description", resourceCulture);
            }
        }
        
        public static string CastConverter_FieldRole_Description {
            get {
                return ResourceManager.GetString("CastConverter_FieldRole_Description", resourceCulture);
            }
        }
        
        public static string CastConverter_Position_Description {
            get {
                return ResourceManager.GetString("CastConverter_Position_Description", resourceCulture);
            }
        }
        
        public static string CastConverter_SetupTimeAfterEndDescription {
            get {
                return ResourceManager.GetString("CastConverter_SetupTimeAfterEndDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_SetupTimeAfterEndHoursDescription {
            get {
                return ResourceManager.GetString("CastConverter_SetupTimeAfterEndHoursDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_SetupTimeAfterEndMinutesDescription {
            get {
                return ResourceManager.GetString("CastConverter_SetupTimeAfterEndMinutesDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_SetupTimeBeforeStart_Description {
            get {
                return ResourceManager.GetString("CastConverter_SetupTimeBeforeStart_Description", resourceCulture);
            }
        }
        
        public static string CastConverter_SetupTimeBeforeStartHours_Description {
            get {
                return ResourceManager.GetString("CastConverter_SetupTimeBeforeStartHours_Description", resourceCulture);
            }
        }
        
        public static string CastConverter_SetupTimeBeforeStartMinutesDescription {
            get {
                return ResourceManager.GetString("CastConverter_SetupTimeBeforeStartMinutesDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_Start_Description {
            get {
                return ResourceManager.GetString("CastConverter_Start_Description", resourceCulture);
            }
        }
        
        public static string CastConverter_StartForced_Description {
            get {
                return ResourceManager.GetString("CastConverter_StartForced_Description", resourceCulture);
            }
        }
        
        public static string CastConverter_StartOffsetMinutesDescription {
            get {
                return ResourceManager.GetString("CastConverter_StartOffsetMinutesDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_StartWorkingTimeDescription {
            get {
                return ResourceManager.GetString("CastConverter_StartWorkingTimeDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_TimesDescription {
            get {
                return ResourceManager.GetString("CastConverter_TimesDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_TimesForcedDescription {
            get {
                return ResourceManager.GetString("CastConverter_TimesForcedDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_WorkingTimeHoursDescription {
            get {
                return ResourceManager.GetString("CastConverter_WorkingTimeHoursDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_WorkingTimeMinutesDescription {
            get {
                return ResourceManager.GetString("CastConverter_WorkingTimeMinutesDescription", resourceCulture);
            }
        }
        
        public static string CastConverter_WorkingTimesDescription {
            get {
                return ResourceManager.GetString("CastConverter_WorkingTimesDescription", resourceCulture);
            }
        }
        
        public static string CastConverterField_Description {
            get {
                return ResourceManager.GetString("CastConverterField_Description", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_CastStatus {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_CastStatus", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_GroupFormat_Caption {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_GroupFormat_Caption", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_GroupFormat_Description {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_GroupFormat_Description", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_Grouping_Caption {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_Grouping_Caption", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_Grouping_Desc {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_Grouping_Desc", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_GroupingHideFirstPeriod_Caption {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_GroupingHideFirstPeriod_Caption", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_GroupingHideFirstPeriod_Description {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_GroupingHideFirstPeriod_Description", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_GroupSeperator_Caption {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_GroupSeperator_Caption", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_LepoPlacardFilterCaption {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_LepoPlacardFilterCaption", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_LepoPlacardFilterDesc {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_LepoPlacardFilterDesc", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_ModulfilterCaption {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_ModulfilterCaption", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_OnlyCoachCaption {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_OnlyCoachCaption", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_OnlyCoachDescription {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_OnlyCoachDescription", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_SecondaryGrouping_Description {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_SecondaryGrouping_Description", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_SecondaryGrouping_DisplayName {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_SecondaryGrouping_DisplayName", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_SecondaryGroupingFormat_Description {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_SecondaryGroupingFormat_Description", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_SecondaryGroupingSeperator_Description {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_SecondaryGroupingSeperator_Description", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_SecondaryGroupingSeperator_DisplayName {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_SecondaryGroupingSeperator_DisplayName", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_TextBeforeGroupMembers_Caption {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_TextBeforeGroupMembers_Caption", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_TextBeforeGroupMembers_Description {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_TextBeforeGroupMembers_Description", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_UnderstudyPositionsFrom_Description {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_UnderstudyPositionsFrom_Description", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_UnderstudyPositionsFrom_DisplayName {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_UnderstudyPositionsFrom_DisplayName", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_UnderstudyPositionsUpTo_Description {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_UnderstudyPositionsUpTo_Description", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_UnderstudyPositionsUpTo_DisplayName {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_UnderstudyPositionsUpTo_DisplayName", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_UsePrintRoleCaption {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_UsePrintRoleCaption", resourceCulture);
            }
        }
        
        public static string CastConverterFieldInnerSetting_UsePrintRoleDesc {
            get {
                return ResourceManager.GetString("CastConverterFieldInnerSetting_UsePrintRoleDesc", resourceCulture);
            }
        }
        
        public static string CastConverterNegativePersonList_DisplayName {
            get {
                return ResourceManager.GetString("CastConverterNegativePersonList_DisplayName", resourceCulture);
            }
        }
        
        public static string CastFeeManager_GetCastFees_NoSeasonForPeriod {
            get {
                return ResourceManager.GetString("CastFeeManager_GetCastFees_NoSeasonForPeriod", resourceCulture);
            }
        }
        
        public static string CastFeeManager_Incl_RehFee {
            get {
                return ResourceManager.GetString("CastFeeManager_Incl_RehFee", resourceCulture);
            }
        }
        
        public static string CastFieldFilter_Lepo {
            get {
                return ResourceManager.GetString("CastFieldFilter_Lepo", resourceCulture);
            }
        }
        
        public static string CastFieldFilter_None {
            get {
                return ResourceManager.GetString("CastFieldFilter_None", resourceCulture);
            }
        }
        
        public static string CastFieldFilter_Placard {
            get {
                return ResourceManager.GetString("CastFieldFilter_Placard", resourceCulture);
            }
        }
        
        public static string CastGrouping_None {
            get {
                return ResourceManager.GetString("CastGrouping_None", resourceCulture);
            }
        }
        
        public static string CastGrouping_ProductionPart {
            get {
                return ResourceManager.GetString("CastGrouping_ProductionPart", resourceCulture);
            }
        }
        
        public static string CastGrouping_ProductionPartStart {
            get {
                return ResourceManager.GetString("CastGrouping_ProductionPartStart", resourceCulture);
            }
        }
        
        public static string CastGrouping_ProductionPartStartEnd {
            get {
                return ResourceManager.GetString("CastGrouping_ProductionPartStartEnd", resourceCulture);
            }
        }
        
        public static string CastGrouping_ProductionPartStartEndForced {
            get {
                return ResourceManager.GetString("CastGrouping_ProductionPartStartEndForced", resourceCulture);
            }
        }
        
        public static string CastGrouping_StartEnd {
            get {
                return ResourceManager.GetString("CastGrouping_StartEnd", resourceCulture);
            }
        }
        
        public static string CastGrouping_Time {
            get {
                return ResourceManager.GetString("CastGrouping_Time", resourceCulture);
            }
        }
        
        public static string CastListGrouping_DisplayName {
            get {
                return ResourceManager.GetString("CastListGrouping_DisplayName", resourceCulture);
            }
        }
        
        public static string CastNotDefaultSettings_CategoryCaption {
            get {
                return ResourceManager.GetString("CastNotDefaultSettings_CategoryCaption", resourceCulture);
            }
        }
        
        public static string CastRepertoire_GetRepertoireByRole_fromCast {
            get {
                return ResourceManager.GetString("CastRepertoire_GetRepertoireByRole_fromCast", resourceCulture);
            }
        }
        
        public static string CastRepertoire_GetRepertoireByRole_lastPerformance {
            get {
                return ResourceManager.GetString("CastRepertoire_GetRepertoireByRole_lastPerformance", resourceCulture);
            }
        }
        
        public static string CastRepertoire_GetRepertoireByRole_nextPerformance {
            get {
                return ResourceManager.GetString("CastRepertoire_GetRepertoireByRole_nextPerformance", resourceCulture);
            }
        }
        
        public static string CastSumConverterField_Description {
            get {
                return ResourceManager.GetString("CastSumConverterField_Description", resourceCulture);
            }
        }
        
        public static string CastWarningsDashboardViewProvider_Name {
            get {
                return ResourceManager.GetString("CastWarningsDashboardViewProvider_Name", resourceCulture);
            }
        }
        
        public static string castWithContract {
            get {
                return ResourceManager.GetString("castWithContract", resourceCulture);
            }
        }
        
        public static string CategorieColorsDialogCaption {
            get {
                return ResourceManager.GetString("CategorieColorsDialogCaption", resourceCulture);
            }
        }
        
        public static string Categories {
            get {
                return ResourceManager.GetString("Categories", resourceCulture);
            }
        }
        
        public static string CategoriesOutputListStringFormat {
            get {
                return ResourceManager.GetString("CategoriesOutputListStringFormat", resourceCulture);
            }
        }
        
        public static string CertificateExtensions_BasicDetails {
            get {
                return ResourceManager.GetString("CertificateExtensions_BasicDetails", resourceCulture);
            }
        }
        
        public static string ChecklistConverterField_Group_DisplayName {
            get {
                return ResourceManager.GetString("ChecklistConverterField_Group_DisplayName", resourceCulture);
            }
        }
        
        public static string ChecklistConverterField_ItemStatus_DisplayName {
            get {
                return ResourceManager.GetString("ChecklistConverterField_ItemStatus_DisplayName", resourceCulture);
            }
        }
        
        public static string ChecklistConverterField_OnlyAvailable_DisplayName {
            get {
                return ResourceManager.GetString("ChecklistConverterField_OnlyAvailable_DisplayName", resourceCulture);
            }
        }
        
        public static string CheckListItemConverter_Available_Description {
            get {
                return ResourceManager.GetString("CheckListItemConverter_Available_Description", resourceCulture);
            }
        }
        
        public static string CheckListItemConverter_Description_Description {
            get {
                return ResourceManager.GetString("CheckListItemConverter_Description_Description", resourceCulture);
            }
        }
        
        public static string CheckListItemConverter_IsMain_Description {
            get {
                return ResourceManager.GetString("CheckListItemConverter_IsMain_Description", resourceCulture);
            }
        }
        
        public static string CheckListItemConverter_ListingSort_Description {
            get {
                return ResourceManager.GetString("CheckListItemConverter_ListingSort_Description", resourceCulture);
            }
        }
        
        public static string CheckListItemConverter_Name_Description {
            get {
                return ResourceManager.GetString("CheckListItemConverter_Name_Description", resourceCulture);
            }
        }
        
        public static string CheckListItemConverter_Note_Description {
            get {
                return ResourceManager.GetString("CheckListItemConverter_Note_Description", resourceCulture);
            }
        }
        
        public static string CheckListItemConverter_Sort_Description {
            get {
                return ResourceManager.GetString("CheckListItemConverter_Sort_Description", resourceCulture);
            }
        }
        
        public static string CheckListItemConverter_Status_Description {
            get {
                return ResourceManager.GetString("CheckListItemConverter_Status_Description", resourceCulture);
            }
        }
        
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        
        public static string CollectiveOrPersonFilter_Name {
            get {
                return ResourceManager.GetString("CollectiveOrPersonFilter_Name", resourceCulture);
            }
        }
        
        public static string CollectivesOrPersonsFilter_Both {
            get {
                return ResourceManager.GetString("CollectivesOrPersonsFilter_Both", resourceCulture);
            }
        }
        
        public static string CollectivesOrPersonsFilter_Collectives {
            get {
                return ResourceManager.GetString("CollectivesOrPersonsFilter_Collectives", resourceCulture);
            }
        }
        
        public static string CollectivesOrPersonsFilter_Persons {
            get {
                return ResourceManager.GetString("CollectivesOrPersonsFilter_Persons", resourceCulture);
            }
        }
        
        public static string ColorGridColumn_UpdateColor_PropertyIsNotOfTypeColorException {
            get {
                return ResourceManager.GetString("ColorGridColumn_UpdateColor_PropertyIsNotOfTypeColorException", resourceCulture);
            }
        }
        
        public static string ColorGridColumn_UpdateColor_PropertyNotFoundException {
            get {
                return ResourceManager.GetString("ColorGridColumn_UpdateColor_PropertyNotFoundException", resourceCulture);
            }
        }
        
        public static string ColorPickerDialog_DefaultColorButtonShortText {
            get {
                return ResourceManager.GetString("ColorPickerDialog_DefaultColorButtonShortText", resourceCulture);
            }
        }
        
        public static string ColorPickerDialog_DefaultColorButtonText {
            get {
                return ResourceManager.GetString("ColorPickerDialog_DefaultColorButtonText", resourceCulture);
            }
        }
        
        public static string ColorSwatchControl_AddSelectedToCustomColorsToolStripItemText {
            get {
                return ResourceManager.GetString("ColorSwatchControl_AddSelectedToCustomColorsToolStripItemText", resourceCulture);
            }
        }
        
        public static string ColorSwatchControl_AddToCustomColorsToolStripItemText {
            get {
                return ResourceManager.GetString("ColorSwatchControl_AddToCustomColorsToolStripItemText", resourceCulture);
            }
        }
        
        public static string ColorSwatchControl_ColorDetailsToolTipText_HSB {
            get {
                return ResourceManager.GetString("ColorSwatchControl_ColorDetailsToolTipText_HSB", resourceCulture);
            }
        }
        
        public static string ColorSwatchControl_ColorDetailsToolTipText_RGB {
            get {
                return ResourceManager.GetString("ColorSwatchControl_ColorDetailsToolTipText_RGB", resourceCulture);
            }
        }
        
        public static string ColorSwatchControl_CustomColorsCaption {
            get {
                return ResourceManager.GetString("ColorSwatchControl_CustomColorsCaption", resourceCulture);
            }
        }
        
        public static string ColorSwatchControl_RemoveAllColorsToolStripItemText {
            get {
                return ResourceManager.GetString("ColorSwatchControl_RemoveAllColorsToolStripItemText", resourceCulture);
            }
        }
        
        public static string ColorSwatchControl_RemoveColorToolStripItemText {
            get {
                return ResourceManager.GetString("ColorSwatchControl_RemoveColorToolStripItemText", resourceCulture);
            }
        }
        
        public static string ColorSwatchControl_SelectColorToolStripItemText {
            get {
                return ResourceManager.GetString("ColorSwatchControl_SelectColorToolStripItemText", resourceCulture);
            }
        }
        
        public static string ComEntryConverter_FieldDescription_IsBusiness {
            get {
                return ResourceManager.GetString("ComEntryConverter_FieldDescription_IsBusiness", resourceCulture);
            }
        }
        
        public static string ComEntryConverter_FieldDescription_Note {
            get {
                return ResourceManager.GetString("ComEntryConverter_FieldDescription_Note", resourceCulture);
            }
        }
        
        public static string ComEntryConverter_FieldDescription_Type {
            get {
                return ResourceManager.GetString("ComEntryConverter_FieldDescription_Type", resourceCulture);
            }
        }
        
        public static string ComEntryConverter_FieldDescription_Value {
            get {
                return ResourceManager.GetString("ComEntryConverter_FieldDescription_Value", resourceCulture);
            }
        }
        
        public static string ComEntryConverterField_Description {
            get {
                return ResourceManager.GetString("ComEntryConverterField_Description", resourceCulture);
            }
        }
        
        public static string ComEntryConverterFieldInnerSettings_Placeholder_DisplayName {
            get {
                return ResourceManager.GetString("ComEntryConverterFieldInnerSettings_Placeholder_DisplayName", resourceCulture);
            }
        }
        
        public static string ComEntryConverterFieldInnerSettings_SecretEntriesDisplayStyle_Description {
            get {
                return ResourceManager.GetString("ComEntryConverterFieldInnerSettings_SecretEntriesDisplayStyle_Description", resourceCulture);
            }
        }
        
        public static string ComEntryConverterFieldInnerSettings_SecretEntriesDisplayStyle_DisplayName {
            get {
                return ResourceManager.GetString("ComEntryConverterFieldInnerSettings_SecretEntriesDisplayStyle_DisplayName", resourceCulture);
            }
        }
        
        public static string ComEntryConverterFieldInnerSettings_Types_DisplayName {
            get {
                return ResourceManager.GetString("ComEntryConverterFieldInnerSettings_Types_DisplayName", resourceCulture);
            }
        }
        
        public static string CommandService_GetCommand_CommandNotRegisteredLogText {
            get {
                return ResourceManager.GetString("CommandService_GetCommand_CommandNotRegisteredLogText", resourceCulture);
            }
        }
        
        public static string CommandService_RegisterCommand_CommandWithSameIdAlreadyRegisteredLogText {
            get {
                return ResourceManager.GetString("CommandService_RegisterCommand_CommandWithSameIdAlreadyRegisteredLogText", resourceCulture);
            }
        }
        
        public static string CommonImageAttachmentConverterFieldInnerSettings_ImageNumber {
            get {
                return ResourceManager.GetString("CommonImageAttachmentConverterFieldInnerSettings_ImageNumber", resourceCulture);
            }
        }
        
        public static string CommonImageAttachmentConverterFieldInnerSettings_ImageNumber_Description {
            get {
                return ResourceManager.GetString("CommonImageAttachmentConverterFieldInnerSettings_ImageNumber_Description", resourceCulture);
            }
        }
        
        public static string ConnectionTypes_ContactCategory {
            get {
                return ResourceManager.GetString("ConnectionTypes_ContactCategory", resourceCulture);
            }
        }
        
        public static string ConnectionTypes_DisplayName {
            get {
                return ResourceManager.GetString("ConnectionTypes_DisplayName", resourceCulture);
            }
        }
        
        public static string ContactCategories {
            get {
                return ResourceManager.GetString("ContactCategories", resourceCulture);
            }
        }
        
        public static string ContactConverter_AcademicTitleDescription {
            get {
                return ResourceManager.GetString("ContactConverter_AcademicTitleDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_AddressDescription {
            get {
                return ResourceManager.GetString("ContactConverter_AddressDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_AddressSalutation {
            get {
                return ResourceManager.GetString("ContactConverter_AddressSalutation", resourceCulture);
            }
        }
        
        public static string ContactConverter_AssignmentLetterSalutationDescription {
            get {
                return ResourceManager.GetString("ContactConverter_AssignmentLetterSalutationDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_CityDescription {
            get {
                return ResourceManager.GetString("ContactConverter_CityDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_CivilFirstNameValue_Description {
            get {
                return ResourceManager.GetString("ContactConverter_CivilFirstNameValue_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_CODescription {
            get {
                return ResourceManager.GetString("ContactConverter_CODescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_ContactCategoryDescription {
            get {
                return ResourceManager.GetString("ContactConverter_ContactCategoryDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_ContactConverter_CivilLastNameValue_Description {
            get {
                return ResourceManager.GetString("ContactConverter_ContactConverter_CivilLastNameValue_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_ContactConverter_CivilNameValue_Description {
            get {
                return ResourceManager.GetString("ContactConverter_ContactConverter_CivilNameValue_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_CountryCodeDescription {
            get {
                return ResourceManager.GetString("ContactConverter_CountryCodeDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_CountryDescription {
            get {
                return ResourceManager.GetString("ContactConverter_CountryDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_CreatedOn_Description {
            get {
                return ResourceManager.GetString("ContactConverter_CreatedOn_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_Email_Description {
            get {
                return ResourceManager.GetString("ContactConverter_Email_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_EmailCom_Description {
            get {
                return ResourceManager.GetString("ContactConverter_EmailCom_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_EmailComs_Description {
            get {
                return ResourceManager.GetString("ContactConverter_EmailComs_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_Emails_Description {
            get {
                return ResourceManager.GetString("ContactConverter_Emails_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_FirstEmail_Description {
            get {
                return ResourceManager.GetString("ContactConverter_FirstEmail_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_FirstFax_Description {
            get {
                return ResourceManager.GetString("ContactConverter_FirstFax_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_FirstLandLine_Description {
            get {
                return ResourceManager.GetString("ContactConverter_FirstLandLine_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_FirstMobilePhone_Description {
            get {
                return ResourceManager.GetString("ContactConverter_FirstMobilePhone_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_FirstNameDescription {
            get {
                return ResourceManager.GetString("ContactConverter_FirstNameDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_FirstNameFirstLetterDescription {
            get {
                return ResourceManager.GetString("ContactConverter_FirstNameFirstLetterDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_FirstNameShortDescription {
            get {
                return ResourceManager.GetString("ContactConverter_FirstNameShortDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_FirstPhone_Description {
            get {
                return ResourceManager.GetString("ContactConverter_FirstPhone_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_FullNameAcademicDescription {
            get {
                return ResourceManager.GetString("ContactConverter_FullNameAcademicDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_FullNameDescription {
            get {
                return ResourceManager.GetString("ContactConverter_FullNameDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_FullSalutationDescription {
            get {
                return ResourceManager.GetString("ContactConverter_FullSalutationDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_FunctionDescription {
            get {
                return ResourceManager.GetString("ContactConverter_FunctionDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_GetFields_companyname_Description {
            get {
                return ResourceManager.GetString("ContactConverter_GetFields_companyname_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_InactiveDescription {
            get {
                return ResourceManager.GetString("ContactConverter_InactiveDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_LastModified_Description {
            get {
                return ResourceManager.GetString("ContactConverter_LastModified_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_LastModifiedOn2_Description {
            get {
                return ResourceManager.GetString("ContactConverter_LastModifiedOn2_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_LastModifiedOn3_Description {
            get {
                return ResourceManager.GetString("ContactConverter_LastModifiedOn3_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_LastNameDescription {
            get {
                return ResourceManager.GetString("ContactConverter_LastNameDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_LastNameFirstLetterDescription {
            get {
                return ResourceManager.GetString("ContactConverter_LastNameFirstLetterDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_LetterSalutationDescription {
            get {
                return ResourceManager.GetString("ContactConverter_LetterSalutationDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_MailingAddressDescription {
            get {
                return ResourceManager.GetString("ContactConverter_MailingAddressDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_MobilePhone_Description {
            get {
                return ResourceManager.GetString("ContactConverter_MobilePhone_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_MobilePhoneCom_Description {
            get {
                return ResourceManager.GetString("ContactConverter_MobilePhoneCom_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_MobilePhoneComs_Description {
            get {
                return ResourceManager.GetString("ContactConverter_MobilePhoneComs_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_MobilePhones_Description {
            get {
                return ResourceManager.GetString("ContactConverter_MobilePhones_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_NameWithFirstNameShortDescription {
            get {
                return ResourceManager.GetString("ContactConverter_NameWithFirstNameShortDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_PersonnelNoDescription {
            get {
                return ResourceManager.GetString("ContactConverter_PersonnelNoDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_PesonalSalutationDescription {
            get {
                return ResourceManager.GetString("ContactConverter_PesonalSalutationDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_Phone_Description {
            get {
                return ResourceManager.GetString("ContactConverter_Phone_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_PhoneCom_Description {
            get {
                return ResourceManager.GetString("ContactConverter_PhoneCom_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_PhoneComs_Description {
            get {
                return ResourceManager.GetString("ContactConverter_PhoneComs_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_Phones_Description {
            get {
                return ResourceManager.GetString("ContactConverter_Phones_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_PostalCodeDescription {
            get {
                return ResourceManager.GetString("ContactConverter_PostalCodeDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_SearchNameDescription {
            get {
                return ResourceManager.GetString("ContactConverter_SearchNameDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_StreetDescription {
            get {
                return ResourceManager.GetString("ContactConverter_StreetDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_TitleDescription {
            get {
                return ResourceManager.GetString("ContactConverter_TitleDescription", resourceCulture);
            }
        }
        
        public static string ContactConverter_Website_Description {
            get {
                return ResourceManager.GetString("ContactConverter_Website_Description", resourceCulture);
            }
        }
        
        public static string ContactConverter_Websites_Description {
            get {
                return ResourceManager.GetString("ContactConverter_Websites_Description", resourceCulture);
            }
        }
    }
}
