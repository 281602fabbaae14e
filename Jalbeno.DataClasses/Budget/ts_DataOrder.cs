/*
 * Maps one order row to typed properties, resolving currency, approval status, cost center, cost
 * unit and supplier from their ids through the shared data cache on every read. Permission
 * combines the current user's groups with the owner groups of the order's cost center, read
 * through ts_DataCostCenter.OwnerGroups. Positions are read on first access through
 * ts_DataOrder_C.LoadPositions, unless ts_DataOrder_C.PreLoadPositions has already handed them in
 * through the internal setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.CostManagement;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>An order (table Orders): supplier, cost center, budget, approval status, with its positions.</summary>
    [ts_Table("OrderId", "Orders", "Order")]
    public class ts_DataOrder : ts_DataBase
    {
        private IList<ts_DataOrderPos> m_positions;

        public int OrderId => Get<int>("OrderId");
        public string OrderNo { get => Get<string>("OrderNo"); set => Set("OrderNo", value); }
        /// <summary>
        /// Only the date part is stored, so a value at 14:30 on some day is saved as midnight of
        /// that day.
        /// </summary>
        public DateTime OrderDate { get => Get<DateTime>("OrderDate"); set => Set("OrderDate", value.Date); }
        /// <summary>
        /// The enum is written as a byte, as IsCanceled is below.
        /// </summary>
        public OrderType OrderType { get => Get<OrderType>("OrderType"); set => Set("OrderType", (byte)value); }
        /// <summary>
        /// A null column reads as NotCanceled, so rows without a value count as not canceled.
        /// </summary>
        public CancelState IsCanceled { get => Get<CancelState?>("IsCanceled") ?? CancelState.NotCanceled; set => Set("IsCanceled", (byte)value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public double DiscountPercent { get => Get<double>("DiscountPercent"); set => Set("DiscountPercent", value); }
        public double CashDiscountPercent { get => Get<double>("CashDiscountPercent"); set => Set("CashDiscountPercent", value); }
        public double CurrencyRate { get => Get<double>("CurrencyRate"); set => Set("CurrencyRate", value); }
        public int CurrencyId { get => Get<int>("CurrencyId"); set => Set("CurrencyId", value); }
        public ts_DataCurrency Currency => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCurrency_C, ts_DataCurrency>(CurrencyId);

        public int OrderApprovalStatusId { get => Get<int>("OrderApprovalStatusId"); set => Set("OrderApprovalStatusId", value); }
        public ts_DataOrderApprovalStatus OrderApprovalStatus
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOrderApprovalStatus_C, ts_DataOrderApprovalStatus>(OrderApprovalStatusId);
            // Assigning null stores 0 as the status id.
            set => OrderApprovalStatusId = value?.OrderApprovalStatusId ?? 0;
        }
        public int? BudgetId { get => Get<int?>("BudgetId"); set => Set("BudgetId", value); }
        public int CostCenterId { get => Get<int>("CostCenterId"); set => Set("CostCenterId", value); }
        public ts_DataCostCenter CostCenter => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostCenter_C, ts_DataCostCenter>(CostCenterId);
        public int CostTypeId { get => Get<int>("CostTypeId"); set => Set("CostTypeId", value); }
        public int? CostUnitId { get => Get<int?>("CostUnitId"); set => Set("CostUnitId", value); }
        public ts_DataCostUnit CostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(CostUnitId);
        public int? BudgetItemId { get => Get<int?>("BudgetItemId"); set => Set("BudgetItemId", value); }
        public int? SupplierId { get => Get<int?>("SupplierId"); set => Set("SupplierId", value); }
        public ts_DataPerson Supplier => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(SupplierId);

        /// <summary>The current user's right on the order, from the rights on its cost center's owner groups.</summary>
        public SQLRight Permission
        {
            get
            {
                var user = ts_evt.Security?.User;
                // Without a security context or user there is no right at all.
                if (user == null) return SQLRight.None;
                // A database owner gets Write regardless of any group.
                if (user.IsDbo) return SQLRight.Write;
                // Each owner group of the cost center is matched to the user's group entry with
                // the same OwnerGroupId, and groups the user is not in drop out; a missing cost
                // center leaves the list null.
                var groups = CostCenter?.OwnerGroups?.Select(g => user.UserGroups.FirstOrDefault(n => n.OwnerGroupId == g.OwnerGroupId)).Where(n => n != null).ToList();
                // Example: two matched groups, one at GroupRight.Write or above and one below,
                // give Write; matches only below that level give Read; no match gives None.
                return groups == null || groups.Count == 0 ? SQLRight.None : groups.Any(n => n.HasWritePermission >= GroupRight.Write) ? SQLRight.Write : SQLRight.Read;
            }
        }

        /// <summary>The positions (read when first asked for, or for many orders at once by the loader).</summary>
        public IList<ts_DataOrderPos> Positions
        {
            // Read once and kept; a new order gets an empty list without a query, and a stored one
            // falls back to the current connection when it has none.
            get => m_positions ??= IsNew ? new List<ts_DataOrderPos>() : ts_DataOrder_C.LoadPositions(Connection ?? ts_evt.aktConnection, new[] { OrderId }).ToList();
            internal set => m_positions = value;
        }

        public override string ToString() => OrderNo;
    }
}
