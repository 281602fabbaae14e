/*
 * Resolves letter and document field values for a person, carried as a tuple with a
 * ZusatzDatenBrief. Field names starting with "qualification$" or "supplementarydata$" are parsed
 * by their own handlers; all other names go to the base converter. Person images come from the
 * registered "Image" converter field. Static helpers build converters for related records such as
 * tax office, health insurance, first bank account, salutation, primary company, address and
 * theater. Other helpers turn the person's contracts, communication entries and cost center into
 * display strings, and some of them read options from the settings dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CommonServiceLocator;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Extensions.Linq;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    public partial class ContactConverter : ConverterBase<Tuple<ts_DataPerson, ZusatzDatenBrief>>
    {
        /// <summary>
        /// Collects the seasons touched by every non-cancelled contract, removes duplicates and
        /// sorts them by start. A Zeitraum under the "Period" key limits the result, but only
        /// through its End.
        /// </summary>
        private static IList<ts_DataSeason> GetContractSeasons(ts_DataPerson person, IDictionary<string, object> settingsDictionary)
        {
            DatePeriod? datePeriod = null;
            if (settingsDictionary.TryGetValue("Period", out var value) && value is Zeitraum zeitraum)
            {
                // The period starts at DateTime.MinValue, so seasons before the Zeitraum's start
                // still count. Only seasons after its end are cut off.
                datePeriod = new DatePeriod(new Date(DateTime.MinValue), Date.FromDateTime(zeitraum.End), null);
            }

            return person.Contracts.Where((ts_DataContract n) => !n.IsCanceled).SelectMany((ts_DataContract n) => GetSeason(n, datePeriod))
                .Distinct()
                .OrderBy(n => n.Start)
                .ToList();
        }

        /// <summary>
        /// Without a converter period the whole contract period is used. If the contract does not
        /// overlap the given period, GetOverlappingPeriod yields no value and no seasons are
        /// returned.
        /// </summary>
        private static IEnumerable<ts_DataSeason> GetSeason(ts_DataContract contract, DatePeriod? converterPeriod)
        {
            DatePeriod? datePeriod = (converterPeriod.HasValue ? contract.DatePeriod.GetOverlappingPeriod(converterPeriod.Value) : new DatePeriod?(contract.DatePeriod));
            if (datePeriod.HasValue)
            {
                return ts_DataSeason_C.GetOverlappingSeasons(datePeriod.Value);
            }

            return Array.Empty<ts_DataSeason>();
        }

        /// <summary>
        /// A null person gives an empty string. A company gives its last name and first name on
        /// separate CRLF lines, and any other person gives "FirstName LastName" separated by a
        /// space.
        /// </summary>
        private static string GetFullName([CanBeNull] ts_DataPerson person)
        {
            if (person == null)
            {
                return string.Empty;
            }

            if (person.IsCompany)
            {
                return person.LastName.Add(person.FirstName, "\r\n");
            }

            return person.FirstName.Add(person.LastName, " ");
        }

        protected override bool InternalGetValue(Tuple<ts_DataPerson, ZusatzDatenBrief> tupleData, string fieldName, out string fieldValue, string pattern, object parameters)
        {
            ts_DataPerson item = tupleData.Item1;

            #region Special Handler

            // Both prefix checks ignore case. The qualification handler's own result is passed on,
            // so a name that has the prefix but not the full category.property form reports false.
            if (fieldName.StartsWith("qualification$", StringComparison.OrdinalIgnoreCase))
            {
                return HandleQualifications(item, fieldName, out fieldValue, pattern, parameters);
            }

            if (fieldName.StartsWith("supplementarydata$", StringComparison.OrdinalIgnoreCase))
            {
                // True is returned even when the handler finds nothing. A supplementarydata$ name
                // therefore resolves to an empty string and never reaches the base converter.
                HandleSupplementaryData(item, fieldName, out fieldValue);
                return true;
            }

            #endregion

            return base.InternalGetValue(tupleData, fieldName, out fieldValue, pattern, parameters);
        }

        /// <summary>
        /// The field name is resolved to a person through the data cache. A stream is produced only
        /// when that succeeds and the "Image" field implements IImageConverterField; otherwise the
        /// stream is null and the result is false.
        /// </summary>
        protected override bool InternalGetImageStream(Tuple<ts_DataPerson, ZusatzDatenBrief> data, string fieldName, [CanBeNull] out Stream imageStream, string pattern, object parameters, IConverterContext converterContext)
        {
            if (PersonImageAttachmentConverterFieldSettings.FromFieldName(fieldName, converterContext.GetService<IDataCache>()) is { } person)
            {
                if (GetConverterField("Image") is IImageConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>> imageConverterField)
                {
                    imageStream = imageConverterField.GetImageStream(data, person, SettingsDictionary, converterContext);
                    return true;
                }
            }

            imageStream = null;
            return false;
        }

        /// <summary>
        /// Returns an empty string when the person has no employee record or that record has no
        /// default cost center.
        /// </summary>
        private static string GetCostCenterNo(ts_DataPerson data)
        {
            if (data.PersonEmployee != null)
            {
                if (data.PersonEmployee.DefaultCostCenter != null)
                {
                    return data.PersonEmployee.DefaultCostCenter.Number;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Works out the entry date of unbroken employment. It considers only employment-category
        /// contracts that are not cancelled, have a start date and start no later than today.
        /// </summary>
        private static DateTime? DateOfEntry(ts_DataPerson data)
        {
            var contracts = data.Contracts.Where(n => !n.IsCanceled && n.StartDate != null && n.ContractType.ContractTypesCategory == ts_DataContractType.ContractTypeCategoryType.Anstellung && n.StartDate <= DateTime.Now.Date).ToList();

            // zu anzeigendes Vertragsbeginn
            List<ts_DataContract> currentContracts = contracts.Where(n => n.Period.ContainsDateTime(DateTime.Now.Date)).ToList();
            // Current contracts are removed from the pool here, so the backward walk below looks
            // only at earlier or other contracts.
            contracts = contracts.Except(currentContracts).ToList();
            // With no contract covering today, the loop is skipped and null is returned.
            ts_DataContract? startContract = currentContracts.OrderBy(n => n.StartDate).FirstOrDefault();

            DateTime? result = null;

            while (startContract != null)
            {
                result = startContract.StartOrStartBaseDate;

                // A contract continues the chain if it ends no earlier than the day before the
                // current start. For example, with a start on day 100, a contract ending on day 99
                // links (99 >= 99) and one ending on day 97 does not.
                var startContinueContracts = contracts.Where(n => n.EndDate >= startContract.StartOrStartBaseDate.AddDays(-1)).ToList();
                // Contracts already linked are taken out of the pool, so each contract is visited
                // at most once and the loop ends.
                contracts = contracts.Except(startContinueContracts).ToList();

                // The walk continues from the earliest-starting linked contract. Its
                // StartOrStartBaseDate becomes the new result on the next pass.
                startContract = startContinueContracts.OrderBy(n => n.StartDate).FirstOrDefault();
            }

            return result;
        }

        /// <summary>
        /// Returns the localized Yes or No text, depending on whether any employment-category
        /// contract covers today.
        /// </summary>
        private static string IsEnsemble(ts_DataPerson data)
        {
            var conStaff = data.Contracts.Any(contract =>
                contract.Period.ContainsDate(DateTime.Today, false) &&
                contract.ContractType.ContractTypesCategory == ts_DataContractType.ContractTypeCategoryType.Anstellung);

            return conStaff ? Resources.BoolValueParameter_FormatValue_Yes : Resources.BoolValueParameter_FormatValue_No;
        }

        /// <summary>
        /// Returns the value of the first entry, in ComEntries order, that has the requested medium
        /// and a non-empty value. A null commercial flag accepts both commercial and private types,
        /// and secret entries are skipped when the setting asks for it.
        /// </summary>
        private static string GetKomEntry(
            ts_DataPerson data,
            ts_DataCommunicationType.KomTyp typ,
            bool? commercial,
            IDictionary<string, object> settingsDictionary)
        {
            var hideSecretEntries = GethideHideSecretEntriesSetting(settingsDictionary);
            IEnumerable<ts_DataKom> filteredEntries = data.ComEntries.Where(n => !String.IsNullOrEmpty(n.DataValue));

            if (hideSecretEntries)
            {
                filteredEntries = filteredEntries.Where(e => !e.IsSecret);
            }

            if (commercial != null)
            {
                filteredEntries = filteredEntries.Where(n => n.PersKTyp.IsCommercial == commercial.Value);
            }

            ts_DataKom entry = filteredEntries.FirstOrDefault(n => n.PersKTyp.Medium == typ);

            if (entry != null)
            {
                return entry.DataValue;
            }

            return String.Empty;
        }

        /// <summary>
        /// Applies the same filters as GetKomEntry but returns every match joined with ", ". It
        /// returns an empty join result when nothing matches.
        /// </summary>
        private static string GetKomEntrys(
           ts_DataPerson data,
           ts_DataCommunicationType.KomTyp typ,
           bool? commercial,
            IDictionary<string, object> settingsDictionary)
        {
            var hideSecretEntries = GethideHideSecretEntriesSetting(settingsDictionary);
            IEnumerable<ts_DataKom> filteredEntries = data.ComEntries.Where(n => n.PersKTyp.Medium == typ && !string.IsNullOrEmpty(n.DataValue));

            if (commercial != null)
            {
                filteredEntries = filteredEntries.Where(n => n.PersKTyp.IsCommercial == commercial.Value);
            }

            if (hideSecretEntries)
            {
                filteredEntries = filteredEntries.Where(e => !e.IsSecret);
            }

            return filteredEntries.JoinToString(", ", n => n.DataValue);
        }

        /// <summary>
        /// A missing dictionary or missing key means secret entries are shown. A stored value that
        /// is not a bool makes the cast throw.
        /// </summary>
        private static bool GethideHideSecretEntriesSetting(IDictionary<string, object> settingsDictionary)
        {
            var hideSecretEntries = false;

            if (settingsDictionary != null && settingsDictionary.TryGetValue("HideSecretComEntries", out var hideSecretEntriesSetting))
            {
                hideSecretEntries = (bool)hideSecretEntriesSetting;
            }

            return hideSecretEntries;
        }

        /// <summary>
        /// Like the other Get…Converter helpers, a null tuple gives a key-only ContactConverter
        /// over a null person. A tuple without a tax office gives an EmptyConverter.
        /// </summary>
        private static IConverter GetTaxOfficeConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new ContactConverter((ts_DataPerson)null) { SuggestKeyOnly = true };
            }

            ts_DataPerson? taxOffice = data.Item1?.PersDetails?.TaxOffice;

            if (taxOffice != null)
            {
                return new ContactConverter(taxOffice) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        /// <summary>
        /// Follows the same null and missing-record rules as GetTaxOfficeConverter, using the
        /// health insurance contact.
        /// </summary>
        private static IConverter GetHealthInsuranceConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new ContactConverter((ts_DataPerson)null) { SuggestKeyOnly = true };
            }

            ts_DataPerson? taxOffice = data.Item1?.PersDetails?.HealthInsurance;

            if (taxOffice != null)
            {
                return new ContactConverter(taxOffice) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        /// <summary>
        /// Uses the first entry of ActiveBankAccounts. With no active account an EmptyConverter is
        /// returned.
        /// </summary>
        private static IConverter GetFirstBankAccountConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new BankAccountConverter((ts_DataBankAccount)null) { SuggestKeyOnly = true };
            }

            ts_DataBankAccount? taxOffice = data.Item1?.ActiveBankAccounts.FirstOrDefault();

            if (taxOffice != null)
            {
                return new BankAccountConverter(taxOffice) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        /// <summary>
        /// Unlike the other helpers, this one never returns an EmptyConverter. A non-null tuple
        /// always passes its salutation, even when that is null.
        /// </summary>
        private static IConverter GetSalutationConverter([Jalbeno.Framework.Annotations.CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new SalutationConverter(null);
            }

            return new SalutationConverter(data.Item1.DataAnrede);
        }

        /// <summary>
        /// Builds a converter over the person's primary company, or an EmptyConverter when there is
        /// none.
        /// </summary>
        private static IConverter GetPrimaryContactConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new ContactConverter((ts_DataPerson)null) { SuggestKeyOnly = true };
            }

            ts_DataPerson? primaryContact = data.Item1?.PrimaerFirma;

            if (primaryContact != null)
            {
                return new ContactConverter(primaryContact) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        /// <summary>
        /// Builds a converter over the primary address, or an EmptyConverter when the person has
        /// none.
        /// </summary>
        private static IConverter GetAddressConverter([CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new AddressConverter((ts_DataPersonAddress)null) { SuggestKeyOnly = true };
            }

            ts_DataPersonAddress? primaryAddress = data.Item1?.PrimaerAdresse;

            if (primaryAddress != null)
            {
                return new AddressConverter(primaryAddress) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }

        private bool HandleQualifications(ts_DataPerson data, string fieldName, out string fieldValue, string pattern, object parameters)
        {
            fieldValue = string.Empty;

            // For example, "qualification$Language.Name" gives category "Language" and property
            // "Name". Only letters, digits and underscores are allowed in either part.
            var expressionHandler = new Regex(@"^qualification\$(?<category>[\w\d]*)\.(?<property>[\w\d]*)$", RegexOptions.IgnoreCase);
            if (expressionHandler.IsMatch(fieldName))
            {
                var match = expressionHandler.Match(fieldName);
                var category = match.Groups["category"].Value;
                var property = match.Groups["property"].Value;

                // A category that no qualification matches gives an empty list.
                // GetQualificationPropertyValues then returns an empty string.
                var qualifications = GetQualifications(data, category);

                fieldValue = GetQualificationPropertyValues(qualifications, property, pattern, parameters);
                return true;
            }

            return false;
        }

        private static bool HandleSupplementaryData(ts_DataPerson person, string fieldName, out string fieldValue)
        {
            fieldValue = string.Empty;

            var expressionHandler = new Regex(@"^supplementarydata\$(?<name>[\w\d]*)$", RegexOptions.IgnoreCase);
            if (expressionHandler.IsMatch(fieldName))
            {
                var match = expressionHandler.Match(fieldName);
                var name = match.Groups["name"].Value;

                // The primary company's entries come first in the Union, and entries are compared
                // through their Name. When both the company and the person carry the same name,
                // the company's value is the one that survives.
                var value = (person.PrimaerFirma?.ZusatzDaten ?? Enumerable.Empty<ts_DataPersonAdditionalData>()).Union(person.ZusatzDaten, new ProjectionEqualityComparer<ts_DataPersonAdditionalData, string>(d => d.Name))
                                                           .Where(data => data.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                                                           .Select(data => data.ZDValue)
                                                           .FirstOrDefault();
                // When no entry matches, fieldValue stays empty and false is returned.
                if (value != null)
                {
                    fieldValue = value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the named property once per qualification through a PersonQualificationConverter.
        /// It joins the results with " / ", dropping empty values and duplicates.
        /// </summary>
        private static string GetQualificationPropertyValues(List<ts_DataQualification_Person> qualifications, string propertyName, string pattern, object parameters)
        {
            // The early return avoids creating a converter for an empty list.
            if (qualifications.Count == 0)
            {
                return string.Empty;
            }

            PersonQualificationConverter converter = new PersonQualificationConverter(qualifications);
            IList<string> strings = new List<string>(qualifications.Count);

            while (converter.MoveNext())
            {
                // A qualification whose property cannot be resolved adds nothing, rather than
                // adding an empty slot.
                if (converter.GetValue(propertyName, out var fieldValue, pattern, parameters))
                {
                    strings.Add(fieldValue);
                }
            }

            return strings.JoinToString(" / ", JoinToStringOptions.SkipNullOrEmpty | JoinToStringOptions.RemoveDublicates);
        }

        /// <summary>
        /// Matches the category name without regard to case. Sorting by qualification name makes
        /// the joined output alphabetical.
        /// </summary>
        private static List<ts_DataQualification_Person> GetQualifications(ts_DataPerson data, string Name)
        {
            return data.Qualifications
                       .Where(q => q.Qualification.QualificationCategory.Name.Equals(Name, StringComparison.OrdinalIgnoreCase))
                       .OrderBy(q => q.Qualification.Name)
                       .ToList();
        }

        private static IConverter GetTheaterConverter([Jalbeno.Framework.Annotations.CanBeNull] Tuple<ts_DataPerson, ZusatzDatenBrief> data)
        {
            if (data == null)
            {
                return new ContactConverter((ts_DataPerson)null) { SuggestKeyOnly = true };
            }

            // Child contacts are sorted by Sort. The first one that is active, contractual and
            // whose child contact has the Theater category type is used.
            ts_DataPersonChild? theater = data.Item1?.ChildKontakte.OrderBy(b => b.Sort).FirstOrDefault(a => !a.IsInactive && a.ArtOfRelation == ts_DataPersonChild.PersonRelationType.Vertraglich && a.ChildPers.ContainsPersonCategoryType(ts_DataContactCategory.ralviVianCategoryType.Theater));

            if (theater != null)
            {
                return new ContactConverter(theater.ChildPers) { SuggestKeyOnly = true };
            }

            return new EmptyConverter();
        }
    }
}
