using System;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A time account (table TimeAccounts): what a formula computes from the duty roster, with the formula's
    /// settings (XML); a tariff (PersoParameter) may hold its own settings for the account (TimeAccountTarifSettings).
    /// </summary>
    [ts_Table("TimeAccountId", "TimeAccounts", "TimeAccount")]
    public class ts_DataTimeAccount : ts_DataBase
    {
        /// <summary>
        /// The formula of an account, by its stored number (the numbers of Jalbeno.DataTypes.Enums.eFormula). Names
        /// of the form ab&lt;n&gt;_&lt;formula&gt;_&lt;label&gt; carry their formula number.
        /// </summary>
        public enum eFormula
        {
            Arbeitszeit = 1,
            Inkonvenienzen = 1205,
            ab3361_1215_Gebundene_Urlaubs_Stunden = 1215,
            ab172_1220_Gesamtsoll = 1220,
            ab212_1227_Arbeitstage = 1227,
            PlusMinusHoursInPeriod = 1228,
            ab1179_1228_guthaben_saldiert = PlusMinusHoursInPeriod,
            Feiertagsarbeit = 1230,
            ExtensionOfWorkWeek = 1245,
            ab1190_1245_Verlaengerung_Arbeitswoche = ExtensionOfWorkWeek,
            FreeDaysInWeek = 1248,
            StandByDuty = 1249,
            ab212_1249_Ist_Arbeitstage = StandByDuty,
            Overtime = 1252,
            OvertimeBonus = 1253,
            ab1183_1253_Ueberstunden = OvertimeBonus,
            FreeDaysInMonth = 1254,
            GetYearDebitHours = 1281,
            CalculatedSalaryOfDay = 1350,
            ab21_2000_Gagen = 2000,
            Urlaub = 3010,
            Krank = 3011,
            RHours = 3032,
            RequestHours = RHours,
            WorkingTimeInPeriod = 3033,
            ab162_3033_Zuschl_Arb_Zeiten = WorkingTimeInPeriod,
            WorkingTimeServices = 3035,
            FreieTage = 3050,
            FreeDays = FreieTage,
            ab212_3050_Freistellung = FreieTage,
            OverServiceReportFormula = 4001,
            Payroll_FeeAndSalaryCalculation = 4020,
            ab50_4020_Bonus = Payroll_FeeAndSalaryCalculation,
            Aggregat = 5000,
            // The kinds of status types by their account: worked time (duty, presence), absence, free days, sickness, holiday.
            Duty = Arbeitszeit,
            Present = WorkingTimeInPeriod,
            Absent = 3000,
            Free = FreieTage,
            Sick = Krank,
            Holiday = Urlaub,
            // Formulas the duty roster, report and export classes name that the tree gives no number for: numbered here.
            AnzahlSchichten = 9001,
            ArtisticFee = 9002,
            BesondereDienstverhinderung = 9003,
            DailyOvertimeBonus = 9004,
            Feiertage = 9005,
            FeiertagsberechnungPauschale = 9006,
            FreeDay = 9007,
            FreeDaysWithoutProcessing = 9008,
            Jahresurlaub = 9009,
            Konstante = 9010,
            KrankMeldung = 9011,
            KrfAlDayOff = 9012,
            MSONTHeiligabend = 9013,
            ManuellerUrlaub = 9014,
            MaxMinuten = 9015,
            Mehrarbeitsentschädigung = 9016,
            MinusHoursInPeriod = 9017,
            Missing = 9018,
            MonthlyRevenue = 9019,
            NormalValue = 9020,
            PaidFreeShiftReportFormula = 9021,
            Pauschale = 9022,
            Restanspruch = 9023,
            SUM = 9024,
            Sonderurlaub = 9025,
            SpannezwischenArbeitsbeginUndArbeitsende = 9026,
            Standard = 9027,
            Tarif = 9028,
            Verdiente_oder_genommene_Urlaubstage = 9029,
            Verrechnungszeit = 9030,
            WorkingHours = 9031,
            WorkingQuarter = 9032,
            WorkingSix_Months = 9033,
            WorkingWeek = 9034,
            WorkingWeek2 = 9035,
            WorkingYear = 9036,
            YearVacationDays = 9037,
            Zerlegte_Freistellung = 9038,
            Zulage_Tagesbasis = 9039,
            __Krankheitstage = 9040,
            __UrlaubOhneEntgelt = 9041,
            ContractFiction = 9042,
        }

        /// <summary>Older names of formulas.</summary>
        public static class eFt
        {
            public const eFormula fAzWorktimeForward5 = eFormula.WorkingTimeServices;
            public const eFormula fAzShiftOvertime1 = eFormula.DailyOvertimeBonus;
            /// <summary>Flexitime: the weekly overtime, the quarterly payout and the quarterly numerator accounts.</summary>
            public const eFormula fAzOverFlexi = eFormula.WorkingWeek;
            public const eFormula fAzOverFlexiOutpay = DefinedFormelTyp.U2_Quarterly;
            public const eFormula fAzOverFlexiNumerator = DefinedFormelTyp.U2_QuarterlyMonth;
        }

        private object m_settings;
        private bool m_settingsRead;

        /// <summary>The unit of an account's values (TimeAccounts.Unit): hour accounts keep minutes, day accounts days.</summary>
        public enum zkEinheit
        {
            keine = 0,
            Std = 1, Stunden = Std, Minuten = Std,
            Tag = 2, Tage = Tag, zkTag = Tag,
            Stk = 3,
            Eur = 4, zkEinheit_Waehrung = Eur,
            PersTage = 5,
        }

        public int TimeAccountId => Get<int>("TimeAccountId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string ExportTag { get => Get<string>("ExportTag"); set => Set("ExportTag", value); }
        public string InfoChar { get => Get<string>("InfoChar"); set => Set("InfoChar", value); }
        public int? Priority { get => Get<int?>("Priority"); set => Set("Priority", value); }
        public eFormula Formula { get => Get<eFormula>("Formel"); set => Set("Formel", value); }
        /// <summary>Whether the account books absences (absence, holiday or sickness).</summary>
        public bool IsAbsenceAccount => Formula is eFormula.Absent or eFormula.Holiday or eFormula.Sick;
        /// <summary>Whether the account counts free days (formula FreieTage).</summary>
        public bool IsFree => Formula == eFormula.FreieTage;
        /// <summary>Whether the account's periods are months counted in whole weeks.</summary>
        public bool IsMonthWeekPeriod { get => Get<bool>("IsMonthWeekPeriod"); set => Set("IsMonthWeekPeriod", value); }
        public bool NoRegularWorkingTime { get => Get<bool>("NoRegularWorkingTime"); set => Set("NoRegularWorkingTime", value); }
        public int YearCloseTypeId { get => Get<int>("YearCloseTypeId"); set => Set("YearCloseTypeId", value); }
        public ts_DataYearCloseType YearCloseType => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataYearCloseType_C, ts_DataYearCloseType>(YearCloseTypeId);
        /// <summary>The module the account belongs to.</summary>
        /// <summary>How an account's values count (TimeAccounts.CreditAccount): a credit (entitlement, consumed by the roster) counts negative.</summary>
        public enum tsCreditAccountType : byte
        {
            None = 0,
            Credit = 1,
            Debit = 2,
            /// <summary>A debit whose transfers are booked (and paid) as entries of their own.</summary>
            Debitentry = 3,
        }

        public tsCreditAccountType CreditType { get => (tsCreditAccountType)Get<byte>("CreditAccount"); set => Set("CreditAccount", (byte)value); }
        public bool IsCredit => CreditType == tsCreditAccountType.Credit;

        /// <summary>Whether the account belongs to the module.</summary>
        public bool IsInModule(ts_Module module) => Modul == module;

        /// <summary>
        /// A value from one unit into another: hours and days through the hours of a day (hoursPerDay), other pairs and a
        /// day of no hours are not converted (the value comes back unchanged, converted false).
        /// </summary>
        public static double ConvertUnit(zkEinheit from, zkEinheit to, double value, double hoursPerDay, out bool converted)
        {
            converted = from == to;
            if (converted) return value;
            if (hoursPerDay > 0 && from == zkEinheit.Std && to == zkEinheit.Tag) { converted = true; return value / hoursPerDay; }
            if (hoursPerDay > 0 && from == zkEinheit.Tag && to == zkEinheit.Std) { converted = true; return value * hoursPerDay; }
            return value;
        }

        public ts_Module Modul { get => Get<ts_Module>("Module"); set => Set("Module", (int)value); }

        /// <summary>The settings of the account's formula; null when none are stored.</summary>
        public object Settings
        {
            get
            {
                if (!m_settingsRead)
                {
                    m_settings = TimeAccountSettingsSerializer.Deserialize(Get<string>("Settings"));
                    m_settingsRead = true;
                }
                return m_settings;
            }
            set
            {
                Set("Settings", TimeAccountSettingsSerializer.Serialize(value));
                m_settings = value;
                m_settingsRead = true;
            }
        }

        /// <summary>The settings of the account for a tariff (PersoParameter): the tariff's own, else the account's.</summary>
        public object GetTimeAccountTarifSettings(int persoParameterId)
        {
            var con = Connection ?? ts_evt.aktConnection;
            var table = con.FindTable("TimeAccountTarifSettings", "TimeAccountTarifSetting");
            if (table != null && !IsNew)
            {
                var q = new ts_Query(con, table);
                q.Equal("TimeAccountId", TimeAccountId).Equal("TarifId", persoParameterId);
                var xml = con.ExecuteReaderToList(q.ToSql(), r => r[con.FindColumn(table, "Xmlsettings")] as string,
                    System.Data.CommandType.Text, q.Parameters.ToArray()).FirstOrDefault(n => !string.IsNullOrEmpty(n));
                if (xml != null) return TimeAccountSettingsSerializer.Deserialize(xml);
            }
            return Settings;
        }

        /// <summary>The settings of the account for the tariff, as T (null when of another kind).</summary>
        public T GetTimeAccountTarifSettings<T>(ts_DataPersoParameter tariff) where T : class
            => (tariff == null ? Settings : GetTimeAccountTarifSettings(tariff.PersoParameterId)) as T;

        /// <summary>The settings of the account for the tariff of the contract's contract type, as T (null when of another kind).</summary>
        public T GetTimeAccountTarifSettings<T>(ts_DataContract contract) where T : class
        {
            var tariff = contract?.ContractType?.GetValue("PersoParameterId");
            return (tariff == null ? Settings : GetTimeAccountTarifSettings(Convert.ToInt32(tariff))) as T;
        }

        public zkEinheit Unit { get => Get<zkEinheit>("Unit"); set => Set("Unit", value); }
        /// <summary>The account keeps minutes (an hour account).</summary>
        public bool IsMinute => Unit == zkEinheit.Minuten;

        public override string ToString() => Name;
    }
}
