using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A column of a rapport (time sheet): a time account shown, with its headers, factor and wage type (table RapportColumns).</summary>
    [ts_Table("RapportColumnId", "RapportColumns", "RapportColumn")]
    public class ts_DataRapportColumn : ts_DataBase, IFormulaOutputSettings
    {
        public int RapportColumnId => Get<int>("RapportColumnId");
        public int RapportId { get => Get<int>("RapportId"); set => Set("RapportId", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public int TimeAccountId { get => Get<int>("TimeAccountId"); set => Set("TimeAccountId", value); }
        public string HeaderText1 { get => Get<string>("HeaderText1"); set => Set("HeaderText1", value); }
        public string HeaderText2 { get => Get<string>("HeaderText2"); set => Set("HeaderText2", value); }
        public float Factor { get => Get<float>("Factor"); set => Set("Factor", value); }
        public int? WageTypeId { get => Get<int?>("WageTypeId"); set => Set("WageTypeId", value); }

        /// <summary>Whether a column is shown: always, only when it has values, or never.</summary>
        public enum RapportColVisibility : byte
        {
            Visible = 0,
            OnlyValues = 1,
            NotVisible = 2,
        }

        /// <summary>The reports a column is shown in (flags of column InReport); undefined: in all.</summary>
        [System.Flags]
        public enum Reports
        {
            undefined = 0,
            Rapport = 1,
            Lohnjournal = 2,
        }

        /// <summary>The account the column's values are booked into (0 or null: its own).</summary>
        public int? InOtherTimeAccountId { get => Get<int?>("InOtherTimeAccountId"); set => Set("InOtherTimeAccountId", value); }
        public RapportColVisibility Visibility { get => (RapportColVisibility)Get<byte>("Visibility"); set => Set("Visibility", (byte)value); }
        /// <summary>The column shows the forward of its account.</summary>
        public bool ShowForward { get => Get<bool>("ShowForward"); set => Set("ShowForward", value); }

        public ts_DataRapport Rapport => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRapport_C, ts_DataRapport>(RapportId);
        /// <summary>The account the column computes (its time account).</summary>
        public ts_DataTimeAccount EffectivTimeAccount => TimeAccount;
        /// <summary>The account the column's values are booked into: the other account set, else its own (the report and the month closing book into it).</summary>
        public ts_DataTimeAccount InAccount => InOtherTimeAccountId is int id && id > 0 ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(id) : TimeAccount;
        /// <summary>Whether the column's values are minutes (its account counts in minutes).</summary>
        public bool IsMinute => TimeAccount?.IsMinute ?? false;
        /// <summary>The other columns of the report that book into this column's account.</summary>
        public System.Collections.Generic.IList<ts_DataRapportColumn> FromDifferentAccounts
            => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(Rapport?.Columns ?? new System.Collections.Generic.List<ts_DataRapportColumn>(),
                n => n.RapportColumnId != RapportColumnId && n.InOtherTimeAccountId is int id && id > 0 && id != n.TimeAccountId && id == TimeAccountId));

        public bool NumberOfDays { get => Get<bool>("NumberOfDays"); set => Set("NumberOfDays", value); }
        public string FormulaSettings { get => Get<string>("FormulaSettings"); set => Set("FormulaSettings", value); }
        public object FormulaSettingsObject => TimeAccountSettings.TimeAccountSettingsSerializer.Deserialize(FormulaSettings);
        public object GetFormulaSettingsObject(Report.IFormulaInformationRepository formulaInformationRepository)
        {
            var type = TimeAccount == null ? null : formulaInformationRepository?.GetInformation(TimeAccount.Formula)?.ReportColumnSettingsType;
            return type == null || string.IsNullOrEmpty(FormulaSettings) ? FormulaSettingsObject : Jalbeno.Framework.Tools.ts_Serialization.DeserializeFromXmlString(type, FormulaSettings);
        }

        public ts_DataTimeAccount TimeAccount => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);
        /// <summary>The account whose forward the column shows: the one it books into, else its own.</summary>
        public ts_DataTimeAccount ForwardTimeAccount => InAccount ?? TimeAccount;

        /// <summary>The column's payout rule (column PayOutRule, XML); an empty rule when none is stored.</summary>
        public PayOutRule PayOutRule => ReadXml<PayOutRule>("PayOutRule");
        /// <summary>Which values the column puts out (column ColumnSettings, XML); no limits when none are stored.</summary>
        public OutputColumnSettings OutputColumnSettings => ReadXml<OutputColumnSettings>("ColumnSettings");
        /// <summary>The wage types of the column's payout bands (column PaymentWageTypesSetting, XML).</summary>
        public PaymentWageTypesSettings PaymentWageTypes => ReadXml<PaymentWageTypesSettings>("PaymentWageTypesSetting");

        private T ReadXml<T>(string column) where T : new()
        {
            var xml = Get<string>(column);
            return string.IsNullOrWhiteSpace(xml) ? new T() : Jalbeno.Framework.Tools.ts_Serialization.DeserializeFromXmlString<T>(xml);
        }
        public ts_DataWageType WageType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWageType_C, ts_DataWageType>(WageTypeId);
    }
}
