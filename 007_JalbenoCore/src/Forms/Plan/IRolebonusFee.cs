/*
 * Read model of a role bonus fee: the contract with optional engagement, activity and cost unit,
 * plus cost center, period, role, bonus, budget item, casts, time account and currency, and
 * methods returning the bonus, sales tax, day fee and amounts per FeeValuePart combination.
 * WageType and DutyRosterEntry are the only settable members.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Plan
{
    public interface IRoleBonusFee
    {
        [NotNull]
        ts_DataContract Contract { get; }

        /// <summary>
        /// Annotated as possibly null, unlike Contract, so callers check it before use.
        /// </summary>
        [CanBeNull]
        ts_DataContractEngagement ContractEngagement { get; }

        [CanBeNull]
        ts_DataActivity Activity { get; }

        ts_DataCostCenter CostCenter { get; }

        Zeitraum Period { get; }

        string Title { get; }

        string RoleBonusDescription { get; }

        string Note { get; }

        [CanBeNull]
        ts_DataCostUnit CostUnit { get; }

        ts_DataBonus Bonus { get; }
        ts_DataRole Role { get; }

        int? ActivityId { get; }
        int ActivityIdOrDateIdentifier { get; }
        ts_DataBudgetItem BudgetItem { get; }

        double GetValue(FeeValuePart part);
        double GetBonusValue();
        double GetSalesTaxValue();

        [CanBeNull]
        ts_DataTaxes SalesTax { get; }

        double GetBonusValueInContractCurrency();
        ts_DataCurrency Currency { get; }
        double GetDayFee();

        IList<ts_DataCast> Casts { get; }
        string CastNote { get; }
        bool IsReplacement { get; }
        ts_DataTimeAccount Account { get; }
        ts_DataWageType WageType { get; set; }
        string Name { get; }

        IDataDienstplanEintrag DutyRosterEntry { get; set; }
    }
}
