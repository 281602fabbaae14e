using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A value booked on a time account of a contract for a month (table TimeAccountMonthValues): a closing balance,
    /// an entitlement or forward, a correction, a pay-out or a transfer from or to another account.
    /// </summary>
    [ts_Table("TimeAccountMonthValueId", "TimeAccountMonthValues", "TimeAccountMonthValue")]
    public class ts_DataTimeAccountMonthValue : ts_DataBase
    {
        /// <summary>The kind of a month value; the older (German, zmt) names are the same kinds.</summary>
        public enum eZmType
        {
            zmtAllTypes2 = -1,
            Solde = 0,
            zmtClosePrimary = Solde,
            zmtCloseSecondary = 1,
            ZmUrlaubsAnspruch = 2,
            Entitlement = ZmUrlaubsAnspruch,
            Holiday = ZmUrlaubsAnspruch,
            ZmUeberstunden = 3,
            Forward = ZmUeberstunden,
            Correction = 4,
            ManualCorrection = Correction,
            Gutschrift = 5,
            BookedMinusHoursInPeriod = 6,
            Consumption = 7,
            PayOut = 8,
            zmtAuszahlung = PayOut,
            PayOutAfterFactor = PayOut,
            PayOutBeforeFactor = 9,
            zmtAuszahlungBeforeFactor = PayOutBeforeFactor,
            PayOutCorrection = 10,
            PayOutIvm = 11,
            Transfer = 12,
            zmtTransferOut = Transfer,
            TransferFrom = 13,
            zmtTransferIn = TransferFrom,
            TransferInNextMonth = 14,
            zmFlexiEndAmount = 15,
        }

        public int TimeAccountMonthValueId => Get<int>("TimeAccountMonthValueId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int TimeAccountId { get => Get<int>("TimeAccountId"); set => Set("TimeAccountId", value); }
        public int? FromDifferentTimeAccountId { get => Get<int?>("FromDifferentTimeAccountId"); set => Set("FromDifferentTimeAccountId", value); }
        public int? ToDifferentTimeAccountId { get => Get<int?>("ToDifferentTimeAccountId"); set => Set("ToDifferentTimeAccountId", value); }
        public eZmType ZmType { get => Get<eZmType>("ZmType"); set => Set("ZmType", value); }
        public double DataValue { get => Get<double>("DataValue"); set => Set("DataValue", value); }
        public bool IsManualEntry { get => Get<bool>("IsManualEntry"); set => Set("IsManualEntry", value); }
        public bool IsLocked { get => Get<bool>("IsLocked"); set => Set("IsLocked", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }

        /// <summary>The month, stored as yyyymm.</summary>
        public YearMonth YearMonth
        {
            get => Get<int>("YearMonth") is var v && v > 0 ? new YearMonth(v / 100, v % 100) : default;
            set => Set("YearMonth", value.IsEmpty ? null : value.Value);
        }

        public ts_DataContract Contract
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContract_C, ts_DataContract>(ContractId);
            set => ContractId = value.ContractId;
        }

        public ts_DataTimeAccount TimeAccount
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);
            set => TimeAccountId = value.TimeAccountId;
        }

        /// <summary>The account a transfer came from (transfer in) or went to (transfer out).</summary>
        public ts_DataTimeAccount FromDifferentTimeAccount
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(FromDifferentTimeAccountId);
            set => FromDifferentTimeAccountId = value?.TimeAccountId;
        }

        public ts_DataTimeAccount ToDifferentTimeAccount
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(ToDifferentTimeAccountId);
            set => ToDifferentTimeAccountId = value?.TimeAccountId;
        }

        /// <summary>The month's period on the account's calendar (months counted in whole weeks for such accounts).</summary>
        public Zeitraum Period => YearMonth.IsEmpty ? default : YearMonth.GetZeitraum(TimeAccount?.IsMonthWeekPeriod ?? false);

        /// <summary>The day the value counts on: an entitlement at the start of its month, everything else at the end.</summary>
        public DateTime EffektivDate => YearMonth.IsEmpty ? DateTime.MinValue : ZmType == eZmType.ZmUrlaubsAnspruch ? Period.Start : Period.End;

        public override string ToString() => $"{TimeAccount} {YearMonth} {ZmType} {DataValue}";

        /// <summary>The value's effective day within its contract's period (the contract's start or end when the day lies outside).</summary>
        public DateTime StartOrEndBaseDate
        {
            get
            {
                var date = EffektivDate;
                var period = Contract?.Period;
                if (period == null) return date;
                return date < period.Value.Start ? period.Value.Start : date > period.Value.End ? period.Value.End : date;
            }
        }

        /// <summary>The row was deleted.</summary>
        public bool IsDeleted { get; private set; }

        public override bool Delete()
        {
            var result = base.Delete();
            IsDeleted = true;
            return result;
        }
    }
}
