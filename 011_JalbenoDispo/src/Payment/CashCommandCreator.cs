using System;
using System.Collections.Generic;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Payment
{
    /// <summary>
    /// Creates payment orders and their duty positions for the month closing.
    /// </summary>
    public class CashCommandCreator
    {
        /// <summary>
        /// Returns a new payment order for the person of the contract over the period; existing may be null.
        /// </summary>
        [NotNull]
        public static ts_DataCashCommand GetNewCashCommand([CanBeNull] ts_DataCashCommand_C existing, [NotNull] ts_DataContract contract, CreateCashCommandMergeOption merge, Zeitraum period, [CanBeNull] IEnumerable<ts_DataProduction> productions)
        {
            var result = (existing ?? new ts_DataCashCommand_C(ts_evt.aktConnection)).GetNew();
            result.Person = contract.Person;
            result.OwnerGroupId = contract.OwnerGroupId;
            result.BillingPeriod = period;
            result.CashDate = DateTime.Today;
            return result;
        }

        /// <summary>
        /// Adds a position for each bonus of the report to the order (saved with the order).
        /// </summary>
        public void CreatePersoPositions([NotNull] IList<IRoleBonusFee> bonus, [NotNull] ts_DataCashCommand command)
        {
            foreach (var fee in bonus)
            {
                var position = ts_evt.DataCache.GetDataNew<ts_DataCashCommandPos_C, ts_DataCashCommandPos>();
                position.WageType = fee.WageType;
                position.CostUnit = fee.CostUnit;
                position.CostCenter = fee.CostCenter;
                position.BudgetItem = fee.BudgetItem;
                position.Tax = fee.SalesTax;
                position.CashValue = fee.GetBonusValue();
                position.Quantity = 1;
                position.Description = fee.RoleBonusDescription;
                position.Remarks = fee.Note;
                position.ServiceDate = fee.Period.Start;
                position.Sort = command.Positions.Count;
                position.CashCommand = command;
                command.Positions.Add(position);
            }
        }

        /// <summary>
        /// Returns a new duty position of the order with the duty mark, wage type, date and value.
        /// </summary>
        [NotNull]
        public ICashCommandPosition GetNewDutyCashCommandPosition([NotNull] ts_DataCashCommand command, string dutyMark, [NotNull] ts_DataWageType wageType, DateTime date, double dutyValue)
        {
            return new ts_DataDutyCashCommandPos
            {
                Connection = command.Connection ?? ts_evt.aktConnection,
                CashCommand = command,
                WageType = wageType,
                DutyMark = dutyMark,
                ServiceDate = date,
                DutyValue = dutyValue
            };
        }
    }
}
