/*
 * Decides for contracts, tours, orders, cash fund positions and invoices whether the current user
 * may edit an object or change its status, and which statuses that user may set. Each check finds
 * a validation type: an ordered list of statuses, each carrying a Sort value, an owning Group and
 * flags such as CanChangeData or IsPrintable. It then either reads the flags of the entry that
 * matches the object's current status, or compares that status with the statuses the user's groups
 * can reach. Order validation types, cash fund validation types and per-type settable statuses are
 * built lazily into three fields, which are dropped whenever a ResetCacheEvent is published.
 * Notify mails the next validator and the creator, depending on whether a status change moved
 * forward in the Sort order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Events;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Invoices;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Services
{
    public class ValidationService : IValidationService
    {
        /// <summary>
        /// Per validation type, the statuses the current user may set, filled lazily by
        /// GetValidationStatus(IEnumerable). The contents depend on the user's group memberships
        /// and stay until the next cache reset.
        /// </summary>
        private Dictionary<IValidationType, List<IValidationStatus>> m_setableStatus;
        /// <summary>
        /// Order validation types keyed by order type and cost center id. A null id marks the
        /// general rule for that order type, used when no cost-center-specific rule exists.
        /// </summary>
        private Dictionary<Tuple<OrderType, int?>, ts_DataOrderValidationType> m_orderValidationTypes;
        /// <summary>
        /// One CashFundValidationType for every pair of a cached cost center and a position type,
        /// built all at once on first use.
        /// </summary>
        private Dictionary<Tuple<ts_DataCostCenter, CashFundPositionType>, CashFundValidationType> m_cashFuncValidatedTypes;
        private readonly INotificationService m_notificationService;
        private readonly ISettingsService m_settingsService;

        public ValidationService(INotificationService notificationService, IEventAggregator eventAggregator, ISettingsService settingsService)
        {
            m_notificationService = notificationService;
            m_settingsService = settingsService;

            // With ThreadOption.PublisherThread the handler runs synchronously on the publishing
            // thread, so the caches are already cleared when the publish call returns.
            eventAggregator.GetEvent<ResetCacheEvent>().Subscribe(ResetCachedData, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// Nulling the fields instead of emptying them makes each lazy getter reload its data on
        /// the next access.
        /// </summary>
        private void ResetCachedData(object obj)
        {
            m_orderValidationTypes = null;
            m_cashFuncValidatedTypes = null;
            m_setableStatus = null;
        }
        #region Contract

        public bool IsContractStatusEditable(ts_DataContract contract)
        {
            // IsStatusEditable treats a null validation type or an unlisted current status as
            // editable, so only Schreiben can block contracts without a rule.
            return contract.Schreiben >= ts_DataContractDocumentCreationMode.AutoCombined && IsStatusEditable(contract.ContractApprovalStatus, contract.ContractType.PersContractValidationType);
        }

        public bool IsContractEditable(ts_DataContract contract)
        {
            // With a rule, the current approval status must be listed and have CanChangeData set;
            // an unlisted status makes the contract read-only.
            return contract.Schreiben >= ts_DataContractDocumentCreationMode.AutoCombined && (contract.ContractType.PersContractValidationType == null || CanObjectBeChanged(contract.ContractApprovalStatus, contract.ContractType.PersContractValidationType));
        }

        public List<ts_DataContractApprovalStatus> GetPersContractStatus(ts_DataContractType contractType)
        {
            // There are three cases. Without a rule, every cached approval status is returned. Dbo
            // users get every status the rule lists. Other users get only the statuses up to the
            // highest Sort owned by one of their groups.
            return contractType.PersContractValidationType == null
                ? ts_evt.DataCache.GetMasterDataList<ts_DataContractApprovalStatus_C, ts_DataContractApprovalStatus>().ToList()
                : ts_evt.Security.User.IsDbo
                    ? contractType.PersContractValidationType.PersContractValidationStatus.Select(vs => vs.PersContractStatus).ToList()
                    : GetSetableStatus(contractType.PersContractValidationType).Cast<ts_DataContractApprovalStatus>().ToList();
        }

        public Dictionary<ts_DataContractType, List<ts_DataContractApprovalStatus>> GetContractTypesAndStatusToEdit()
        {
            var contractValidationTypeC = ts_evt.DataCache.GetMasterDataList<ts_DataPersContractValidationType_C, ts_DataPersContractValidationType>();
            var contractTypeC = ts_evt.DataCache.GetMasterDataList<ts_DataContractType_C, ts_DataContractType>();
            var result = new Dictionary<ts_DataContractType, List<ts_DataContractApprovalStatus>>();

            // For each validation type, holds the statuses that directly precede each status owned
            // by one of the user's groups.
            var tourTypesAndStatus = GetStatusesToEdit(contractValidationTypeC);

            // Contract types without a validation type are skipped, so they never appear in the
            // result.
            foreach (var contractType in contractTypeC.Where(contractType => contractType.PersContractValidationType != null))
            {
                if (tourTypesAndStatus.TryGetValue(contractType.PersContractValidationType, out var statuses))
                {
                    result.Add(contractType, statuses.Select(s => s.ObjectStatus).Cast<ts_DataContractApprovalStatus>().ToList());
                }
            }
            return result;
        }
        #endregion

        #region Tour
        public bool IsTourStatusEditable(ts_DataTour tour)
        {
            if ((int)tour.Permission < 3)
                return false;

            // The tour validation type is built fresh from the owner group on every call and is
            // not cached here.
            var validationType = new TourValidationType(tour.OwnerGroup);

            // no validations...editable
            return !validationType.Status.Any() || IsStatusEditable(tour.Status, validationType);
        }

        public bool IsTourEditable(ts_DataTour tour)
        {
            if ((int)tour.Permission < 3)
                return false;

            var validationType = new TourValidationType(tour.OwnerGroup);

            // no validations...editable
            return !validationType.Status.Any() || CanObjectBeChanged(tour.Status, validationType);
        }

        public List<ts_DataTourStatus> GetWritableTourStatuses(ts_DataTour tour)
        {
            var validationType = new TourValidationType(tour.OwnerGroup);

            // no validations...editable
            if (!validationType.Status.Any())
            {
                return ts_evt.DataCache.GetMasterDataList<ts_DataTourStatus_C, ts_DataTourStatus>().ToList();
            }

            return ts_evt.Security.User.IsDbo ? validationType.Status.Select(s => s.ObjectStatus).Cast<ts_DataTourStatus>().ToList() : GetSetableStatus(validationType).Cast<ts_DataTourStatus>().ToList();
        }

        public Dictionary<ts_DataOwnerGroup, List<ts_DataTourStatus>> GetTourStatusToEdit()
        {
            // The same wrapper instances are passed to GetStatusesToEdit and used for the lookups
            // in the loop below.
            var validationTypes = ts_evt.DataCache.GetMasterDataList<ts_DataOwnerGroup_C, ts_DataOwnerGroup>().Select(g => new TourValidationType(g)).ToList();

            var result = new Dictionary<ts_DataOwnerGroup, List<ts_DataTourStatus>>();

            var tourTypesAndStatus = GetStatusesToEdit(validationTypes);

            foreach (var validationType in validationTypes)
            {
                if (tourTypesAndStatus.TryGetValue(validationType, out var statuses))
                {
                    result.Add(validationType.Owner, statuses.Select(s => s.ObjectStatus).Cast<ts_DataTourStatus>().ToList());
                }
            }
            return result;
        }
        #endregion 

        #region Orders
        public bool IsOrderApprovalStatusEditable(ts_DataOrder order)
        {
            if ((int)order.Permission < 3)
                return false;

            var type = GetOrderValidationType(order.OrderType, order.CostCenterId);
            // A null type from the lookup counts as editable inside IsStatusEditable.
            return IsStatusEditable(order.OrderApprovalStatus, type);
        }

        public ts_DataOrderValidationType GetOrderValidationType(OrderType orderType, int? costCenterId)
        {
            if (m_orderValidationTypes == null)
            {
                // The whole table is loaded through aktConnection on first use. ToDictionary
                // throws if two rows share the same order type and cost center id.
                m_orderValidationTypes = new ts_DataOrderValidationType_C(ts_evt.aktConnection).ToDictionary(t => Tuple.Create(t.OrderType, t.CostCenterId));
            }
            // For example, an order of type X with cost center 7 first tries (X, 7). If only (X,
            // null) exists, that general rule is used; if neither exists, null means the order is
            // not under validation.
            if (!m_orderValidationTypes.TryGetValue(Tuple.Create(orderType, costCenterId), out var result))
            {
                // fallback for the general rule
                if (!m_orderValidationTypes.TryGetValue(Tuple.Create(orderType, (int?)null), out result))
                {
                    return null;
                }
            }
            return result;
        }

        public bool IsOrderPrintable(ts_DataOrder order)
        {
            var type = GetOrderValidationType(order.OrderType, order.CostCenterId);
            // With a rule, the current status must be listed and flagged IsPrintable; an unlisted
            // status is not printable.
            if (type == null) return true;

            var validationStatus = (ts_DataOrderValidationApprovalStatus)GetValidationStatus(order.OrderApprovalStatus, type);
            return validationStatus != null && validationStatus.IsPrintable;
        }

        public bool NeedsOrderBudgetCheck(ts_DataOrder order)
        {
            var type = GetOrderValidationType(order.OrderType, order.CostCenterId);
            if (type == null) return true;

            // lastCheck is the first listed entry, in list order rather than by Sort, whose
            // approval status has CheckBudget. actual is the entry for the order's current status.
            var lastCheck = type.OrderValidationApprovalStatus.FirstOrDefault(s => s.OrderApprovalStatus.CheckBudget);
            var actual = type.OrderValidationApprovalStatus.FirstOrDefault(s => s.OrderApprovalStatusId == order.OrderApprovalStatusId);

            // The check is skipped only when the current status sorts before the budget-check
            // status. For example, with lastCheck Sort 30, actual Sort 20 gives false, while
            // actual Sort 30 or 40 gives true. A missing entry also gives true.
            return lastCheck == null || actual == null || !(lastCheck.Sort > actual.Sort);
        }

        #endregion 

        #region CashFund
        public List<CashFundStatus> GetCashFundStatus(ts_DataCostCenter costCenter, CashFundPositionType cashFundPositionType)
        {
            var type = GetCashFundValidationType(costCenter, cashFundPositionType);
            if (type == null || !type.Status.Any())
            {
                // Without a rule or statuses, the user is offered every CashFundStatus value
                // ordered below Accepted in the enum.
                return ts_Tools.EnumToDictionary<CashFundStatus>().Where(a => a.Key < CashFundStatus.Accepted).Select(a => a.Key).ToList();
            }
            if (ts_evt.Security.User.IsDbo)
            {
                // OfType keeps only the cash fund entries, so any other status kinds in the list
                // are dropped.
                return type.Status.OfType<ts_DataCashFundPositionValidationStatus>().Select(vs => vs.CashFundStatus).ToList();
            }
            return GetSetableStatus(type).Cast<CashFundStatus>().ToList();
        }

        private CashFundValidationType GetCashFundValidationType(ts_DataCostCenter costCenter, CashFundPositionType cashFundPositionType)
        {
            if (m_cashFuncValidatedTypes == null)
            {
                // Forms the cross product of every cached cost center with every position type
                // key.
                var tuples = ts_evt.DataCache.GetMasterDataList<ts_DataCostCenter_C, ts_DataCostCenter>()
                    .SelectMany(cc => ts_Tools.EnumToList<CashFundPositionType>().Select(t => Tuple.Create(cc, t.Key)));
                m_cashFuncValidatedTypes = tuples.ToDictionary(t => t, t => new CashFundValidationType(t.Item1, t.Item2));
            }

            // A cost center that was not in the cached list when the dictionary was built yields
            // null, which callers treat as no validation.
            if (!m_cashFuncValidatedTypes.TryGetValue(Tuple.Create(costCenter, cashFundPositionType), out var result))
            {
                return null;
            }
            return result;
        }

        public Dictionary<CashFundValidationType, List<CashFundStatus>> GetCostCenterAndGetCashFundStatusToEdit()
        {
            // This lazy query is enumerated twice, by GetStatusesToEdit and by the loop. Both
            // passes receive the same cached instances, because GetCashFundValidationType returns
            // dictionary values.
            var validationTypes = ts_evt.DataCache.GetMasterDataList<ts_DataCostCenter_C, ts_DataCostCenter>()
                .SelectMany(cc => ts_Tools.EnumToList<CashFundPositionType>().Select(t => GetCashFundValidationType(cc, t.Key)));

            var result = new Dictionary<CashFundValidationType, List<CashFundStatus>>();
            var typesAndStatus = GetStatusesToEdit(validationTypes);
            foreach (var validationType in validationTypes)
            {
                if (typesAndStatus.TryGetValue(validationType, out var statuses))
                {
                    result.Add(validationType, statuses.Select(s => s.ObjectStatus).Cast<CashFundStatus>().ToList());
                }
            }
            return result;
        }

        public bool IsCashFundStatusEditable(ts_DataCashFundPosition position)
        {
            if ((int)position.Permission < 3)
                return false;

            var type = GetCashFundValidationType(position.CashFund.CostCenter, position.CashFundPositionType);
            // A null type passes through to IsStatusEditable, which then returns true.
            return IsStatusEditable(position.CashFundStatus, type);
        }

        public bool IsCashFundPositionEditable(ts_DataCashFundPosition position)
        {
            if ((int)position.Permission < 3)
                return false;

            var type = GetCashFundValidationType(position.CashFund.CostCenter, position.CashFundPositionType);

            // no validation or no status ... editable
            return type == null || !type.Status.Any() || CanObjectBeChanged(position.CashFundStatus, type);
        }
        #endregion

        #region Orders

        public bool IsOrderEditable(ts_DataOrder order)
        {
            if ((int)order.Permission < 3)
                return false;

            // Any cancel state other than NotCanceled locks the order, whatever its validation
            // status.
            if (order.IsCanceled != CancelState.NotCanceled)
                return false;

            var type = GetOrderValidationType(order.OrderType, order.CostCenterId);

            // no validation, own edit rules
            return type == null || CanObjectBeChanged(order.OrderApprovalStatus, type);
        }

        public List<ts_DataOrderApprovalStatus> GetOrderApprovalStatus(OrderType orderType, int? costCenterId)
        {
            var validationType = GetOrderValidationType(orderType, costCenterId);

            // no validation => all options
            if (validationType == null)
                return ts_evt.DataCache.GetMasterDataList<ts_DataOrderApprovalStatus_C, ts_DataOrderApprovalStatus>().ToList();

            if (ts_evt.Security.User.IsDbo)
            {
                return validationType.OrderValidationApprovalStatus.Select(vs => vs.OrderApprovalStatus).ToList();
            }

            return GetSetableStatus(validationType).Cast<ts_DataOrderApprovalStatus>().ToList();
        }

        public Dictionary<Tuple<OrderType, int?>, List<ts_DataOrderApprovalStatus>> GetOrderTypesAndApprovalStatusToEdit()
        {
            var orderValidationTypeC = new ts_DataOrderValidationType_C(ts_evt.aktConnection);
            var result = new Dictionary<Tuple<OrderType, int?>, List<ts_DataOrderApprovalStatus>>();

            var orderTypes = ts_Tools.EnumToList<OrderType>();
            var costCenter = ts_evt.DataCache.GetMasterDataList<ts_DataCostCenter_C, ts_DataCostCenter>();

            // Each order type is paired with every cost center id plus null. Because of the
            // fallback in GetOrderValidationType, many pairs resolve to the same general-rule
            // type, and pairs with no rule are dropped.
            var allValidationTypes = orderTypes
                .SelectMany(ot => costCenter.Select(cc => Tuple.Create(ot.Key, (int?)cc.CostCenterId)).Concat(new[] { Tuple.Create(ot.Key, (int?)null) }))
                .Select(ot => GetOrderValidationType(ot.Item1, ot.Item2))
                .Where(vt => vt != null)
                .ToList();

            var typesAndStatus = GetStatusesToEdit(orderValidationTypeC);

            foreach (var validationType in allValidationTypes)
            {
                // The key comes from the type's own OrderType and CostCenterId, and the
                // ContainsKey guard stops a general rule reached through many cost centers from
                // being added twice.
                if (typesAndStatus.TryGetValue(validationType, out var statuses) && !result.ContainsKey(Tuple.Create(validationType.OrderType, validationType.CostCenterId)))
                {
                    result.Add(Tuple.Create(validationType.OrderType, validationType.CostCenterId), statuses.Select(s => s.ObjectStatus).Cast<ts_DataOrderApprovalStatus>().ToList());
                }
            }
            return result;
        }

        #endregion 

        #region Private

        /// <summary>
        /// Returns false when the type is null or the current status is not listed.
        /// </summary>
        private static bool CanObjectBeChanged(object objectStatus, IValidationType validationType)
        {
            var currentValidationStatus = GetValidationStatus(objectStatus, validationType);
            return currentValidationStatus != null && currentValidationStatus.CanChangeData;
        }

        /// <summary>
        /// Dbo users may always set the status. For others, a missing rule or a status outside the
        /// rule is editable; otherwise the current status must be among the settable ones. For
        /// example, with Sorts 10, 20 and 30 and the user's group owning 20, the settable statuses
        /// are 10 and 20, so an object at 30 gives false.
        /// </summary>
        private bool IsStatusEditable(object objectStatus, IValidationType validationType)
        {
            if (ts_evt.Security.User.IsDbo)
                return true;

            if (validationType == null || validationType.Status.All(vs => !Equals(vs.ObjectStatus, objectStatus)))
                return true;

            return GetSetableStatus(validationType).Contains(objectStatus);
        }

        private static IValidationStatus GetValidationStatus(object objectstatus, IValidationType validationType)
        {
            if (validationType != null)
            {
                // Returns the first matching entry in list order, or null when the status is not
                // listed.
                return validationType.Status.FirstOrDefault(vs => vs.ObjectStatus.Equals(objectstatus));
            }
            return null;
        }

        private IList<object> GetSetableStatus(IValidationType validationType)
        {
            // Yields the raw ObjectStatus values, and an empty list when none of the user's groups
            // own a status in the type.
            if (!GetValidationStatus(new[] { validationType }).TryGetValue(validationType, out var statusList))
                return new List<object>();

            return statusList.Select(s => s.ObjectStatus).ToList();
        }

        private Dictionary<IValidationType, List<IValidationStatus>> GetValidationStatus(IEnumerable<IValidationType> validationTypes)
        {
            // Entries are only ever added, never refreshed, until ResetCachedData nulls the
            // dictionary.
            if (m_setableStatus == null)
            {
                m_setableStatus = new Dictionary<IValidationType, List<IValidationStatus>>();
            }

            foreach (var validationType in validationTypes)
            {
                if (!m_setableStatus.ContainsKey(validationType))
                {
                    // Collects the statuses whose owning group is one of the current user's
                    // groups.
                    var criticalGroupStatus = validationType.Status.Where(vs => vs.Group.EqualsAny(ts_evt.Security.User.MemberOfGroups)).ToList();
                    if (criticalGroupStatus.Count == 0)
                    {
                        m_setableStatus.Add(validationType, new List<IValidationStatus>());
                    }
                    else
                    {
                        // The user may set every status up to the highest Sort among their groups'
                        // statuses. For example, with Sorts 10, 20 and 30 and the user's group
                        // owning 20, the options are 10 and 20.
                        var maxStatus = criticalGroupStatus.Max(a => a.Sort);
                        var options = validationType.Status.Where(s => s.Sort <= maxStatus);
                        m_setableStatus.Add(validationType, options.ToList());
                    }
                }
            }
            return m_setableStatus;
        }

        private Dictionary<IValidationType, List<IValidationStatus>> GetStatusesToEdit(IEnumerable<IValidationType> validationTypes)
        {
            var values = GetValidationStatus(validationTypes);
            var result = new Dictionary<IValidationType, List<IValidationStatus>>();
            // Iterates every cached entry, so the result can also hold types added by earlier
            // calls; callers only look up the types they passed in.
            foreach (var type in values)
            {
                // For each status owned by one of the user's groups with Sort S, picks the status
                // with the highest Sort strictly below S. For example, with Sorts 10, 20 and 30
                // and groups owning 20 and 30, the result is 10 and 20. Owning 10 yields nothing,
                // because LastOrDefault returns null and the null is filtered out.
                var statuses = type.Value.Where(s => ts_evt.Security.User.MemberOfGroups.Contains(s.Group)).Select(a => a.Sort)
                    .Select(writableStatus => type.Value.OrderBy(s => s.Sort).Where(s => s.Sort < writableStatus).LastOrDefault())
                    .Where(a => a != null).OrderBy(a => a.Sort).ToList();

                result.Add(type.Key, statuses);
            }
            return result;
        }

        #endregion


        public OperationResult Notify(IValidationSettings settings, IValidationType validationType, object objstatus, object objoldStatus, ts_DataUser creator, IConverter converter)
        {
            // no validation...no notification
            if (!validationType.Status.Any())
                return OperationResult.Succeeded();

            // A new status that is not part of the rule sends no mail and still reports success.
            var newStatus = validationType.Status.FirstOrDefault(vs => vs.ObjectStatus.Equals(objstatus));
            if (newStatus == null) return OperationResult.Succeeded();

            var oldStatus = validationType.Status.FirstOrDefault(vs => Equals(vs.ObjectStatus, objoldStatus));

            var smtpMailerService = SmtpMailerService.CreateForSystemNotifications(m_settingsService);

            // A move to an equal or lower Sort notifies only the creator. A missing old status,
            // such as one outside the rule, counts as a forward move.
            if (oldStatus != null && newStatus.Sort <= oldStatus.Sort)
                return m_notificationService.NotifyCreator(creator, smtpMailerService, settings);

            // On a forward move the next validator is mailed first. The creator is mailed only if
            // that succeeds; otherwise the failed result is returned and the creator gets no mail.
            var notifyNextValidator = m_notificationService.NotifyNextValidator(converter, smtpMailerService, settings, newStatus);

            if (notifyNextValidator.Success)
            {
                return m_notificationService.NotifyCreator(creator, smtpMailerService, settings);
            }
            return notifyNextValidator;
        }

        #region Wizard - Accountancy Print

        public bool IsUserAllowedToPrintAccountancy(ts_DataOrder order)
        {
            // Printing is allowed when any of the user's groups that belongs to one of the cost
            // center's owner groups has the PrintOrder flag in its OptionsFlag.
            return ts_evt.Security.User.UserGroups.Where(ug => order.CostCenter.OwnerGroups.Contains(ug.OwnerGroup))
                .Any(g => ((OrderDataPermissions)g.OptionsFlag).HasFlag(OrderDataPermissions.PrintOrder));
        }

        /// <summary>
        /// Returns null when no validation rule applies or the current status is not part of it;
        /// otherwise the status from the rule's
        /// cancel setting, or the current status when the rule names none, together with the cancel
        /// behaviour.
        /// </summary>
        [CanBeNull]
        public Tuple<ts_DataOrderApprovalStatus, OrderCancelBehaviour> GetOrderCancelBehaviour(ts_DataOrder order)
        {
            var type = GetOrderValidationType(order.OrderType, order.CostCenterId);
            if (type == null) return null;

            // The cast relies on order validation types listing
            // ts_DataOrderValidationApprovalStatus entries. A null lookup result passes through
            // the cast and is handled on the next line.
            var orderValidationApprovalStatus = (ts_DataOrderValidationApprovalStatus)GetValidationStatus(order.OrderApprovalStatus, type);
            if (orderValidationApprovalStatus == null) return null;
            var cancelBehavior = orderValidationApprovalStatus.CancelBehavior;
            var orderApprovalStatus = orderValidationApprovalStatus.CancelOrderStatus;

            if (orderApprovalStatus == null)
            {
                return new Tuple<ts_DataOrderApprovalStatus, OrderCancelBehaviour>(order.OrderApprovalStatus, cancelBehavior);
            }
            return new Tuple<ts_DataOrderApprovalStatus, OrderCancelBehaviour>(orderApprovalStatus, cancelBehavior);
        }

        public bool CanEditCanceledOrderMetadata([NotNull]ts_DataOrder order)
        {
            var type = GetOrderValidationType(order.OrderType, order.CostCenterId);
            if (type == null)
                return false;

            // Gives false when there is no rule, when the current status is unlisted, or when
            // CanEditCanceledMetaData is not set.
            return ((ts_DataOrderValidationApprovalStatus)GetValidationStatus(order.OrderApprovalStatus, type))?.CanEditCanceledMetaData == true;
        }
        #endregion

        #region Export

        public bool CanExportTour(ts_DataTour tour)
        {
            var validationType = new TourValidationType(tour.OwnerGroup);

            // no validations...exportable
            return !validationType.Status.Any() || IsExportAllowed(tour.Status, validationType);
        }

        private bool IsExportAllowed(ts_DataTourStatus tourStatus, TourValidationType tourValidationType)
        {
            return ((ts_DataTourValidationStatus)GetValidationStatus(tourStatus, tourValidationType))?.CanExportData == true;
        }

        #endregion

        #region Invoice


        public bool IsInvoicePrintable(ts_DataInvoice invoice)
        {
            return true;
        }

        public bool IsInvoiceEditable(ts_DataInvoice invoice)
        {
            // Invoices have no validation type, so only the permission level decides whether they
            // are editable.
            if ((int)invoice.Permission < 3)
                return false;

            return true;
        }
        #endregion


    }
}
