/*
 * Holds one row of a production's cost list: a role paired with a person, that person's engagement
 * contract if there is one, their cast entries and the season settings. Each public constructor
 * chains to the private one, which stores the role, season and cast entries and counts the
 * performances. Each constructor then picks where the fees come from: the contract and its flat
 * fees, the role's own fee, or nothing for an ensemble member. Computed properties build the
 * actual total (TotalFee) from contract or role values and a plan (TotalPlan) from role and season
 * values; TotalDiff compares them. Several setters write through to the role data, which Save
 * persists, while others only change this object.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Contract;
using Jalbeno.Dispo.Cast;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.TimeAccountSettings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Productions.Models
{
    public class ProductionRoleContract : IProductionModel
    {
        /// <summary>
        /// Null for both constructors without a contract; most fee getters branch on it to choose
        /// between contract values and role or season values.
        /// </summary>
        [CanBeNull] 
        readonly ts_DataContractEngagement m_contractEngagement;

        /// <summary>
        /// Shared role data: the role fee, the overrides and the add-dues and add-agency flags are
        /// read from it and written back to it.
        /// </summary>
        readonly BasicCastPositionData m_role;

        readonly ts_DataSeason m_season;

        /// <summary>
        /// Not readonly because SetRoleFees assigns it after construction. The RehearsalFee setter
        /// writes the role's flat value instead of this field, so the getter keeps returning this
        /// value.
        /// </summary>
        double m_rehearsalFee;
        /// <summary>
        /// Sum of the travel-type flat fees given to the contract constructor; null when there were
        /// none, and TravelCostsFlat then falls back to the contract's monthly travel fee.
        /// </summary>
        readonly double? m_travelFlat;

        readonly double? m_overnightFlat;

        /// <summary>
        /// Set only by the constructor that takes a fee type; when true, TotalPlan is 0.
        /// </summary>
        bool IsEnsemble { get; set; }

        /// <summary>
        /// Entry of an engagement contract: the contract's person and fees, its performance unit
        /// (SetPerformanceUnitByContract). Performances are the cast entries that are neither cover
        /// nor canceled, covers those that are cover and not canceled; without cast entries the
        /// performance count is unknown (null). Flat fees of the travel and overnight cost types
        /// become the flat travel and overnight amounts, all other flat fees the rehearsal fee.
        /// </summary>
        public ProductionRoleContract([NotNull] BasicCastPositionData role, [NotNull] ts_DataSeason season, [NotNull] ts_DataContractEngagement contractEngagement,
            [NotNull] IList<CastInformation> castInfo, [CanBeNull] IList<FeeProductionItems> flatFees)
            : this(role, season, castInfo, contractEngagement.Contract.Person)
        {
            // Must be assigned before SetContactFees, which returns at once on a null engagement,
            // and before any AgencyPercent or DuesPercent read.
            m_contractEngagement = contractEngagement;
            PerformancePayType = SetPerformanceUnitByContract(Jalbeno.Core.InversionOfControl.Dependency.Resolve<IContractService>(), contractEngagement);

            // Example: flat fees of travel 50, overnight 30, and two others of 200 and 100 give
            // travel 50, overnight 30 and rehearsal 300.
            if (flatFees != null && flatFees.Count > 0)
            {
                var travel = flatFees.Where(f => f.CostType == MaturityCostType.NvTravelPerformance).ToList();
                var overnight = flatFees.Where(f => f.CostType == MaturityCostType.NvPerformanceOvernight).ToList();
                if (travel.Count > 0)
                    m_travelFlat = travel.Sum(f => f.Fee);
                if (overnight.Count > 0)
                    m_overnightFlat = overnight.Sum(f => f.Fee);
                // Everything that is neither travel nor overnight counts as rehearsal.
                m_rehearsalFee = flatFees.Where(f => !travel.Contains(f) && !overnight.Contains(f)).Sum(f => f.Fee);
                // Without flat fees, both the rehearsal fee and its total stay 0 for a contract
                // entry.
                RehearsalTotalFee = m_rehearsalFee;
            }

            // Replaces every cast entry's CastFee with one entry built from the contract's
            // performance fee.
            SetContactFees();
        }

        /// <summary>
        /// Entry of a person without a contract and without cast entries (a basic cast person or an
        /// empty position): paid by the role's fee (SetRoleFees) in the role's unit.
        /// </summary>
        public ProductionRoleContract([NotNull] BasicCastPositionData role, [NotNull] ts_DataSeason season, [CanBeNull] ts_DataPerson person)
            : this(role, season, new List<CastInformation>(0), person)
        {
            // This entry has no cast entries, so PerformanceCount stays null and
            // PerformanceTotalFee is 0 unless the unit is Month.
            PerformancePayType = GetPerformanceUnitByRole(role.Role);
            // Without a role fee this returns early, UseRoleFee stays false and the row behaves
            // like an ensemble member.
            SetRoleFees();
        }

        /// <summary>
        /// Entry of cast without an engagement contract: a guest on the role fee (fee type RoleFee)
        /// gets the role's fees; every other fee type counts as an ensemble member, planned at 0.
        /// </summary>
        public ProductionRoleContract([NotNull] BasicCastPositionData role, [NotNull] ts_DataSeason season, [NotNull] IList<CastInformation> castInfo, DisplayedFeeType feeType)
            : this(role, season, castInfo, castInfo.FirstOrDefault()?.Person)
        {
            PerformancePayType = GetPerformanceUnitByRole(role.Role);
            // Any fee type other than RoleFee makes this an ensemble entry whose plan is 0.
            IsEnsemble = feeType != DisplayedFeeType.RoleFee;
            if (feeType == DisplayedFeeType.RoleFee)
                SetRoleFees();
        }

        /// <summary>
        /// PerformanceCount stays null for an empty list rather than 0, while CoverPerformanceCount
        /// becomes 0. Example: entries {regular, cover, canceled regular} give 1 performance and 1
        /// cover.
        /// </summary>
        ProductionRoleContract(BasicCastPositionData role, ts_DataSeason season, IList<CastInformation> castInfo, ts_DataPerson person)
        {
            m_role = role;
            m_season = season;
            CastInfo = castInfo;
            Person = person;
            if (castInfo.Count > 0)
                PerformanceCount = castInfo.Count(c => !c.IsCover && !c.IsCanceled);
            CoverPerformanceCount = castInfo.Count(c => c.IsCover && !c.IsCanceled);
        }
        

        /// <summary>
        /// Set only by the constructors; PerformanceTotalFee and TotalPlan read it to choose
        /// between a lump sum and count times fee.
        /// </summary>
        public ts_DataContractEngagement.eVAbrechnung? PerformancePayType { get; }

        public double? RoleFee
        {
            get => m_role.Fee;
            // Clearing the role fee also turns off UseRoleFee, so rows without a contract fall
            // back to 0 for agency, dues and the travel and overnight costs.
            set
            {
                m_role.Fee = value;
                if (!value.HasValue)
                    UseRoleFee = false;
            }
        }

        public string FeeNote { get => m_role.FeeNote; set => m_role.FeeNote = value; }

        public int EnsembleCount { get => m_role.EnsembleCount; set => m_role.EnsembleCount = value; }

        public ts_DataContractEngagement.eVAbrechnung? RehearsalPayType { get; private set; }

        /// <summary>
        /// Takes the unit of the engagement's performance fee; if it has none, asks the contract
        /// service using the contract's module and contract-type category.
        /// </summary>
        static ts_DataContractEngagement.eVAbrechnung SetPerformanceUnitByContract(
            IContractService cs,
            ts_DataContractEngagement contractRole) =>
            contractRole.GetFeeUnit(MaturityCostType.NvPerformance)
            ?? cs.GetPaymentUnitType(
                contractRole.Contract.OwnerGroup.Modul,
                contractRole.Contract.ContractType.ContractTypesCategory,
                MaturityCostType.NvPerformance);

        /// <summary>
        /// Production team roles are paid monthly; all other roles use PrintRate, which
        /// PerformanceTotalFee multiplies by the performance count.
        /// </summary>
        static ts_DataContractEngagement.eVAbrechnung GetPerformanceUnitByRole(ts_DataRole role) =>
            role.IsProductionTeam 
                ? ts_DataContractEngagement.eVAbrechnung.Month
                : ts_DataContractEngagement.eVAbrechnung.PrintRate;

        /// <summary>
        /// The role fee becomes the performance fee, rehearsal is paid monthly at the season
        /// rehearsal fee, and each cast entry gets one FeePerCast. Does nothing if the role has no
        /// fee.
        /// </summary>
        void SetRoleFees()
        {
            if (!m_role.Fee.HasValue)
                return;

            // Must come before the CastFee loop: without a contract, AgencyPercent and DuesPercent
            // return 0 unless UseRoleFee is true.
            UseRoleFee = true;

            PerformanceFee = m_role.Fee.Value;
            RehearsalPayType = ts_DataContractEngagement.eVAbrechnung.Month;

            m_rehearsalFee = GetRehearsalFeeSeasonFee();
            RehearsalTotalFee = m_rehearsalFee;

            foreach (var castInformation in CastInfo)
            {
                castInformation.CastFee = new List<IFeePerCast>
                {
                    new FeePerCast(m_contractEngagement, PerformanceFee)
                    {
                        // Example: performance fee 500, agency 10% and dues 20% give agency costs
                        // 50 and social costs 100.
                        AgencyCosts = PerformanceFee * AgencyPercent / 100,
                        SocialCosts = PerformanceFee * DuesPercent / 100
                    }
                };
            }
        }

        /// <summary>
        /// Like SetRoleFees, but the performance fee and the percentages come from the contract;
        /// rehearsal values stay as the constructor set them.
        /// </summary>
        void SetContactFees()
        {
            if (m_contractEngagement == null)
                return;

            PerformanceFee = m_contractEngagement.GetFee(MaturityCostType.NvPerformance);
            foreach (var castInformation in CastInfo)
            {
                castInformation.CastFee = new List<IFeePerCast>
                {
                    new FeePerCast(m_contractEngagement, PerformanceFee)
                    {
                        AgencyCosts = PerformanceFee * AgencyPercent / 100,
                        SocialCosts = PerformanceFee * DuesPercent / 100
                    }
                };
            }
        }

        public IList<CastInformation> CastInfo { get; }

        public int? PerformanceCount { get; }
        public double PerformanceFee { get; set; }
        public int CoverPerformanceCount { get; }

        /// <summary>
        /// The contract's per-performance cover fee; 0 without a contract.
        /// </summary>
        public double CoverPerformanceFee => m_contractEngagement == null
            ? 0
            : m_contractEngagement.GetFee(MaturityCostType.CoverFee, false, ts_DataContractEngagement.eVAbrechnung.PrintRate);

        /// <summary>
        /// For Month or an unknown unit the fee is already the total; otherwise count times fee,
        /// e.g. 4 performances at 250 give 1000, and 0 when the count is unknown.
        /// </summary>
        public double PerformanceTotalFee => !PerformancePayType.HasValue || PerformancePayType.Value == ts_DataContractEngagement.eVAbrechnung.Month 
            ? PerformanceFee
            : PerformanceCount.HasValue ? PerformanceCount.Value * PerformanceFee : 0;

        public double CoverPerformanceTotalFee => CoverPerformanceCount * CoverPerformanceFee;

        public int? RehearsalCount { get; set; }

        /// <summary>
        /// The getter returns the stored rehearsal fee, but the setter only stores the role's flat
        /// override, which is read the next time SetRoleFees or TotalPlan runs.
        /// </summary>
        public double RehearsalFee
        {
            get => m_rehearsalFee;
            set => m_role.RehearsalFeeFlat = value;
        }

        /// <summary>
        /// Role override first, then the owner group's season rehearsal flat fee (not for
        /// production team roles), else 0.
        /// </summary>
        double GetRehearsalFeeSeasonFee()
        {
            if (m_role.RehearsalFeeFlat.HasValue)
                return m_role.RehearsalFeeFlat.Value;

            if (!(Role.IsProductionTeam) 
                && m_season.SeasonOwnerGroupSettings.TryGetValue(Role.OwnerGroup, out var seasonSettings))
            {
                return seasonSettings.RehearsalFlatFee;
            }

            return 0;
        }

        /// <summary>
        /// Plain value set by the constructors or by callers; it is not recomputed from
        /// RehearsalFee.
        /// </summary>
        public double RehearsalTotalFee { get; set; }
        public double TotalFee => TotalFeeWithoutDues + DuesValue;
        /// <summary>
        /// Plan from role and season values only, ignoring any contract. Example: role fee 200 by
        /// PrintRate with 5 performances gives 1000; rehearsal 300 makes 1300; with dues 20% (260)
        /// and agency 10% (130) it becomes 1690; travel 10 plus overnight 20 per performance adds
        /// 150, and a flat travel fee of 40 gives 1880.
        /// </summary>
        public double TotalPlan
        {
            get
            {
                if (IsEnsemble
                    || !m_role.Fee.HasValue)
                    return 0;
                var valueBase = 0d;
                if (RoleFee.HasValue)
                {
                    if (!PerformancePayType.HasValue 
                        || PerformancePayType == ts_DataContractEngagement.eVAbrechnung.Month)
                        valueBase = RoleFee.Value;
                    else if (PerformanceCount.HasValue)
                        valueBase = RoleFee.Value * PerformanceCount.Value;
                }

                valueBase += GetRehearsalFeeSeasonFee();
                // Dues are taken from the base before the agency share is added, so agency and
                // dues are both percentages of the same base.
                var duesValue = valueBase * GetDuesPercentSeason() / 100;

                var agencySeasonFee = GetAgencySeasonFee();
                if (agencySeasonFee > 0)
                {
                    var agencyFee = valueBase * agencySeasonFee / 100;
                    valueBase += agencyFee;
                }

                // Dues are added only after the agency share has been computed, so the agency is
                // not charged on dues.
                valueBase += duesValue;

                if (PerformanceCount.HasValue)
                    valueBase += (TravelCostsPerformanceSeasonFee + OvernightCostsPerformanceSeasonFee) * PerformanceCount.Value;

                valueBase += TravelCostsFlatSeasonFee + OvernightCostsFlatSeasonFee;

                return valueBase;
            }
        }

        /// <summary>
        /// Positive when the actual cost exceeds the plan.
        /// </summary>
        public double TotalDiff => TotalFee - TotalPlan;

        /// <summary>
        /// Agency is included here; dues are added on top in TotalFee.
        /// </summary>
        public double TotalFeeWithoutDues =>
            RehearsalTotalFee
            + PerformanceTotalFee
            + CoverPerformanceTotalFee
            + TravelCostsFlat
            + OvernightCostsFlat
            + TravelCostsPerformanceTotal
            + OvernightCostsPerformanceTotal
            + AgencyFee;

        /// <summary>
        /// Per-performance costs are scaled by the performance count and are 0 when it is unknown.
        /// </summary>
        public double TravelCostsPerformanceTotal => PerformanceCount.HasValue ? TravelCostsPerformance * PerformanceCount.Value : 0;
        public double OvernightCostsPerformanceTotal => PerformanceCount.HasValue ? OvernightCostsPerformance * PerformanceCount.Value : 0;

        /// <summary>
        /// With a contract and contract detail, uses the detail's percentage. A contract without
        /// detail falls into the role-fee branch, so the season percentage applies only if
        /// UseRoleFee is true; otherwise 0.
        /// </summary>
        public double AgencyPercent
        {
            get
            {
                if (m_contractEngagement == null 
                    || m_contractEngagement.Contract.ContractDetail == null)
                {
                    if (UseRoleFee)
                        return GetAgencySeasonFee();
                }
                else
                {
                    return m_contractEngagement.Contract.ContractDetail.AgencyPercentThaeater;
                }
                
                return 0;
            }
        }

        /// <summary>
        /// Season agency percentage of the role's owner group, but only when the role's
        /// AddAgencyPercent is true; otherwise 0.
        /// </summary>
        double GetAgencySeasonFee()
        {
            if (!m_role.AddAgencyPercent.HasValue || !m_role.AddAgencyPercent.Value)
                return 0;

            if (m_season.SeasonOwnerGroupSettings.TryGetValue(Role.OwnerGroup, out var seasonSettings))
            {
                return seasonSettings.AgencyPercent;
            }

            return 0;
        }

        /// <summary>
        /// Charged on performance and rehearsal totals only, not on covers, travel or overnight
        /// costs.
        /// </summary>
        public double AgencyFee => (PerformanceTotalFee + RehearsalTotalFee) * AgencyPercent / 100;

        /// <summary>
        /// With a contract, its per-performance travel fee; without one, the role or season value,
        /// but only when the role fee is used. The setter stores a role override, which this getter
        /// reads only in that second case.
        /// </summary>
        public double TravelCostsPerformance
        {
            get
            {
                if (m_contractEngagement == null)
                {
                    if (UseRoleFee)
                        return TravelCostsPerformanceSeasonFee;
                }
                else
                {
                    return m_contractEngagement.GetFee(MaturityCostType.NvTravelPerformance, false,
                        ts_DataContractEngagement.eVAbrechnung.PrintRate);
                }
                return 0;
            }
            set =>  m_role.TravelCostsPerformance = value;
        }

        /// <summary>
        /// Role override first, then the owner group's season value, else 0; TotalPlan uses this
        /// whether or not the role fee is used.
        /// </summary>
        double TravelCostsFlatSeasonFee
        {
            get
            {
                if (m_role.TravelCostsFlat.HasValue)
                    return m_role.TravelCostsFlat.Value;

                if (m_season.SeasonOwnerGroupSettings.TryGetValue(Role.OwnerGroup, out var seasonSettings))
                {
                    return seasonSettings.TravelCostsFlat;
                }

                return 0;
            }
        }
        double TravelCostsPerformanceSeasonFee
        {
            get
            {
                if (m_role.TravelCostsPerformance.HasValue)
                    return m_role.TravelCostsPerformance.Value;

                if (m_season.SeasonOwnerGroupSettings.TryGetValue(Role.OwnerGroup, out var seasonSettings))
                {
                    return seasonSettings.TravelCostsPerformance;
                }

                return 0;
            }
        }
        double OvernightCostsFlatSeasonFee
        {
            get
            {
                if (m_role.OvernightCostsFlat.HasValue)
                    return m_role.OvernightCostsFlat.Value;

                if (m_season.SeasonOwnerGroupSettings.TryGetValue(Role.OwnerGroup, out var seasonSettings))
                {
                    return seasonSettings.OvernightCostsFlat;
                }

                return 0;
            }
        }
        double OvernightCostsPerformanceSeasonFee
        {
            get
            {
                if (m_role.OvernightCostsPerformance.HasValue)
                    return m_role.OvernightCostsPerformance.Value;

                if (m_season.SeasonOwnerGroupSettings.TryGetValue(Role.OwnerGroup, out var seasonSettings))
                {
                    return seasonSettings.OvernightCostsPerformance;
                }

                return 0;
            }
        }

        /// <summary>
        /// Order: flat fees given at construction, then the contract's monthly overnight fee, then
        /// the role or season value when the role fee is used; otherwise 0.
        /// </summary>
        public double OvernightCostsFlat
        {
            get
            {
                if (m_overnightFlat.HasValue)
                    return m_overnightFlat.Value;

                if (m_contractEngagement == null)
                {
                    if (UseRoleFee)
                        return OvernightCostsFlatSeasonFee;
                }
                else
                {
                    return m_contractEngagement.GetFee(MaturityCostType.NvPerformanceOvernight, false,
                        ts_DataContractEngagement.eVAbrechnung.Month);
                }

                return 0;
            }
            set => m_role.OvernightCostsFlat = value;
        }

        /// <summary>
        /// Same order as OvernightCostsFlat, using the travel cost type.
        /// </summary>
        public double TravelCostsFlat
        {
            get
            {
                if (m_travelFlat.HasValue)
                    return m_travelFlat.Value;

                if (m_contractEngagement == null)
                {
                    if (UseRoleFee)
                        return TravelCostsFlatSeasonFee;
                }
                else
                {
                    return m_contractEngagement.GetFee(MaturityCostType.NvTravelPerformance, false,
                        ts_DataContractEngagement.eVAbrechnung.Month);
                }

                return 0;
            }
            set => m_role.TravelCostsFlat = value;
        }

        public double OvernightCostsPerformance
        {
            get
            {
                if (m_contractEngagement == null)
                {
                    if (UseRoleFee)
                        return OvernightCostsPerformanceSeasonFee;
                }
                else
                {
                    return m_contractEngagement.GetFee(MaturityCostType.NvPerformanceOvernight, false,
                        ts_DataContractEngagement.eVAbrechnung.PrintRate);
                }

                return 0;
            }
            set => m_role.OvernightCostsPerformance = value;
        }

        /// <summary>
        /// With a contract, the contract type's dues percentage; without one, the season percentage
        /// when the role fee is used; otherwise 0.
        /// </summary>
        public double DuesPercent
        {
            get
            {
                if (m_contractEngagement == null)
                {
                    if(UseRoleFee)
                        return GetDuesPercentSeason();
                }
                else
                {
                    return m_contractEngagement.Contract.ContractType.Dues;
                }
                
                return 0;
            }
        }

        /// <summary>
        /// Null with a contract or when the role fee is not used, so a caller cannot tell "not set"
        /// from "not applicable".
        /// </summary>
        public bool? AddDues
        {
            get 
            { 
                if (m_contractEngagement == null)
                {
                    if(UseRoleFee)
                        return m_role.AddDues;
                }
                else
                {
                    return null;
                }
                
                return null;
            }
            set => m_role.AddDues = value;
        }

        public bool? AddAgencyPercent
        {
            get 
            { 
                if (m_contractEngagement == null)
                {
                    if(UseRoleFee)
                        return m_role.AddAgencyPercent;
                }
                else
                {
                    return null;
                }
                
                return null;
            }

            set => m_role.AddAgencyPercent = value;
        }

        /// <summary>
        /// Season social-costs percentage of the owner group, only when the role's AddDues is true;
        /// otherwise 0.
        /// </summary>
        double GetDuesPercentSeason()
        {
            if (!m_role.AddDues.HasValue || !m_role.AddDues.Value)
                return 0;

            if (m_season.SeasonOwnerGroupSettings.TryGetValue(Role.OwnerGroup, out var seasonSettings))
            {
                return seasonSettings.SocialCostsPercent;
            }

            return 0;
        }

        /// <summary>
        /// Dues cover the performance, cover and rehearsal totals but not travel, overnight or
        /// agency.
        /// </summary>
        public double DuesValue => (RehearsalTotalFee + PerformanceTotalFee + CoverPerformanceTotalFee) * DuesPercent / 100;

        public bool AllowEdit => !m_role.IsRoleFeeLocked;

        [NotNull] public ts_DataRole Role => m_role.Role;

        [NotNull]
        public BasicCastPositionData BasicCastPositio => m_role;

        [CanBeNull]
        public ts_DataContract PersContract => m_contractEngagement == null ? null : m_contractEngagement.Contract;

        [CanBeNull]
        public ts_DataContractEngagement RoleContract => m_contractEngagement;

        [CanBeNull]
        public ts_DataPerson Person { get; }

        /// <summary>
        /// Without a person, a row that uses the role fee shows as a guest and any other row as an
        /// ensemble member.
        /// </summary>
        public string PersonDisplayName => Person != null
            ? Person.KeyName
            : UseRoleFee ? "Gast N.N." : "Ensemble N.N.";

        /// <summary>
        /// Contract period line, if there is a contract, followed by the cast entries' fee types
        /// separated by commas.
        /// </summary>
        public string Description
        {
            get
            {
                var contractText = m_contractEngagement != null
                    ? "Vertrag/Rolle: " + m_contractEngagement.DatePeriod
                    : "";

                var castText = CastInfo.JoinToString(", ", true, n => n.FeeType.ConvertToString());

                return contractText.AddLine(castText);
            }
        }

        /// <summary>
        /// True only after SetRoleFees found a role fee, unless a caller sets it; it gates every
        /// role and season fallback in the fee getters.
        /// </summary>
        public bool UseRoleFee { get; set; }

        /// <summary>
        /// Persists only the role data and always reports success with an empty message.
        /// </summary>
        public bool Save(out string message)
        {
            message = string.Empty;
            m_role.Save();
            return true;
        }

        /// <summary>
        /// Role short name followed by the display name in brackets.
        /// </summary>
        public override string ToString() => m_role.Role.ShortName.AddWithBrackets(PersonDisplayName);

        public void Delete()
        {
        }
    }
}
