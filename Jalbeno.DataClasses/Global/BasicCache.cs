using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The calendar and stage lookups the plans need, over the master-data cache (ts_evt.DataCache), so
    /// ts_evt.ClearCache renews them too.
    /// </summary>
    public class BasicCache
    {
        private static IList<T> All<TC, T>() where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => ts_evt.DataCache.GetMasterDataList<TC, T>();

        /// <summary>The public holidays by their day (the first one of a day when several fall on it).</summary>
        public IDictionary<DateTime, ts_DataHoliday> Holidays
            => All<ts_DataHoliday_C, ts_DataHoliday>().GroupBy(n => n.Date.Date).ToDictionary(g => g.Key, g => g.First());

        public ts_DataHoliday GetHoliday(DateTime date) => Holidays.TryGetValue(date.Date, out var holiday) ? holiday : null;

        public bool IsHoliday(DateTime date) => GetHoliday(date) != null;

        /// <summary>Whether the person belongs to the ensemble on the day: holds a contract (not canceled) that runs on it.</summary>
        public bool IsEnsemble(Personal.ts_DataPerson person, Date date)
            => person != null && person.Contracts.Any(c => !c.IsCanceled && c.Period.ContainsDate(date));

        /// <summary>What the calendar holds for the day: note, public holiday, school holidays.</summary>
        public DayInfo GetCalenderDay(DateTime date)
        {
            var day = date.Date;
            var calendar = All<ts_DataCalendar_C, ts_DataCalendar>().FirstOrDefault(n => n.Date.Date == day);
            return new DayInfo(day, calendar, GetHoliday(day), All<ts_DataSchoolHolidays_C, ts_DataSchoolHolidays>());
        }

        public DayInfo GetCalenderDay(Date date) => GetCalenderDay(date.ToDateTime());

        /// <summary>The stages in use.</summary>
        public IList<ts_DataLocation> Stages() => All<ts_DataLocation_C, ts_DataLocation>().Where(n => !n.IsInactive).ToList();

        /// <summary>The departments of the owner groups the current user holds a permission in (all of them for dbo).</summary>
        public IList<ts_DataDepartment> DepartmentOfCurrentUser
        {
            get
            {
                var user = ts_evt.Security?.User;
                if (user == null) return new List<ts_DataDepartment>();
                var groupIds = user.UserGroups.Select(n => n.OwnerGroupId).ToHashSet();
                return All<ts_DataDepartment_C, ts_DataDepartment>().Where(n => user.IsDbo || groupIds.Contains(n.OwnerGroupId)).ToList();
            }
        }

        /// <summary>The time accounts of the formula, by key.</summary>
        public IList<ts_DataTimeAccount> GetTimeAccountsByFormula(ts_DataTimeAccount.eFormula formula)
            => All<ts_DataTimeAccount_C, ts_DataTimeAccount>().Where(n => n.Formula == formula).OrderBy(n => n.TimeAccountId).ToList();

        /// <summary>The shift type whose time account has the info character (typed after the times in a roster cell); null when none has.</summary>
        public ts_DataAZTypen GetTimeAccountByChar(string infoChar)
            => All<ts_DataAZTypen_C, ts_DataAZTypen>().FirstOrDefault(n => !n.IsInactive && string.Equals(n.TimeAccount?.InfoChar, infoChar, StringComparison.OrdinalIgnoreCase));

        /// <summary>The document templates of the report type in the module.</summary>
        public IList<Plan.ts_DataTemplate> GetTemplates(Plan.tsReportType reportType, ts_Module module)
            => All<Plan.ts_DataTemplate_C, Plan.ts_DataTemplate>().Where(n => n.ReportType == reportType && n.Module == (int)module).ToList();

        /// <summary>The first time account of the formula (by key); null when there is none.</summary>
        public ts_DataTimeAccount GetTimeAccountByFormula(ts_DataTimeAccount.eFormula formula) => GetTimeAccountsByFormula(formula).FirstOrDefault();

        /// <summary>The currency of an account's unit (the first one of that unit); null for units that are no currency unit.</summary>
        public ts_DataCurrency GetUnit(ts_DataTimeAccount.zkEinheit unit)
        {
            Jalbeno.DataClasses.CashCommand.CurrencyUnit currencyUnit;
            switch (unit)
            {
                case ts_DataTimeAccount.zkEinheit.Eur: currencyUnit = Jalbeno.DataClasses.CashCommand.CurrencyUnit.Euro; break;
                case ts_DataTimeAccount.zkEinheit.Std: currencyUnit = Jalbeno.DataClasses.CashCommand.CurrencyUnit.Hours; break;
                case ts_DataTimeAccount.zkEinheit.Tag:
                case ts_DataTimeAccount.zkEinheit.PersTage: currencyUnit = Jalbeno.DataClasses.CashCommand.CurrencyUnit.Days; break;
                default: return null;
            }
            return All<ts_DataCurrency_C, ts_DataCurrency>().Where(n => n.CurrencyUnit == currencyUnit).OrderBy(n => n.CurrencyId).FirstOrDefault();
        }

        /// <summary>
        /// The seasons the current user may see, by their start: those of his season permissions; all seasons for dbo,
        /// without a user or when the user has no season permission.
        /// </summary>
        public IList<ts_DataSeason> SeasonsOfCurrentUser
        {
            get
            {
                var seasons = All<ts_DataSeason_C, ts_DataSeason>().OrderBy(n => n.Start).ToList();
                var user = ts_evt.Security?.User;
                if (user == null || user.IsDbo) return seasons;
                var ids = user.SeasonUser.Select(n => n.SeasonID).ToHashSet();
                return ids.Count == 0 ? seasons : seasons.Where(n => ids.Contains(n.SeasonId)).ToList();
            }
        }
    }
}
