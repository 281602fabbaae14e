/*
 * Builds the catalogue of named fields that ContactConverter offers for a ts_DataPerson paired
 * with a ZusatzDatenBrief. Each field joins a key, an optional resource description and a lambda
 * that reads the value from the tuple. Most lambdas read Item1, the person. The salutation,
 * addressee and subject fields check Item2 first and fall back to the person when Item2 is null or
 * its value is empty. Communication fields pass a medium, a true/false/null flag and the settings
 * argument (the lambda's third parameter) to GetKomEntry or GetKomEntrys, while nested collections
 * get list or dedicated fields that wrap their items in their own converters. Entries marked with
 * an ObsoleteAttribute stay in the list next to their replacements, and most name the replacement
 * key in the attribute message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter.Audition;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFields.Contract;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter
{
    public partial class ContactConverter : ConverterBase<Tuple<ts_DataPerson, ZusatzDatenBrief>>
    {
        /// <summary>
        /// Each call builds a new list with new field instances, so changing the returned list or
        /// its fields does not affect later calls. Entries keep the order written here. Some keys
        /// share the same lambda logic, for example "name" and "lastname" both return LastName, and
        /// "phone2" mirrors "phone". Removing an obsolete entry would drop its key from the
        /// catalogue, even though its replacement stays.
        /// </summary>
        private static List<IConverterField> GetFields()
        {
            // Fallback chains, traced: "salutation" with Item2 null, or with SalutationInOpening
            // empty, returns Item1.ToString("salutation"). Otherwise it returns Item2's text.
            // "addressee" prefers a non-empty Item2.AdressKopf, then Item1.Adresse, and gives an
            // empty string when PrimaerAdresse is null. "firstNameFirstChar" turns FirstName
            // "Anna" into "A" and an empty or null name into "". "primaryOrCompanyName" uses the
            // primary company relation's parent Fullname when both exist and otherwise
            // CompanyName. "inactive" returns the localized yes/no resource text, not a bool.
            return new List<IConverterField>
                       {
                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"personnelNo", Resources.ContactConverter_PersonnelNoDescription, (pers,  s) => pers.Item1.PersonnelNo),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"fullSalutation", Resources.ContactConverter_FullSalutationDescription, (pers, s) => pers.Item1.AnredeName()),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"salutation", (pers, s) => pers.Item2 == null || string.IsNullOrEmpty(pers.Item2.SalutationInOpening) ? pers.Item1.ToString("salutation") : pers.Item2.SalutationInOpening),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"addressee", (pers, s) => pers.Item2 == null || string.IsNullOrEmpty(pers.Item2.AdressKopf) ? (pers.Item1.PrimaerAdresse == null ? string.Empty : pers.Item1.Adresse) : pers.Item2.AdressKopf),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"subject", (pers, s) => pers.Item2 == null ? string.Empty : pers.Item2.Subject),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"TIN", Resources.ContactConverter_LetterSalutationDescription, (pers, s) => pers.Item1.PersDetails?.TIN),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"letterSalutation", Resources.ContactConverter_LetterSalutationDescription, (pers, s) => pers.Item1.AnsprachePersoenlich),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"assignmentLetterSalutation", Resources.ContactConverter_AssignmentLetterSalutationDescription, (pers, s) => pers.Item1.AnsprachePrimaer),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"address", Resources.ContactConverter_AddressDescription, (pers, s) => pers.Item1.PrimaerAdresse == null ? string.Empty : AddressConverter.GetFullAddress(pers.Item1.PrimaerAdresse, s), typeof(FieldConverterParameters)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"firstName", Resources.ContactConverter_FirstNameDescription, (pers, s) => pers.Item1.FirstName),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"firstNameFirstChar", Resources.ContactConverter_FirstNameFirstLetterDescription, (pers, s) => string.IsNullOrEmpty(pers.Item1.FirstName) ? string.Empty : pers.Item1.FirstName.Substring(0,1), null),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"LastNameFirstChar", Resources.ContactConverter_LastNameFirstLetterDescription, (pers, s) => string.IsNullOrEmpty(pers.Item1.LastName) ? string.Empty : pers.Item1.LastName.Substring(0,1), null),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"firstNameShort", Resources.ContactConverter_FirstNameShortDescription, (pers, s) => pers.Item1.FirstNameCode),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"name", Resources.ContactConverter_LastNameDescription, (pers, s) => pers.Item1.LastName),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"nameWithShortName", Resources.ContactConverter_NameWithFirstNameShortDescription, (pers, s) => pers.Item1.LastName.Add(pers.Item1.FirstNameCode, " ", ".")),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"shortNameWithName", ClientMailerService_SR.ContactConverter_FirstNameShortWithNameDescription, (pers, s) => pers.Item1.FirstNameCode.Add(pers.Item1.LastName, ". ")),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"lastname", Resources.ContactConverter_LastNameDescription, (pers, s) => pers.Item1.LastName),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"civilName", (pd, s) => pd.Item1.ToString("NC")),
                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"civilFirstName", (pd, s) => pd.Item1.EffectiveCivilFirstName),
                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"civilLastName", (pd, s) => pd.Item1.EffectiveCivilLastName),
                           new DynamicStringConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"CivilFirstNameValue", Resources.ContactConverter_CivilFirstNameValue_Description, pd => pd.Item1.CivilFirstNameValue),
                           new DynamicStringConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"CivilLastNameValue", Resources.ContactConverter_ContactConverter_CivilLastNameValue_Description, pd => pd.Item1.CivilLastNameValue),
                           new DynamicStringConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"CivilNameValue", Resources.ContactConverter_ContactConverter_CivilNameValue_Description, pd => pd.Item1.PersDetails?.CivilName),

                           new DynamicBoolConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"HasCivilName", pd => pd.Item1.HasCivilName),
                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"matchCode", string.Empty, (pers, s) => pers.Item1.MatchCode),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"companyName", string.Empty, (pers, s) => pers.Item1.CompanyName),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"primaryOrCompanyName", Resources.ContactConverter_GetFields_companyname_Description, (pers, s) => pers.Item1.PrimaryCompanyRelation?.Parent?.Fullname ?? pers.Item1.CompanyName),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"inactive", Resources.ContactConverter_InactiveDescription, (pers, s) => pers.Item1.IsInactive ? Resources.BoolValueParameter_FormatValue_Yes : Resources.BoolValueParameter_FormatValue_No),

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"countryCode", Resources.ContactConverter_CountryCodeDescription, (pers, s) => pers.Item1.Land),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"country", Resources.ContactConverter_CountryDescription, (pers, s) => pers.Item1.PrimaerAdresse?.Country?.Name ?? string.Empty),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"city", Resources.ContactConverter_CityDescription, (pers, s) => pers.Item1.City),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"street", Resources.ContactConverter_StreetDescription, (pers, s) => pers.Item1.Street),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"postCode", Resources.ContactConverter_PostalCodeDescription, (pers, s) => pers.Item1.PostCode),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"mailingaddress", Resources.ContactConverter_MailingAddressDescription, (pers, s) => pers.Item1.Adresse),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"co", Resources.ContactConverter_CODescription, (pers, s) => pers.Item1.PrimaerAdresse?.Co),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"searchname", Resources.ContactConverter_SearchNameDescription, (pers, s) => pers.Item1.KeyName),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"contactCategory", Resources.ContactConverter_ContactCategoryDescription, (pers, s) => pers.Item1.ContactCategories.JoinToString(", ", n => n.ContactCategory.Name)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"function", Resources.ContactConverter_FunctionDescription, (pers, s) => pers.Item1.Function),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"addressfunction", string.Empty, (pers, s) => pers.Item1.PrintFunctionInAddress ? pers.Item1.Function : string.Empty),

                           new DynamicBoolConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"printFunctionInAddress", tuple => tuple.Item1.PrintFunctionInAddress),

                           new DynamicBoolConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"isOfficialOrDignitary", tuple => tuple.Item1.IsOfficialOrDignitary),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"title", Resources.ContactConverter_TitleDescription, (pers, s) => pers.Item1.Salutations),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"academicTitle", Resources.ContactConverter_AcademicTitleDescription, (pers, s) => pers.Item1.Title),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"fullname", Resources.ContactConverter_FullNameDescription, (t, s) => GetFullName(t?.Item1)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"fullNameAcademic", Resources.ContactConverter_FullNameAcademicDescription, (t, s) => t.Item1.Title.AddWithSpace(GetFullName(t.Item1))),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"firstPhone", Resources.ContactConverter_FirstPhone_Description, (t, s) =>
                               {
                                   // Takes the first entry in ComEntries order whose medium is
                                   // either Mobil or Phone and whose DataValue holds more than
                                   // whitespace. So unlike firstLandLine or firstMobilePhone, this
                                   // field mixes both media. Example: entries [Phone "   ", Mobil
                                   // "A", Phone "B"] give "A", because the blank phone entry is
                                   // skipped even though it comes first.
                                   var a = t.Item1.ComEntries.FirstOrDefault(n => n.PersKTyp.Medium.EqualsAny(ts_DataCommunicationType.KomTyp.Mobil, ts_DataCommunicationType.KomTyp.Phone) && !string.IsNullOrWhiteSpace(n.DataValue));
                                   // A null here means no entry of either medium has a usable
                                   // value, so DataValue must not be read.
                                   if (a != null)
                                   {
                                       // The filter above has already ruled out null, empty and
                                       // whitespace-only values, so this is returned as is.
                                       return a.DataValue;
                                   }

                                   // With no matching entry, the field yields an empty string
                                   // rather than null.
                                   return string.Empty;
                               }),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"firstLandLine", Resources.ContactConverter_FirstLandLine_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Phone, null, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"firstMobilePhone", Resources.ContactConverter_FirstMobilePhone_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Mobil, null, sett)),

                            new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"firsteMail", Resources.ContactConverter_FirstEmail_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Email, null, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"firstfax", Resources.ContactConverter_FirstFax_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Fax, null, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"mobilePhone", Resources.ContactConverter_MobilePhone_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Mobil, false, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"mobilePhones", Resources.ContactConverter_MobilePhones_Description, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Mobil, false, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"mobilePhoneCom", Resources.ContactConverter_MobilePhoneCom_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Mobil, true, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"mobilePhoneComs", Resources.ContactConverter_MobilePhoneComs_Description, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Mobil, true, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"phone", Resources.ContactConverter_Phone_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Phone, false, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"phones", Resources.ContactConverter_Phones_Description, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Phone, false, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"phoneCom", Resources.ContactConverter_PhoneCom_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Phone, true, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"phoneComs", Resources.ContactConverter_PhoneComs_Description, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Phone, true, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"email", Resources.ContactConverter_Email_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Email, false, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"emails", Resources.ContactConverter_Emails_Description, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Email, false, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"emailCom", Resources.ContactConverter_EmailCom_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Email, true, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"emailComs", Resources.ContactConverter_EmailComs_Description, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Email, true, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"website", Resources.ContactConverter_Website_Description, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Internet, null, sett)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"websites", Resources.ContactConverter_Websites_Description, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Internet, null, sett)),

                           new ComEntryConverterField(),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"isEnsemble", (pers, s) => IsEnsemble(pers.Item1)),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"birthday", (pers, s) => Equals(pers.Item1.Birthday, null) ? string.Empty : pers.Item1.Birthday.ToString()),

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"managementDomainNo", (pers, s) => pers.Item1.PersonEmployee != null ? pers.Item1.PersonEmployee.ManagementDomainNo : string.Empty),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"costCenterNo", (pers, s) => GetCostCenterNo(pers.Item1)),

                           new DynamicDateTimeConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"DateOfEntry", t => DateOfEntry(t.Item1)),

                           new MeasureSetConverterField(),

                           new PersDataCategoryConverterField("fields"),

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"internalId", (con, s) => con.Item1.PersonId.ToString(CultureInfo.InvariantCulture)), 

                           new ResourceObjectConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"resourceObjects", string.Empty, data => data.Item1.ResourceObjects), 

                           new DynamicListConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>,ts_DataQualification_Person, PersonQualificationConverter>(@"qualifications",data => data.Item1.Qualifications, (data, personQualifications) => new PersonQualificationConverter(personQualifications.ToList()), (pq,s) => true),

                           new DynamicListConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>,ts_DataPersonPermission, PersonPermissionConverter>(@"personPermissionGroups",data => data.Item1.PermissionGroups, (data, personPermission) => new PersonPermissionConverter(personPermission.ToList()), (pp,s) => true),

                           new ConnectedContactConverterField(@"childContacts",a => Equals(a, null) ? null : a.ChildKontakte.Where(n => !n.IsInactive), c => Equals(c, null) ? null : c.ChildPers, c => Equals(c, null) ? null : c.Parent),

                           new ConnectedContactConverterField(@"parentContacts",a => Equals(a, null) ? null : a.ParentKontakt.Where(n => !n.IsInactive), c => Equals(c, null) ? null : c.Parent, c => Equals(c, null) ? null : c.ChildPers),

                           new ContractsConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"contracts", a => a.Item1.Contracts.Select(n => new ContractConverterModel(n)).ToList(), (a, b) => new ContractConverter(b.ToList()), (a, b) => false),

                           new AddressesConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(a => a.Item1.Adressen,"addresses"),

                           new SupplementaryDataConverterField(),

                           new RepertoireConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(),

                           new PersonNotesConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(t => t.Item1.Kontaktnotizen, "personnotes"),

                           new DynamicListConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>, ts_DataAudition, AuditionConverter>(@"auditionsList", data => data.Item1.Auditions,
                                   (data, auditions) => new AuditionConverter(auditions.ToList()), (pq,s) => true),

                           new DynamicListConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>, ts_DataSeason, SeasonConverter>(@"contractSeasons",  
                                                ClientMailerService_SR.ContactConverter_ContractSeasons_Description, 
                                                (data, setting) => GetContractSeasons(data.Item1, setting), (data, seasons, setting) => new SeasonConverter(seasons), (pq,s) => true),
                           
                           new AuditionsConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(),

                           new DynamicDateTimeConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"LastModifiedOn", Resources.ContactConverter_LastModified_Description, d => d.Item1.LastModified, @"g"),

                           new DynamicDateTimeConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"LastModifiedOn2", Resources.ContactConverter_LastModifiedOn2_Description, d => d.Item1.LastModifiedOnWholePerson, @"g"),
                           new DynamicDateTimeConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"LastModifiedOn3", Resources.ContactConverter_LastModifiedOn3_Description, d => d.Item1.GetLastModifiedInfo()?.LastModifiedOn, @"g"),

                           new DynamicDateTimeConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"CreatedOn", Resources.ContactConverter_CreatedOn_Description, d => d.Item1.CreateAt, @"g"),

                           new PersonAttachmentToolsImageConverterField(@"Image", Resources.PersonImageAttachmentConverterField_Description),
                           new PersonAttachmentToolsImageConverterField(@"ImageAttachment", Resources.PersonImageAttachmentConverterField_Description) {Obsolete = new ObsoleteAttribute("Image")},

                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"websiteCom", string.Empty, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Internet, true, sett)) {Obsolete = new ObsoleteAttribute("ComEntries")},
                           new DynamicConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>(@"websiteComs", string.Empty, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Internet, true, sett)) {Obsolete = new ObsoleteAttribute("ComEntries")},
                            
                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"phone2", string.Empty, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Phone, false, sett)) {Obsolete = new ObsoleteAttribute("phone")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"phones2", string.Empty, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Phone, false, sett)) {Obsolete = new ObsoleteAttribute("phones")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"phoneCom2", string.Empty, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Phone, true, sett)) {Obsolete = new ObsoleteAttribute("phoneCom")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"phoneComs2", string.Empty, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Phone, true, sett)) {Obsolete = new ObsoleteAttribute("phoneComs")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"fax", string.Empty, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Fax, false, sett)) {Obsolete = new ObsoleteAttribute("ComEntries")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"faxs", string.Empty, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Fax, false, sett)) {Obsolete = new ObsoleteAttribute("ComEntries")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"faxCom", string.Empty, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Fax, true, sett)) {Obsolete = new ObsoleteAttribute("ComEntries")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"faxComs", string.Empty, (pers, s, sett) => GetKomEntrys(pers.Item1, ts_DataCommunicationType.KomTyp.Fax, true, sett)) {Obsolete = new ObsoleteAttribute("ComEntries")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"firstwebsite", string.Empty, (pers, s, sett) => GetKomEntry(pers.Item1, ts_DataCommunicationType.KomTyp.Internet, null, sett)) {Obsolete = new ObsoleteAttribute("website")},

                           new PersDataCategoryConverterField {Obsolete = new ObsoleteAttribute("use fields")},
                           new PersDataCategoryConverterField("Visa") {Obsolete = new ObsoleteAttribute("use fields")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"personalSalutation", Resources.ContactConverter_PesonalSalutationDescription, (pers, s) => pers.Item1.DataAnrede.SalutationInAddress){Obsolete = new ObsoleteAttribute("addressSalutation")},

                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"addressSalutation", Resources.ContactConverter_AddressSalutation, (pers, s) => pers.Item1.DataAnrede.SalutationInAddress) {Obsolete = new ObsoleteAttribute("Salutation.addressSalutation")},
                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"personnellNo", Resources.ContactConverter_PersonnelNoDescription, (pers, s) => pers.Item1.PersonnelNo) {Obsolete = new ObsoleteAttribute("personnelNo")},
                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"salutationSuffix", (pers, s) => pers.Item1.DataAnrede.Suffix) {Obsolete = new ObsoleteAttribute("Salutation.Suffix")},
                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"gender", (pers, s) => pers.Item1.DataAnrede.SexLocalized) {Obsolete = new ObsoleteAttribute("Salutation.SexLocalized")},
                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"NS", string.Empty,(pers, s) => pers.Item1.LastName.AddWithSpace(pers.Item1.FirstNameCode)) {Obsolete = new ObsoleteAttribute(string.Empty)},
                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"postalCode", Resources.ContactConverter_PostalCodeDescription, (pers, s) => pers.Item1.PostCode) {Obsolete = new ObsoleteAttribute("postcode")},
                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"zipCode", Resources.ContactConverter_PostalCodeDescription, (pers, s) => pers.Item1.PostCode) {Obsolete = new ObsoleteAttribute("postcode")},
                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"zip", Resources.ContactConverter_PostalCodeDescription, (pers, s) => pers.Item1.PostCode) {Obsolete = new ObsoleteAttribute("postcode")},
                           new DynamicConverterField<Tuple<ts_DataPerson,ZusatzDatenBrief>>(@"mailingadress", Resources.ContactConverter_MailingAddressDescription, (pers, s) => pers.Item1.Adresse) {Obsolete = new ObsoleteAttribute("mailingaddress")},

                       };
        }
    }
}
