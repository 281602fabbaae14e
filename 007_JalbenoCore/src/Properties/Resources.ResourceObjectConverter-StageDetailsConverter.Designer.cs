namespace Jalbeno.Core.Properties {
    public partial class Resources {
        
        public static string ResourceObjectConverter_IdentificationCode {
            get {
                return ResourceManager.GetString("ResourceObjectConverter_IdentificationCode", resourceCulture);
            }
        }
        
        public static string ResourceObjectConverter_IsAssuredDescription {
            get {
                return ResourceManager.GetString("ResourceObjectConverter_IsAssuredDescription", resourceCulture);
            }
        }
        
        public static string ResourceObjectConverter_IsInactiveDescription {
            get {
                return ResourceManager.GetString("ResourceObjectConverter_IsInactiveDescription", resourceCulture);
            }
        }
        
        public static string ResourceObjectConverter_NameDescription {
            get {
                return ResourceManager.GetString("ResourceObjectConverter_NameDescription", resourceCulture);
            }
        }
        
        public static string ResourceObjectConverter_NoteDescription {
            get {
                return ResourceManager.GetString("ResourceObjectConverter_NoteDescription", resourceCulture);
            }
        }
        
        public static string ResourceObjectConverter_ResourceValueDescription {
            get {
                return ResourceManager.GetString("ResourceObjectConverter_ResourceValueDescription", resourceCulture);
            }
        }
        
        public static string ResourceObjectConverter_ValueEstimatedByDescription {
            get {
                return ResourceManager.GetString("ResourceObjectConverter_ValueEstimatedByDescription", resourceCulture);
            }
        }
        
        public static string ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_ActualMonetaryValue_Description {
            get {
                return ResourceManager.GetString("ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_ActualMonetaryValue_D" +
                        "escription", resourceCulture);
            }
        }
        
        public static string ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_End_Description {
            get {
                return ResourceManager.GetString("ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_End_Description", resourceCulture);
            }
        }
        
        public static string ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_IsPrivate_Description {
            get {
                return ResourceManager.GetString("ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_IsPrivate_Description" +
                        "", resourceCulture);
            }
        }
        
        public static string ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_Start_Description {
            get {
                return ResourceManager.GetString("ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_Start_Description", resourceCulture);
            }
        }
        
        public static string ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_DutyValueSum_Description {
            get {
                return ResourceManager.GetString("ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_DutyV" +
                        "alueSum_Description", resourceCulture);
            }
        }
        
        public static string ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_PrivateValueSum_Description {
            get {
                return ResourceManager.GetString("ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_Priva" +
                        "teValueSum_Description", resourceCulture);
            }
        }
        
        public static string ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_ValueSum_Description {
            get {
                return ResourceManager.GetString("ResourceObjectInsuranceDocumentConverter_ResourceObjectInsuranceDocumentConverter_ValueS" +
                        "um_Description", resourceCulture);
            }
        }
        
        public static string ResourceObjectMonetaryValueConverter_ResourceObjectMonetaryValueConverter_ValidFromDate_Description {
            get {
                return ResourceManager.GetString("ResourceObjectMonetaryValueConverter_ResourceObjectMonetaryValueConverter_ValidFromDate" +
                        "_Description", resourceCulture);
            }
        }
        
        public static string ResourceObjectMonetaryValueConverter_ResourceObjectMonetaryValueConverter_Valuation_Description {
            get {
                return ResourceManager.GetString("ResourceObjectMonetaryValueConverter_ResourceObjectMonetaryValueConverter_Valuation_Des" +
                        "cription", resourceCulture);
            }
        }
        
        public static string ResourceObjectMonetaryValueConverter_ResourceObjectMonetaryValueConverter_value_Description {
            get {
                return ResourceManager.GetString("ResourceObjectMonetaryValueConverter_ResourceObjectMonetaryValueConverter_value_Descrip" +
                        "tion", resourceCulture);
            }
        }
        
        public static string RoleArea_Caption {
            get {
                return ResourceManager.GetString("RoleArea_Caption", resourceCulture);
            }
        }
        
        public static string RoleBonus_TitleIfWithoutProduction {
            get {
                return ResourceManager.GetString("RoleBonus_TitleIfWithoutProduction", resourceCulture);
            }
        }
        
        public static string RoleCategoryConverter_RoleCategoryConverter_NameDescription {
            get {
                return ResourceManager.GetString("RoleCategoryConverter_RoleCategoryConverter_NameDescription", resourceCulture);
            }
        }
        
        public static string RoleCategoryConverter_RoleCategoryConverter_PointsDescription {
            get {
                return ResourceManager.GetString("RoleCategoryConverter_RoleCategoryConverter_PointsDescription", resourceCulture);
            }
        }
        
        public static string RoleConverter_EndOffsetHours_Description {
            get {
                return ResourceManager.GetString("RoleConverter_EndOffsetHours_Description", resourceCulture);
            }
        }
        
        public static string RoleConverter_EndOffsetMinutes_Description {
            get {
                return ResourceManager.GetString("RoleConverter_EndOffsetMinutes_Description", resourceCulture);
            }
        }
        
        public static string RoleConverter_SetupTime_Description {
            get {
                return ResourceManager.GetString("RoleConverter_SetupTime_Description", resourceCulture);
            }
        }
        
        public static string RoleConverter_SetupTimeMinutes_Description {
            get {
                return ResourceManager.GetString("RoleConverter_SetupTimeMinutes_Description", resourceCulture);
            }
        }
        
        public static string RoleConverter_StartOffsetHours_Description {
            get {
                return ResourceManager.GetString("RoleConverter_StartOffsetHours_Description", resourceCulture);
            }
        }
        
        public static string RoleConverter_StartOffsetMinutes_Description {
            get {
                return ResourceManager.GetString("RoleConverter_StartOffsetMinutes_Description", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_HasSetUpTimeFilterCaption {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_HasSetUpTimeFilterCaption", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_HasSetUpTimeFilterDescription {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_HasSetUpTimeFilterDescription", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_OnlyCoverFilterCaption {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_OnlyCoverFilterCaption", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_OnlyCoverFilterDescription {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_OnlyCoverFilterDescription", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_SecondaryGrouping_DisplayName {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_SecondaryGrouping_DisplayName", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_SecondaryGroupingFormat_Desc {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_SecondaryGroupingFormat_Desc", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_SecondaryGroupingSeparator_DisplayName {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_SecondaryGroupingSeparator_DisplayName", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_SecondaryGroupingShowEmptyRoleTypesCaption {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_SecondaryGroupingShowEmptyRoleTypesCaption", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_SecondaryGroupingShowEmptyRoleTypesDesc {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_SecondaryGroupingShowEmptyRoleTypesDesc", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_StarRoleFilterCaption {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_StarRoleFilterCaption", resourceCulture);
            }
        }
        
        public static string RoleConverterFieldInnerSetting_StarRoleFilterDescription {
            get {
                return ResourceManager.GetString("RoleConverterFieldInnerSetting_StarRoleFilterDescription", resourceCulture);
            }
        }
        
        public static string RoleFormat_Caption {
            get {
                return ResourceManager.GetString("RoleFormat_Caption", resourceCulture);
            }
        }
        
        public static string RoleRepertoireConverterField_Description {
            get {
                return ResourceManager.GetString("RoleRepertoireConverterField_Description", resourceCulture);
            }
        }
        
        public static string RoleSeperator_Caption {
            get {
                return ResourceManager.GetString("RoleSeperator_Caption", resourceCulture);
            }
        }
        
        public static string RoleToolTipSettings_ToolTipTitle_Rolleninformationen {
            get {
                return ResourceManager.GetString("RoleToolTipSettings_ToolTipTitle_Rolleninformationen", resourceCulture);
            }
        }
        
        public static string RoleUnderstudyCastConverterField_Description {
            get {
                return ResourceManager.GetString("RoleUnderstudyCastConverterField_Description", resourceCulture);
            }
        }
        
        public static string RosterEntryCompareConverter_CompareTextDescription {
            get {
                return ResourceManager.GetString("RosterEntryCompareConverter_CompareTextDescription", resourceCulture);
            }
        }
        
        public static string RosterEntryCompareConverter_GetCompareText_BothDutiesAreMissing {
            get {
                return ResourceManager.GetString("RosterEntryCompareConverter_GetCompareText_BothDutiesAreMissing", resourceCulture);
            }
        }
        
        public static string RosterEntryCompareConverter_GetCompareText_DutyWasDeleted {
            get {
                return ResourceManager.GetString("RosterEntryCompareConverter_GetCompareText_DutyWasDeleted", resourceCulture);
            }
        }
        
        public static string RosterEntryCompareConverter_GetCompareText_NewDutyAdded {
            get {
                return ResourceManager.GetString("RosterEntryCompareConverter_GetCompareText_NewDutyAdded", resourceCulture);
            }
        }
        
        public static string RosterEntryConverter_DateDescription {
            get {
                return ResourceManager.GetString("RosterEntryConverter_DateDescription", resourceCulture);
            }
        }
        
        public static string RuleCategoryCaption {
            get {
                return ResourceManager.GetString("RuleCategoryCaption", resourceCulture);
            }
        }
        
        public static string SalutationConverter_SalutationConverter_LocalisedSex_Description {
            get {
                return ResourceManager.GetString("SalutationConverter_SalutationConverter_LocalisedSex_Description", resourceCulture);
            }
        }
        
        public static string SalutationConverter_SalutationConverter_Sex_Description {
            get {
                return ResourceManager.GetString("SalutationConverter_SalutationConverter_Sex_Description", resourceCulture);
            }
        }
        
        public static string SchoolHolidayConverter_SchoolHolidayConverter_Code_Description {
            get {
                return ResourceManager.GetString("SchoolHolidayConverter_SchoolHolidayConverter_Code_Description", resourceCulture);
            }
        }
        
        public static string SchoolHolidayConverter_SchoolHolidayConverter_End_Description {
            get {
                return ResourceManager.GetString("SchoolHolidayConverter_SchoolHolidayConverter_End_Description", resourceCulture);
            }
        }
        
        public static string SchoolHolidayConverter_SchoolHolidayConverter_Name_Description {
            get {
                return ResourceManager.GetString("SchoolHolidayConverter_SchoolHolidayConverter_Name_Description", resourceCulture);
            }
        }
        
        public static string SchoolHolidayConverter_SchoolHolidayConverter_RegionCode_Description {
            get {
                return ResourceManager.GetString("SchoolHolidayConverter_SchoolHolidayConverter_RegionCode_Description", resourceCulture);
            }
        }
        
        public static string SchoolHolidayConverter_SchoolHolidayConverter_Start_Description {
            get {
                return ResourceManager.GetString("SchoolHolidayConverter_SchoolHolidayConverter_Start_Description", resourceCulture);
            }
        }
        
        public static string SchoolHolidayListConverterField_Description {
            get {
                return ResourceManager.GetString("SchoolHolidayListConverterField_Description", resourceCulture);
            }
        }
        
        public static string SecondaryBasicCastGrouping_None {
            get {
                return ResourceManager.GetString("SecondaryBasicCastGrouping_None", resourceCulture);
            }
        }
        
        public static string SecondaryBasicCastGrouping_Role {
            get {
                return ResourceManager.GetString("SecondaryBasicCastGrouping_Role", resourceCulture);
            }
        }
        
        public static string SecondaryCastGrouping_Collective {
            get {
                return ResourceManager.GetString("SecondaryCastGrouping_Collective", resourceCulture);
            }
        }
        
        public static string SecondaryCastGrouping_None {
            get {
                return ResourceManager.GetString("SecondaryCastGrouping_None", resourceCulture);
            }
        }
        
        public static string SecondaryCastGrouping_Person {
            get {
                return ResourceManager.GetString("SecondaryCastGrouping_Person", resourceCulture);
            }
        }
        
        public static string SecondaryCastGrouping_Role {
            get {
                return ResourceManager.GetString("SecondaryCastGrouping_Role", resourceCulture);
            }
        }
        
        public static string SecondaryRoleGrouping_None {
            get {
                return ResourceManager.GetString("SecondaryRoleGrouping_None", resourceCulture);
            }
        }
        
        public static string SecondaryRoleGrouping_RoleType {
            get {
                return ResourceManager.GetString("SecondaryRoleGrouping_RoleType", resourceCulture);
            }
        }
        
        public static string SecretEntriesDisplayStyle_Hide {
            get {
                return ResourceManager.GetString("SecretEntriesDisplayStyle_Hide", resourceCulture);
            }
        }
        
        public static string SecretEntriesDisplayStyle_Placeholder {
            get {
                return ResourceManager.GetString("SecretEntriesDisplayStyle_Placeholder", resourceCulture);
            }
        }
        
        public static string SecretEntriesDisplayStyle_Show {
            get {
                return ResourceManager.GetString("SecretEntriesDisplayStyle_Show", resourceCulture);
            }
        }
        
        public static string SecurityService_SetUserPermissions_Failed {
            get {
                return ResourceManager.GetString("SecurityService_SetUserPermissions_Failed", resourceCulture);
            }
        }
        
        public static string SelectMailingReceiverControl_DeliveryType_Caption {
            get {
                return ResourceManager.GetString("SelectMailingReceiverControl_DeliveryType_Caption", resourceCulture);
            }
        }
        
        public static string SelectMailingReceiverControl_Receiver_Caption {
            get {
                return ResourceManager.GetString("SelectMailingReceiverControl_Receiver_Caption", resourceCulture);
            }
        }
        
        public static string SelectMailingReceiverControl_ReceiverAddressCaption {
            get {
                return ResourceManager.GetString("SelectMailingReceiverControl_ReceiverAddressCaption", resourceCulture);
            }
        }
        
        public static string SettingsDialogCSV_Colon {
            get {
                return ResourceManager.GetString("SettingsDialogCSV_Colon", resourceCulture);
            }
        }
        
        public static string SettingsDialogCSV_Comma {
            get {
                return ResourceManager.GetString("SettingsDialogCSV_Comma", resourceCulture);
            }
        }
        
        public static string SettingsDialogCSV_Equal {
            get {
                return ResourceManager.GetString("SettingsDialogCSV_Equal", resourceCulture);
            }
        }
        
        public static string SettingsDialogCSV_Nothing {
            get {
                return ResourceManager.GetString("SettingsDialogCSV_Nothing", resourceCulture);
            }
        }
        
        public static string SettingsDialogCSV_Quote {
            get {
                return ResourceManager.GetString("SettingsDialogCSV_Quote", resourceCulture);
            }
        }
        
        public static string SettingsDialogCSV_Semicolon {
            get {
                return ResourceManager.GetString("SettingsDialogCSV_Semicolon", resourceCulture);
            }
        }
        
        public static string SettingsDialogCSV_Space {
            get {
                return ResourceManager.GetString("SettingsDialogCSV_Space", resourceCulture);
            }
        }
        
        public static string SettingsDialogCSV_Tabstopp {
            get {
                return ResourceManager.GetString("SettingsDialogCSV_Tabstopp", resourceCulture);
            }
        }
        
        public static string SettingsService_GetSettingsInfo_GivenTypeHasNoSettingsAttributeException {
            get {
                return ResourceManager.GetString("SettingsService_GetSettingsInfo_GivenTypeHasNoSettingsAttributeException", resourceCulture);
            }
        }
        
        public static string SexFilter_Caption {
            get {
                return ResourceManager.GetString("SexFilter_Caption", resourceCulture);
            }
        }
        
        public static string ShiftNote_ApplicationForLeave {
            get {
                return ResourceManager.GetString("ShiftNote_ApplicationForLeave", resourceCulture);
            }
        }
        
        public static string ShiftNote_Leave_Approved {
            get {
                return ResourceManager.GetString("ShiftNote_Leave_Approved", resourceCulture);
            }
        }
        
        public static string ShiftNote_Leave_Request {
            get {
                return ResourceManager.GetString("ShiftNote_Leave_Request", resourceCulture);
            }
        }
        
        public static string ShiftNote_Sick_Approved {
            get {
                return ResourceManager.GetString("ShiftNote_Sick_Approved", resourceCulture);
            }
        }
        
        public static string ShiftNote_Sick_Request {
            get {
                return ResourceManager.GetString("ShiftNote_Sick_Request", resourceCulture);
            }
        }
        
        public static string ShiftNote_SickNote {
            get {
                return ResourceManager.GetString("ShiftNote_SickNote", resourceCulture);
            }
        }
        
        public static string ShiftNote_SickPrint_Approved {
            get {
                return ResourceManager.GetString("ShiftNote_SickPrint_Approved", resourceCulture);
            }
        }
        
        public static string ShiftNote_SickPrint_Request {
            get {
                return ResourceManager.GetString("ShiftNote_SickPrint_Request", resourceCulture);
            }
        }
        
        public static string ShiftNote_Subject {
            get {
                return ResourceManager.GetString("ShiftNote_Subject", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_AccountSum_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_AccountSum_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_AccountSumToDate_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_AccountSumToDate_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_AnnualCredit__Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_AnnualCredit__Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_AnnualEntitlement_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_AnnualEntitlement_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_AnnualForward_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_AnnualForward_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_AnnualForwardSum_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_AnnualForwardSum_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_AnnualForwardToDate_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_AnnualForwardToDate_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_Note_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_Note_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_RemainingCreditToDate_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_RemainingCreditToDate_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_RemainingCreditToStatusEnd_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_RemainingCreditToStatusEnd_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_RemainingCreditTotal_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_RemainingCreditTotal_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_StatusDayCount_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_StatusDayCount_Description", resourceCulture);
            }
        }
        
        public static string ShiftNoteConverter_ShiftNoteConverter_ValueToDate_Description {
            get {
                return ResourceManager.GetString("ShiftNoteConverter_ShiftNoteConverter_ValueToDate_Description", resourceCulture);
            }
        }
        
        public static string ShowContractTypeDepartmentMatrixDialog_DialogText {
            get {
                return ResourceManager.GetString("ShowContractTypeDepartmentMatrixDialog_DialogText", resourceCulture);
            }
        }
        
        public static string ShowOnlyOnPremiereActivity_Caption {
            get {
                return ResourceManager.GetString("ShowOnlyOnPremiereActivity_Caption", resourceCulture);
            }
        }
        
        public static string SmtpAuthenticationSettings_Validate_UsernameRequired {
            get {
                return ResourceManager.GetString("SmtpAuthenticationSettings_Validate_UsernameRequired", resourceCulture);
            }
        }
        
        public static string SmtpAuthenticationType_Anonymous {
            get {
                return ResourceManager.GetString("SmtpAuthenticationType_Anonymous", resourceCulture);
            }
        }
        
        public static string SmtpAuthenticationType_UsernameAndPassword {
            get {
                return ResourceManager.GetString("SmtpAuthenticationType_UsernameAndPassword", resourceCulture);
            }
        }
        
        public static string SmtpAuthenticationType_WindowsAuthentication {
            get {
                return ResourceManager.GetString("SmtpAuthenticationType_WindowsAuthentication", resourceCulture);
            }
        }
        
        public static string SmtpMailerService_SendMailTo_InvalidSmtpSettings {
            get {
                return ResourceManager.GetString("SmtpMailerService_SendMailTo_InvalidSmtpSettings", resourceCulture);
            }
        }
        
        public static string SmtpSenderSettings_Validate_SenderEmailAddressRequired {
            get {
                return ResourceManager.GetString("SmtpSenderSettings_Validate_SenderEmailAddressRequired", resourceCulture);
            }
        }
        
        public static string SmtpServerSettings_Validate_PortRequired {
            get {
                return ResourceManager.GetString("SmtpServerSettings_Validate_PortRequired", resourceCulture);
            }
        }
        
        public static string SmtpServerSettings_Validate_ServerRequired {
            get {
                return ResourceManager.GetString("SmtpServerSettings_Validate_ServerRequired", resourceCulture);
            }
        }
        
        public static string Sort_CastSort {
            get {
                return ResourceManager.GetString("Sort_CastSort", resourceCulture);
            }
        }
        
        public static string Sort_Creation {
            get {
                return ResourceManager.GetString("Sort_Creation", resourceCulture);
            }
        }
        
        public static string Sort_Lepo {
            get {
                return ResourceManager.GetString("Sort_Lepo", resourceCulture);
            }
        }
        
        public static string Sort_PersonName {
            get {
                return ResourceManager.GetString("Sort_PersonName", resourceCulture);
            }
        }
        
        public static string Sort_Placard {
            get {
                return ResourceManager.GetString("Sort_Placard", resourceCulture);
            }
        }
        
        public static string Sort_RoleName {
            get {
                return ResourceManager.GetString("Sort_RoleName", resourceCulture);
            }
        }
        
        public static string Sort_RoleSort {
            get {
                return ResourceManager.GetString("Sort_RoleSort", resourceCulture);
            }
        }
        
        public static string Sort_SetupTime {
            get {
                return ResourceManager.GetString("Sort_SetupTime", resourceCulture);
            }
        }
        
        public static string Sort_Sex {
            get {
                return ResourceManager.GetString("Sort_Sex", resourceCulture);
            }
        }
        
        public static string Sorting_Caption {
            get {
                return ResourceManager.GetString("Sorting_Caption", resourceCulture);
            }
        }
        
        public static string SqlServerAuthenticationMode_Integrated {
            get {
                return ResourceManager.GetString("SqlServerAuthenticationMode_Integrated", resourceCulture);
            }
        }
        
        public static string SqlServerAuthenticationMode_Normal {
            get {
                return ResourceManager.GetString("SqlServerAuthenticationMode_Normal", resourceCulture);
            }
        }
        
        public static string SqlServerAuthenticationMode_jalbenoWeb {
            get {
                return ResourceManager.GetString("SqlServerAuthenticationMode_jalbenoWeb", resourceCulture);
            }
        }
        
        public static string SslPolicyErrorsExtensions_GetErrorDetails_None {
            get {
                return ResourceManager.GetString("SslPolicyErrorsExtensions_GetErrorDetails_None", resourceCulture);
            }
        }
        
        public static string SslPolicyErrorsExtensions_GetErrorDetails_RemoteCertificateChainErrors {
            get {
                return ResourceManager.GetString("SslPolicyErrorsExtensions_GetErrorDetails_RemoteCertificateChainErrors", resourceCulture);
            }
        }
        
        public static string SslPolicyErrorsExtensions_GetErrorDetails_RemoteCertificateNameMismatch {
            get {
                return ResourceManager.GetString("SslPolicyErrorsExtensions_GetErrorDetails_RemoteCertificateNameMismatch", resourceCulture);
            }
        }
        
        public static string SslPolicyErrorsExtensions_GetErrorDetails_RemoteCertificateNotAvailable {
            get {
                return ResourceManager.GetString("SslPolicyErrorsExtensions_GetErrorDetails_RemoteCertificateNotAvailable", resourceCulture);
            }
        }
        
        public static string SslPolicyErrorsExtensions_GetErrorDetails_SelfSigned {
            get {
                return ResourceManager.GetString("SslPolicyErrorsExtensions_GetErrorDetails_SelfSigned", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumBlackoutPossibleDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumBlackoutPossibleDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumDistractionsDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumDistractionsDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumFloorLevelTypeDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumFloorLevelTypeDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumFloorTypeDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumFloorTypeDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumHeightDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumHeightDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumLengthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumLengthDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumLightDimmableDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumLightDimmableDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumLightNoteDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumLightNoteDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumNoteDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumNoteDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumRestrictionsDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumRestrictionsDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumSeatWidthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumSeatWidthDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_AuditoriumWidthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_AuditoriumWidthDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_FoyerExistsDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_FoyerExistsDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_FoyerNoteDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_FoyerNoteDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_IsOpenAirDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_IsOpenAirDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_PreStageHeightDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_PreStageHeightDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_PreStageLengthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_PreStageLengthDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_PreStageWidthDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_PreStageWidthDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_StageCableReelNecessaryDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageCableReelNecessaryDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_StageDetailsConverter {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageDetailsConverter", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_StageDetailsConverter_StageFlooringTypeDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageDetailsConverter_StageFlooringTypeDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_StageElectricalConnectionDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageElectricalConnectionDescription", resourceCulture);
            }
        }
        
        public static string StageDetailsConverter_StageGeneralNoteDescription {
            get {
                return ResourceManager.GetString("StageDetailsConverter_StageGeneralNoteDescription", resourceCulture);
            }
        }
    }
}
