/*
 * Represents a fee tied to one or more casts of a contract, built on the BonusFee base class,
 * which receives the contract, bonus or role, period, fee, casts and account. Each constructor
 * also takes the owner group from the contract and keeps the first cast of the list. The
 * cast-related properties (order index, id, offsets, status, printing) all read from that one
 * cast. Money values come from the base class: Fee from GetBonusValue, and the tax, agency tax,
 * dues and agency parts from GetValue with the matching FeeValuePart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    public class FeeCastItems : Core.BonusFee, IFeeItem, ICast, IFeePerCast
    {
        /// <summary>
        /// First element of the cast list passed to the constructor; later casts in the list are
        /// not read by any property of this class.
        /// </summary>
        private readonly ts_DataCast m_firstCasts;

        /// <summary>
        /// Filled on the first read of ActivityPersonId and then kept for the life of the object.
        /// </summary>
        private Tuple<int, int> m_activityPersonId;

        /// <summary>
        /// Fee built from a bonus and an activity; the cast list must hold at least one entry,
        /// because First() throws on an empty sequence.
        /// </summary>
        public FeeCastItems(
            [NotNull] ts_DataContract contract,
            [NotNull] ts_DataBonus bonus,
            [NotNull] ts_DataActivity activity,
            IList<ts_DataCast> cast) : base(contract, bonus, activity, cast)
        {
            this.OwnerGroup = contract.OwnerGroup;
            this.m_firstCasts = cast.First();
        }

        /// <summary>
        /// Fee of a fixed value for casts of the role, booked on the account.
        /// </summary>
        public FeeCastItems(
            [NotNull] ts_DataContract contract,
            [CanBeNull] ts_DataRole role,
            Zeitraum period,
            double fee,
            [NotNull] IList<ts_DataCast> cast,
            [CanBeNull] ts_DataTimeAccount account) : base(contract, null, role, period, fee, cast, account)
        {
            this.OwnerGroup = contract.OwnerGroup;
            this.m_firstCasts = cast.First();
        }

        /// <summary>
        /// Fee of a fixed value for casts of the role, booked on the account and paid on the engagement.
        /// </summary>
        public FeeCastItems(
            [NotNull] ts_DataContractEngagement contractEngagement,
            [CanBeNull] ts_DataRole role,
            Zeitraum period,
            double fee,
            [NotNull] IList<ts_DataCast> cast,
            [CanBeNull] ts_DataTimeAccount account) : base(contractEngagement.Contract, contractEngagement, role, period, fee, cast, account)
        {
            // The owner group comes from the engagement's contract, the same contract that is
            // passed to the base constructor.
            this.OwnerGroup = contractEngagement.Contract.OwnerGroup;
            this.m_firstCasts = cast.First();
        }

        public override ts_DataOwnerGroup OwnerGroup { get; }

        public ts_DataCostCenter CostCenter
        {
            get
            {
                // Not cached: the rule lookup runs on every read with the contract, the role and
                // Date.
                return RuleCriteriaCostCenterSettings.GetCostCenterByRule(Contract, this.Role, Date);
            }
        }

        public System.DateTime StartDateAndTime
        {
            get
            {
                return this.Period.Start;
            }
        }

        /// <summary>
        /// Drops the time of day from the period start. For a period starting at 19:30,
        /// StartDateAndTime keeps 19:30 but Date is midnight of that day. Date is the value the
        /// cost-center lookup uses.
        /// </summary>
        public System.DateTime Date
        {
            get
            {
                return Period.Start.Date;
            }
        }


        public ts_DataPerson Person
        {
            get
            {
                return Contract.Person;
            }
        }

        public int PersonId
        {
            get
            {
                return Contract.PersonId;
            }
        }

        public int CastOrderIndex
        {
            get
            {
                return this.m_firstCasts.CastOrderIndex;
            }
        }

        public int CastId
        {
            get
            {
                return this.m_firstCasts.CastId;
            }
        }

        public Zeitraum PeriodWithOffsets
        {
            get
            {
                return this.m_firstCasts.PeriodWithOffsets;
            }
        }

        public int? StartMaskTimeMinutes
        {
            get
            {
                return this.m_firstCasts.StartMaskTimeMinutes;
            }
        }

        public bool IsCanceled
        {
            get
            {
                return this.m_firstCasts.IsCanceled;
            }
        }

        public bool IsCover
        {
            get { return this.m_firstCasts.IsCover; }
        }

        public ts_DataCastStatus CastStatus
        {
            get
            {
                return this.m_firstCasts.CastStatus;
            }
        }

        public ts_CastPrint PrintInternalEffective
        {
            get
            {
                return this.m_firstCasts.PrintInternalEffective;
            }
        }

        public int Id { get; }

        public Tuple<int, int> ActivityPersonId
        {
            get
            {
                // The pair is created on first read and cached, so a later change to ActivityId or
                // to the contract's PersonId is not reflected. ActivityId must have a value at
                // that first read, since .Value is taken.
                return this.m_activityPersonId ?? (this.m_activityPersonId = new Tuple<int, int>(this.ActivityId.Value, this.PersonId));
            }
        }

        /// <summary>
        /// Overrides the base name with the person name held by the contract.
        /// </summary>
        public override string Name
        {
            get
            {
                return Contract.PersonName;
            }
        }

        /// <summary>
        /// Comes from the base class's GetBonusValue, while each of the four value properties below
        /// asks GetValue for one FeeValuePart.
        /// </summary>
        public double Fee
        {
            get
            {
                return GetBonusValue();
            }
        }

        public double SalesTaxValue
        {
            get
            {
                return GetValue(FeeValuePart.Tax);
            }
        }

        public double AgencySalesTaxValue
        {
            get
            {
                return GetValue(FeeValuePart.AgencyTax);
            }
        }

        public double SocialCosts
        {
            get
            {
                return GetValue(FeeValuePart.Dues);
            }
        }

        public double AgencyCosts
        {
            get
            {
                return GetValue(FeeValuePart.Agency);
            }
        }

    }
}
