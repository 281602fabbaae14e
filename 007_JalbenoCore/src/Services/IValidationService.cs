/*
 * Answers status-based edit, print, budget-check and export questions for contracts, tours,
 * invoices, orders and cash fund positions. It also lists editable statuses, keyed by contract
 * type, owner group, order type with an optional cost center, or cash fund validation type. Notify
 * takes a new and an old status as untyped objects, plus the creating user and a converter, and
 * returns an OperationResult.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Services
{
  public interface IValidationService
  {
    bool IsContractStatusEditable(ts_DataContract contract);
    bool IsContractEditable(ts_DataContract contract);
    List<ts_DataContractApprovalStatus> GetPersContractStatus(ts_DataContractType contractType);
    Dictionary<ts_DataContractType, List<ts_DataContractApprovalStatus>> GetContractTypesAndStatusToEdit();
    bool IsTourStatusEditable(ts_DataTour tour);
    bool IsTourEditable(ts_DataTour tour);
    List<ts_DataTourStatus> GetWritableTourStatuses(ts_DataTour tour);
    Dictionary<ts_DataOwnerGroup, List<ts_DataTourStatus>> GetTourStatusToEdit();
    bool IsInvoicePrintable(ts_DataInvoice invoice);
    bool IsInvoiceEditable(ts_DataInvoice invoice);
    bool IsOrderApprovalStatusEditable(ts_DataOrder order);
    bool IsOrderEditable(ts_DataOrder order);
    /// <summary>
    /// The cost center id is nullable, and the same order type and cost center pair keys the
    /// dictionary returned below.
    /// </summary>
    List<ts_DataOrderApprovalStatus> GetOrderApprovalStatus(OrderType orderType, int? costCenterId);
    Dictionary<Tuple<OrderType, int?>, List<ts_DataOrderApprovalStatus>> GetOrderTypesAndApprovalStatusToEdit();
    /// <summary>
    /// May return null for a given order type and cost center pair.
    /// </summary>
    [CanBeNull]
    ts_DataOrderValidationType GetOrderValidationType(OrderType orderType, int? costCenterId);
    bool IsOrderPrintable(ts_DataOrder order);
    bool NeedsOrderBudgetCheck(ts_DataOrder order);
    List<CashFundStatus> GetCashFundStatus(ts_DataCostCenter costCenter, CashFundPositionType cashFundPositionType);
    Dictionary<CashFundValidationType, List<CashFundStatus>> GetCostCenterAndGetCashFundStatusToEdit();
    bool IsCashFundStatusEditable(ts_DataCashFundPosition position);
    bool IsCashFundPositionEditable(ts_DataCashFundPosition position);
    /// <summary>
    /// Both statuses are passed as object, so the caller and the validation type must agree on
    /// their concrete type.
    /// </summary>
    OperationResult Notify(IValidationSettings settings, IValidationType validationType, object objstatus, object objoldStatus, ts_DataUser creator, IConverter converter);
    bool IsUserAllowedToPrintAccountancy(ts_DataOrder order);
    /// <summary>
    /// May return null; otherwise it pairs an approval status with the cancel behaviour for the
    /// order.
    /// </summary>
    [CanBeNull]
    Tuple<ts_DataOrderApprovalStatus, OrderCancelBehaviour> GetOrderCancelBehaviour(ts_DataOrder order);
    /// <summary>
    /// The order argument must not be null.
    /// </summary>
    bool CanEditCanceledOrderMetadata([NotNull] ts_DataOrder order);
    bool CanExportTour(ts_DataTour tour);
  }
}
