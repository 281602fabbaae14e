/*
 * Supplies values for report template fields with the prefix "Rapport" from a RapportMatrix, which
 * holds one contract, one month and its duty entries. A static, case-insensitive table maps field
 * names to functions, and fields with the contract converter's prefix go to a ContractConverter
 * built per matrix. InternalGetValue answers a field only when its variant is empty or matches the
 * sheet name of the contract's report type. The account fields find absence working-time types for
 * the requested time account and read the matching entries through UrlaubsReportData, either
 * summed or as a list of date ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Exceptions;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;
using Jalbeno.Perso.Report;

namespace Jalbeno.Perso.Rapport
{
    public class RapportConverter : ConverterBase<RapportMatrix>
    {
        /// <summary>
        /// Shared by every instance and filled once in the static constructor; lookups ignore case,
        /// so "Month" and "month" reach the same field.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields;
        private static readonly Dictionary<string, Func<RapportMatrix, IConverter>> m_subConverter;

        static RapportConverter()
        {
            // Names must be unique regardless of case, because ToDictionary with this comparer
            // throws on a second key that differs only in case. The month field pads to two
            // digits, so March gives "03", and isparttime checks the contract over the plain
            // calendar month.
            m_fields = (new List<IConverterField>
                           {
                               new RapportSumConverterField("sums"),

                               new DynamicConverterField<RapportMatrix>("sheetname", (data, settings) => data.Contract.ContractType.Rapport.Mappe),
                               new DynamicConverterField<RapportMatrix>("month", (data, settings) => data.YearMonth.Month.ToString("00")),
                               new DynamicConverterField<RapportMatrix>("year", (data, settings) => data.YearMonth.Year.ToString()),
                               new DynamicConverterField<RapportMatrix>("accountingmonth", (data,settings) => new Zeitraum(data.YearMonth).ToString()),
                               new DynamicConverterField<RapportMatrix>("accountperiods", GetAccountPeriods),
                               new DynamicConverterField<RapportMatrix>("accountsums", GetAccountSums),

                               new DynamicConverterField<RapportMatrix>("isparttime", Resources.RapportConverter_RapportConverter_isparttime_Description, (data, settings) => data.Contract.IsPartTime(data.YearMonth.GetZeitraum(false)).ToString()),

                           }).ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

            m_subConverter = new Dictionary<string, Func<RapportMatrix, IConverter>>();
            // A converter without a contract is built only to learn its prefix. If building it
            // fails for missing rights, null comes back and no contract sub-converter is
            // registered.
            IConverter c = GetContractConverter(null);
            if (c != null)
            {
                m_subConverter.Add(c.FieldNamePrefix, GetContractConverter);
            }
        }

        /// <summary>
        /// Returns empty unless the settings carry FieldConverterParameters with an account code in
        /// Item; otherwise it returns the summed amount for that account.
        /// </summary>
        private static string GetAccountSums(RapportMatrix data, IConverterFieldSetting settings)
        {
            if (settings == null)
            {
                return string.Empty;
            }

            string retVal = string.Empty;
            FieldConverterParameters paras = settings.Settings as FieldConverterParameters;
            if (paras != null && !string.IsNullOrEmpty(paras.Item))
            {
                retVal = retVal.Add(GetResultStringForAccount(paras, data, true), "\n");
            }

            return retVal;
        }

        /// <summary>
        /// Works like GetAccountSums but yields the date ranges of the account's entries instead of
        /// their sum.
        /// </summary>
        private static string GetAccountPeriods(RapportMatrix data, IConverterFieldSetting settings)
        {
            if (settings == null)
            {
                return string.Empty;
            }

            string retVal = string.Empty;
            FieldConverterParameters paras = settings.Settings as FieldConverterParameters;
            if (paras != null && !string.IsNullOrEmpty(paras.Item))
            {
                retVal = retVal.Add(GetResultStringForAccount(paras, data, false), "\n");
            }

            return retVal;
        }

        private static string GetResultStringForAccount(FieldConverterParameters paras, RapportMatrix data, bool sum)
        {
            // Picks absence types whose time account code equals the requested Item, ignoring
            // case. Several types can share one account, so the set keeps each account once.
            var timeAccounts = ts_evt.DataCache.GetMasterDataList<ts_DataAZTypen_C, ts_DataAZTypen>().Where(n => n.IsAbsent && n.TimeAccount.Code.Equals(paras.Item, StringComparison.OrdinalIgnoreCase))
                .Select(n => n.TimeAccount).ToHashSet();
            string retVal = string.Empty;

            var contracts = new List<ts_DataContract> { data.Contract };
            UrlaubsReportData urd = new UrlaubsReportData(Dependency.Resolve<IShiftService>());
            var person = new UrlaubsReportData.Person() { Vetrag = contracts.First(), Summen = new Dictionary<ts_DataTimeAccount, double>() };

            if (timeAccounts != null)
            {
                ts_DataTimeAccount firstAccount = timeAccounts.FirstOrDefault();

                YearMonth rm = data.YearMonth;
                // The month is taken as a month-week period only when the first matching account
                // asks for it; with no match it is the plain calendar month.
                Zeitraum period = rm.GetZeitraum(firstAccount?.IsMonthWeekPeriod == true);

                ts_DataRosterType arbeitsplan = ts_DataRosterType_C.GetArbeitsplan();
                // Only entries of the working roster type that fall within that period are passed
                // on to FetchEintraege.
                IEnumerable<DutyDay> entries = data.DutyEntries.Where(d => period.ContainsDate(d.Date) && d.DutyRosterTypes == arbeitsplan).Select(e => e as DutyDay);

                urd.TimeAccounts.Add(firstAccount);
                urd.FetchEintraege(person, entries, firstAccount, false);

                if (person.HasEintraege)
                {
                    string result;
                    // A sum prints with two decimals under the current culture, so 1.5 plus 2
                    // gives "3.50". Otherwise each entry prints its from and to dates as
                    // dd.MM.yyyy, joined by the separator once its whitespace codes are decoded.
                    if (sum)
                    {
                        result = person.Eintraege.Sum(e => e.GetAnzahl(firstAccount)).ToString("N2");
                    }
                    else
                    {
                        result = person.Eintraege.JoinToString(ConverterTools.DecodeWhitespaceCodes(paras.Separator), s => $"{s.Von:dd.MM.yyyy} - {s.Bis:dd.MM.yyyy}");
                    }
                    retVal += retVal.Add(result, Environment.NewLine);
                }
            }

            return retVal;
        }

        public RapportConverter(RapportMatrix data) : base(data)
        {
        }

        public RapportConverter(IList<RapportMatrix> data) : base(data)
        {
        }

        /// <summary>
        /// With null it returns a contract-less converter that is used only for its prefix.
        /// Otherwise it builds one for the contract and the calendar month and calls MoveNext so
        /// that it stands on the first record. Missing user rights are shown through
        /// IMessageService and give null.
        /// </summary>
        private static IConverter GetContractConverter(RapportMatrix rm)
        {
            try
            {
                if (rm == null)
                {
                    return new ContractConverter(null as ts_DataContract);
                }

                ContractConverter retVal = new ContractConverter(rm.Contract, rm.YearMonth.GetZeitraum(false));
                retVal.MoveNext();
                return retVal;
            }
            catch (NoUserRightsException ex)
            {
                Dependency.Resolve<IMessageService>().ShowError(ex);
            }

            return null;
        }

        public override string FieldNamePrefix => "Rapport";

        /// <summary>
        /// Always reports the field as handled, so unknown names and sheets of another variant
        /// yield an empty string. A null Variant applies to every sheet; Variant "A" with sheet
        /// name "B" gives an empty value.
        /// </summary>
        protected override bool InternalGetValue(RapportMatrix data, string fieldName, out string fieldValue, string pattern, object parameters)
        {
            if (parameters is IConverterFieldSetting icfs)
            {
                FieldConverterParameters fieldConverter = icfs.Settings as FieldConverterParameters;
                if (fieldConverter?.Variant == null || fieldConverter.Variant == data.Contract.ContractType.Rapport.Mappe)
                {
                    if (m_fields.ContainsKey(fieldName))
                    {
                        fieldValue = (m_fields[fieldName] as IConverterField<RapportMatrix>).GetValue(data, fieldConverter, SettingsDictionary);
                    }
                    else
                    {
                        fieldValue = string.Empty;
                    }

                    return true;
                }
            }

            fieldValue = string.Empty;
            return true;
        }

        public override Dictionary<string, IConverterField> Fields => m_fields;

        public override Dictionary<string, Func<RapportMatrix, IConverter>> SubConverter => m_subConverter;
    }

    internal class FunctionParameters
    {
        public RapportMatrix Data { get; set; }

        public string Pattern { get; set; }

        public object Parameters { get; set; }
    }
}
