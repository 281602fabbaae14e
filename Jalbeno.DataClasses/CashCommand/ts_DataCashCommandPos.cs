/*
 * A payment order position with stored money fields and links to the casts and contract dates it
 * pays. Its order is either handed in or loaded by id. The link objects gather in memory, in Casts
 * and m_newContractDates, until Save. Save writes the order if it is new, then the position to
 * obtain its id, then the links carrying that id. The duty members return fixed values so the
 * class fits the same position interface as duty positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.CashCommand
{
    /// <summary>A position of a payment order (table CashCommandPos) with the casts and contract dates it pays.</summary>
    [ts_Table("CashCommandPosId", "CashCommandPos", "CashCommandPoses")]
    public class ts_DataCashCommandPos : ts_DataBase, ICashCommandPosition
    {
        /// <summary>
        /// Null until Casts is read or LoadPositionCast assigns it; Save only writes links from
        /// here, so an unread list is skipped.
        /// </summary>
        private IList<ts_DataCashCommandPos_Cast> m_casts;
        /// <summary>
        /// Links added since the last save; each one is removed once it has been saved.
        /// </summary>
        private readonly List<ts_DataCashCommandPos_ContractDate> m_newContractDates = new List<ts_DataCashCommandPos_ContractDate>();
        /// <summary>
        /// Either the order handed in or the one loaded by CashCommandId; Save uses it to save a
        /// new order first.
        /// </summary>
        private ts_DataCashCommand m_cashCommand;

        public int CashCommandPosId => Get<int>("CashCommandPosId");
        public int CashCommandId { get => Get<int>("CashCommandId"); set => Set("CashCommandId", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public double CashValue { get => Get<double>("CashValue"); set => Set("CashValue", value); }
        /// <summary>The count of the value; an empty count counts once.</summary>
        public double Quantity { get => Get<double?>("Quantity") ?? 1; set => Set("Quantity", value); }
        public double SumOfQuantity => Quantity;
        /// <summary>
        /// With an empty quantity this is just CashValue, since Quantity then reads 1.
        /// </summary>
        public double TotalCashValue => CashValue * Quantity;
        /// <summary>
        /// Example: CashValue 12.5 times Quantity 2 is 25; with a tax of 19 it becomes 25 × 1.19 =
        /// 29.75. Without a tax the factor is 1.
        /// </summary>
        public double TotalCashValueWithTax => TotalCashValue * (1 + (Tax?.SalesTaxValue ?? 0) / 100.0);
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public string Remarks { get => Get<string>("Remarks"); set => Set("Remarks", value); }
        public DateTime? ServiceDate { get => Get<DateTime?>("ServiceDate"); set => Set("ServiceDate", value?.Date); }
        /// <summary>
        /// The start of the base date period; only duty positions have their own date here.
        /// </summary>
        public DateTime StartDate => ts_DateTime.BaseDatePeriod.Start;
        public PaymentType PaymentType { get => Get<PaymentType>("PaymentType"); set => Set("PaymentType", value); }
        public bool IsCleared { get => Get<bool>("IsCleared"); set => Set("IsCleared", value); }
        /// <summary>
        /// Fixed values so ordinary positions add nothing to duty sums.
        /// </summary>
        public string DutyMark => string.Empty;
        public double DutyValue => 0;

        public int? TaxId { get => Get<int?>("TaxId"); set => Set("TaxId", value); }
        public ts_DataTaxes Tax
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTaxes_C, ts_DataTaxes>(TaxId);
            set => TaxId = value?.TaxId;
        }

        public int? ForeignCurrencyId { get => Get<int?>("ForeignCurrencyId"); set => Set("ForeignCurrencyId", value); }
        public ts_DataCurrency ForeignCurrency
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCurrency_C, ts_DataCurrency>(ForeignCurrencyId);
            set => ForeignCurrencyId = value?.CurrencyId;
        }

        public int WageTypeId { get => Get<int>("WageTypeId"); set => Set("WageTypeId", value); }
        public ts_DataWageType WageType
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWageType_C, ts_DataWageType>(WageTypeId);
            set => WageTypeId = value?.WageTypeId ?? 0;
        }

        public int? CostUnitId { get => Get<int?>("CostUnitId"); set => Set("CostUnitId", value); }
        public ts_DataCostUnit CostUnit
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(CostUnitId);
            set => CostUnitId = value?.CostUnitId;
        }

        public int CostCenterId { get => Get<int>("CostCenterId"); set => Set("CostCenterId", value); }
        public ts_DataCostCenter CostCenter
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostCenter_C, ts_DataCostCenter>(CostCenterId);
            set => CostCenterId = value?.CostCenterId ?? 0;
        }

        public int? BudgetItemId { get => Get<int?>("BudgetItemId"); set => Set("BudgetItemId", value); }
        public ts_DataBudgetItem BudgetItem
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBudgetItem_C, ts_DataBudgetItem>(BudgetItemId);
            set => BudgetItemId = value?.BudgetItemId;
        }

        /// <summary>The order of the position (read when not set).</summary>
        public ts_DataCashCommand CashCommand
        {
            // Loads the order only when none is cached; with CashCommandId 0 it returns null
            // without a query.
            get => m_cashCommand ??= CashCommandId == 0 ? null : new ts_DataCashCommand_C(Connection ?? ts_evt.aktConnection, CashCommandId).FirstOrDefault();
            set
            {
                m_cashCommand = value;
                // A new order has no id yet; Save copies the id once the order is saved.
                if (value != null && !value.IsNew) CashCommandId = value.CashCommandId;
            }
        }

        /// <summary>The casts the position pays (read when first asked for).</summary>
        public IList<ts_DataCashCommandPos_Cast> Casts
        {
            // A new position has no stored links, so it starts empty; otherwise its links are read
            // by CashCommandPosId.
            get => m_casts ??= IsNew ? new List<ts_DataCashCommandPos_Cast>() : ts_DataCashCommandPos_Cast_C.ByPositions(Connection ?? ts_evt.aktConnection, new[] { CashCommandPosId }).ToList();
            internal set => m_casts = value;
        }

        /// <summary>Adds a cast the position pays; the link is stored when the position is saved.</summary>
        public void AddCast(ts_DataCast cast)
        {
            // Adding a cast that is already in the list does nothing.
            if (Casts.Any(n => n.CastId == cast.CastId)) return;
            // The link gets the position's connection; its CashCommandPosId is set in Save.
            Casts.Add(new ts_DataCashCommandPos_Cast { Connection = Connection, Cast = cast });
        }

        /// <summary>Links the contract date (maturity) the position pays; the link is stored when the position is saved.</summary>
        public void AddContractDate(ts_DataBase contractDate)
            => m_newContractDates.Add(new ts_DataCashCommandPos_ContractDate { Connection = Connection, ContractDateId = contractDate.ID });

        /// <summary>Saves the position (its order first when that is new), then its new cast and contract date links.</summary>
        public override bool Save(out string message)
        {
            message = string.Empty;
            if (m_cashCommand != null)
            {
                // A new order is saved first so its id exists; if that save fails, the position is
                // not saved and the order's message is returned.
                if (m_cashCommand.IsNew && !m_cashCommand.Save(out message)) return false;
                CashCommandId = m_cashCommand.CashCommandId;
            }
            // The position row must be saved before the links so that CashCommandPosId is known.
            if (!base.Save(out message)) return false;
            // Only new or changed cast links are written.
            foreach (var link in (m_casts ?? new List<ts_DataCashCommandPos_Cast>()).Where(n => n.IsDirty))
            {
                link.CashCommandPosId = CashCommandPosId;
                if (!link.Save(out message)) return false;
            }
            // Iterates a copy because each saved link is removed from the pending list; removal
            // follows success, so after a failure the rest stay pending for the next Save.
            foreach (var link in m_newContractDates.ToList())
            {
                link.CashCommandPosId = CashCommandPosId;
                if (!link.Save(out message)) return false;
                m_newContractDates.Remove(link);
            }
            return true;
        }

        /// <summary>Deletes the position with its cast and contract date links.</summary>
        public override bool Delete()
        {
            if (IsNew) return true;
            var con = Connection ?? ts_evt.aktConnection;
            // The links are read from the database and deleted before the position row, so no link
            // is left pointing at a deleted position.
            foreach (var link in ts_DataCashCommandPos_Cast_C.ByPositions(con, new[] { CashCommandPosId })) link.Delete();
            foreach (var link in ts_DataCashCommandPos_C.LoadContractDates(con, new[] { CashCommandPosId })) link.Delete();
            return base.Delete();
        }

        public override string ToString() => Description;
    }
}
