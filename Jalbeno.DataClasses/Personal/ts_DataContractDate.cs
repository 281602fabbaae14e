using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A date of a contract engagement (table ContractDates): a cast's date, an activity date of the engagement, a
    /// maturity (a payment due with amount and description) or a simple date. A confirmed cast date keeps the times
    /// it was confirmed with; GetDataStatus tells whether the cast has changed since.
    /// </summary>
    [ts_Table("ContractDateId", "ContractDates", "ContractDate")]
    public class ts_DataContractDate : ts_DataBase
    {
        /// <summary>Whether a cast date still matches its cast.</summary>
        public enum DataStatus
        {
            Updated = 0,
            Changed = 1,
        }

        /// <summary>The kinds of dates (ContractDates.DateType).</summary>
        private enum DateType : byte { Simple = 0, Cast = 1, Activity = 2, Maturity = 3 }

        public int ContractDateId => Get<int>("ContractDateId");
        public int ContractEngagementId { get => Get<int>("ContractEngagementId"); set => Set("ContractEngagementId", value); }
        private DateType Type => Get<DateType>("DateType");
        public DateTime? Start { get => Get<DateTime?>("Start"); set => Set("Start", value); }
        public DateTime? End { get => Get<DateTime?>("End"); set => Set("End", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public bool IsCanceled { get => Get<bool>("IsCanceled"); set => Set("IsCanceled", value); }
        public bool IsCover { get => Get<bool>("IsCover"); set => Set("IsCover", value); }
        /// <summary>The date counts for the costing of the engagement.</summary>
        public bool IsCostingDate { get => Get<bool>("IsCostingDate"); set => Set("IsCostingDate", value); }
        public string LookupId { get => Get<string>("LookupId"); set => Set("LookupId", value); }
        public int? CastId { get => Get<int?>("CastId"); set => Set("CastId", value); }
        public int? ActivityId { get => Get<int?>("ActivityId"); set => Set("ActivityId", value); }
        public int? ActivityTypeId { get => Get<int?>("ActivityTypeId"); set => Set("ActivityTypeId", value); }
        public int? ContractDateStatusId { get => Get<int?>("ContractDateStatusId"); set => Set("ContractDateStatusId", value); }
        public int? ReplacementContractDateId { get => Get<int?>("ReplacementContractDateId"); set => Set("ReplacementContractDateId", value); }
        public double MaturityAmount { get => Get<double?>("MaturityAmount") ?? 0.0; set => Set("MaturityAmount", value); }
        public string MaturityDescription { get => Get<string>("MaturityDescription"); set => Set("MaturityDescription", value); }

        public bool IsCastDate => Type == DateType.Cast;
        public bool IsActivityDate => Type == DateType.Activity;
        public bool IsMaturityDate => Type == DateType.Maturity;
        public bool IsSimpleDate => Type == DateType.Simple;

        /// <summary>The engagement (role) the date belongs to.</summary>
        public ts_DataContractEngagement ContractRole
        {
            get => new ts_DataContractEngagement_C(Connection ?? ts_evt.aktConnection, ContractEngagementId).FirstOrDefault();
            set => ContractEngagementId = value.ContractEngagementId;
        }

        public ts_DataPersContractDateStatus Status => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPersContractDateStatus_C, ts_DataPersContractDateStatus>(ContractDateStatusId);

        private ts_DataCast m_cast;

        /// <summary>The cast of a cast date (a caller that holds the cast may set it).</summary>
        public ts_DataCast Cast
        {
            get => m_cast ??= CastId is int id ? new ts_DataCast_C(Connection ?? ts_evt.aktConnection, id).FirstOrDefault() : null;
            set
            {
                m_cast = value;
                if (value != null && CastId != value.CastId) CastId = value.CastId;
            }
        }

        /// <summary>The activity of the date: the cast's for a cast date, otherwise the date's own.</summary>
        public ts_DataActivity Activity => IsCastDate ? Cast?.Activity
            : ActivityId is int id ? new ts_DataActivity_C(Connection ?? ts_evt.aktConnection, id).FirstOrDefault() : null;

        public ts_DataActivityType ActivityType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeId);

        /// <summary>The date is for a rehearsal: its activity type (the cast activity's for a cast date) is one of the rehearsal categories.</summary>
        public bool IsRehearsal
        {
            get
            {
                var type = IsCastDate ? Cast?.Activity?.ActivityType : ActivityType;
                return type != null && type.Category >= ActivityTypeCategory.SoloRehearsal && type.Category <= ActivityTypeCategory.PublicRehearsal;
            }
        }

        /// <summary>The date replacing this one (a canceled date whose substitute was set).</summary>
        public bool HasReplacement => ReplacementContractDateId != null;
        public ts_DataContractDate ReplacementContractDate => ReplacementContractDateId is int id ? new ts_DataContractDate_C(Connection ?? ts_evt.aktConnection, id).FirstOrDefault() : null;

        private List<ts_DataContractDate> m_replaced;

        /// <summary>The date this one replaces, if any.</summary>
        public ts_DataContractDate ReplacedContractDate => (m_replaced ??= IsNew ? new List<ts_DataContractDate>()
            : new ts_DataContractDate_C(Connection ?? ts_evt.aktConnection, new ContractDateFilter { ReplacementContractDateId = ContractDateId }).ToList()).FirstOrDefault();
        public bool IsReplacement => ReplacedContractDate != null;

        /// <summary>The cost unit the date's costs are booked on: the engagement's effective one at the date.</summary>
        public ts_DataCostUnit GetDefaultCostUnit()
        {
            var engagement = ContractRole;
            if (engagement == null) return null;
            return engagement.GetEffectivCostUnit(Start.HasValue ? new Zeitraum(Start.Value, End ?? Start.Value) : engagement.Period);
        }

        /// <summary>
        /// Whether a cast date still matches its cast: the stored start (its date, and its time when considerStartTime)
        /// and end against the cast's, and the cancellation. comparison lists what differs ("stored / cast").
        /// Other dates are always up to date.
        /// </summary>
        public DataStatus GetDataStatus(out string comparison, bool considerStartTime)
        {
            var diffs = new List<string>();
            var cast = IsCastDate ? Cast : null;
            if (cast != null)
            {
                var castStart = cast.Start;
                if (Start is not DateTime start || start.Date != castStart.Date || considerStartTime && start.TimeOfDay != castStart.TimeOfDay)
                    diffs.Add($"{Start?.ToString(considerStartTime ? "g" : "d")} / {castStart.ToString(considerStartTime ? "g" : "d")}");
                if (considerStartTime && End is DateTime end && end != cast.End)
                    diffs.Add($"{end:t} / {cast.End:t}");
                if (IsCanceled != cast.IsCanceled)
                    diffs.Add($"{IsCanceled} / {cast.IsCanceled}");
            }
            comparison = string.Join(", ", diffs);
            return diffs.Count == 0 ? DataStatus.Updated : DataStatus.Changed;
        }

        public override string ToString() => $"{ContractRole} {Start:g}";

        /// <summary>The role the date is for: the cast's role, else its engagement's.</summary>
        public Jalbeno.DataClasses.Dispo.ts_DataRole Role => Cast?.Role ?? ContractRole?.Role;

        /// <summary>The amount due on the date (for a maturity date); null when none is stored.</summary>
        public ts_DataContractDateMaturity Maturity => IsNew ? null : new ts_DataContractDateMaturity_C(Connection ?? ts_evt.aktConnection, this).FirstOrDefault();
        /// <summary>The kind of cost of the maturity, from the settings of the account it is booked on.</summary>
        public MaturityCostType? MaturityCostType => (Maturity?.Account?.Settings as Jalbeno.DataClasses.TimeAccountSettings.FeeAndSalarySettings)?.MaturityCostType;
    }
}
