/*
 * A duty position of a payment order whose stored part is only the order and the wage type.
 * DutyMark, DutyValue, ServiceDate and IsCleared live only on the object and are lost once it is
 * reloaded. The money, tax and cost members return fixed zero or null values, so the position adds
 * nothing to the order's cash and tax sums and counts only through DutyValue.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.CashCommand
{
    /// <summary>
    /// A duty (allowance) position of a payment order (table DutyCashCommandPos). The table keeps the order and
    /// the wage type only; duty mark, date and value are held with the object.
    /// </summary>
    [ts_Table("DutyCashCommandPoId", "DutyCashCommandPos", "DutyCashCommandPo")]
    public class ts_DataDutyCashCommandPos : ts_DataBase, ICashCommandPosition
    {
        private ts_DataCashCommand m_cashCommand;

        public int DutyCashCommandPoId => Get<int>("DutyCashCommandPoId");
        public int CashCommandId { get => Get<int>("CashCommandId"); set => Set("CashCommandId", value); }
        public int WageTypeId { get => Get<int>("WageTypeId"); set => Set("WageTypeId", value); }
        public ts_DataWageType WageType
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWageType_C, ts_DataWageType>(WageTypeId);
            set => WageTypeId = value?.WageTypeId ?? 0;
        }

        public ts_DataCashCommand CashCommand
        {
            // Not loaded from CashCommandId; it stays null until an order is assigned.
            get => m_cashCommand;
            set
            {
                m_cashCommand = value;
                // A new order's id is copied in Save instead.
                if (value != null && !value.IsNew) CashCommandId = value.CashCommandId;
            }
        }

        public string DutyMark { get; set; } = string.Empty;
        public double DutyValue { get; set; }
        public DateTime? ServiceDate { get; set; }
        public bool IsCleared { get; set; }

        public int Sort => 0;
        public double Quantity => 1;
        public double SumOfQuantity => Quantity;
        public double CashValue => 0;
        public double TotalCashValue => 0;
        public double TotalCashValueWithTax => 0;
        public string Description => DutyMark;
        public string Remarks => string.Empty;
        /// <summary>
        /// Falls back to the start of the base date period when no service date is set.
        /// </summary>
        public DateTime StartDate => ServiceDate ?? ts_DateTime.BaseDatePeriod.Start;
        public PaymentType PaymentType => default;
        public ts_DataTaxes Tax => null;
        public ts_DataCurrency ForeignCurrency => null;
        public ts_DataCostUnit CostUnit => null;
        public ts_DataCostCenter CostCenter => null;
        public ts_DataBudgetItem BudgetItem => null;
        /// <summary>
        /// An empty list for each object; Save does not write it.
        /// </summary>
        public IList<ts_DataCashCommandPos_Cast> Casts { get; } = new List<ts_DataCashCommandPos_Cast>();

        /// <summary>Saves the position (its order first when that is new).</summary>
        public override bool Save(out string message)
        {
            message = string.Empty;
            if (m_cashCommand != null)
            {
                // Saves a new order first so its id is available; a failure there is returned
                // without saving the position.
                if (m_cashCommand.IsNew && !m_cashCommand.Save(out message)) return false;
                CashCommandId = m_cashCommand.CashCommandId;
            }
            return base.Save(out message);
        }
    }
}
