/*
 * A payment order for a person, with referenced ids resolved through the shared data cache and a
 * position list that mixes ordinary and duty positions. The list is read lazily, either on first
 * access or handed in by ts_DataCashCommand_C.LoadPositions through Attach, which also sets each
 * position's back reference. The Get…Sum methods fold over that list, so reading them loads it.
 * Save writes the order row first so a new order has an id, then saves its positions, which take
 * that id over; Delete removes the stored positions before the order row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.CashCommand
{
    /// <summary>A payment order for a person (table CashCommands) with its positions.</summary>
    [ts_Table("CashCommandId", "CashCommands", "CashCommand")]
    public class ts_DataCashCommand : ts_DataBase
    {
        /// <summary>
        /// Null until Positions is first read or LoadPositions assigns it; Save reads this field
        /// directly, so an unread list is neither loaded nor saved.
        /// </summary>
        private IList<ICashCommandPosition> m_positions;

        public int CashCommandId => Get<int>("CashCommandId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public ts_DataPerson Person
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
            // A null person is stored as the id 0.
            set => PersonId = value?.PersonId ?? 0;
        }
        public int? AgencyId { get => Get<int?>("AgencyId"); set => Set("AgencyId", value); }
        public ts_DataPerson Agency => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(AgencyId);
        public int? BankAccountId { get => Get<int?>("BankAccountId"); set => Set("BankAccountId", value); }
        public ts_DataBankAccount BankAccount => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBankAccount_C, ts_DataBankAccount>(BankAccountId);
        public int? AddressId { get => Get<int?>("AddressId"); set => Set("AddressId", value); }
        public ts_DataPersonAddress Address => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPersonAddress_C, ts_DataPersonAddress>(AddressId);
        public int? AllocationGroupId { get => Get<int?>("AllocationGroupId"); set => Set("AllocationGroupId", value); }
        public ts_DataAllocationGroup AllocationGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAllocationGroup_C, ts_DataAllocationGroup>(AllocationGroupId);
        public int? OwnerGroupId { get => Get<int?>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        /// <summary>
        /// The time of day is dropped on set, so these dates are compared as whole days.
        /// </summary>
        public DateTime CashDate { get => Get<DateTime>("CashDate"); set => Set("CashDate", value.Date); }
        public DateTime? BillingPeriodStart { get => Get<DateTime?>("BillingPeriodStart"); set => Set("BillingPeriodStart", value?.Date); }
        public DateTime? BillingPeriodEnd { get => Get<DateTime?>("BillingPeriodEnd"); set => Set("BillingPeriodEnd", value?.Date); }
        /// <summary>The billing period; null when no start is set (an empty end is open).</summary>
        public Zeitraum? BillingPeriod
        {
            // A start with no end gives a period ending at DateTime.MaxValue; with no start the
            // result is null even if an end is stored.
            get => BillingPeriodStart is DateTime start ? new Zeitraum(start, BillingPeriodEnd ?? DateTime.MaxValue) : null;
            set
            {
                BillingPeriodStart = value?.Start;
                // The reverse of the getter: an end at DateTime.MaxValue is stored as null, so
                // reading it back gives the same open period.
                BillingPeriodEnd = value == null || value.Value.End == DateTime.MaxValue ? null : value.Value.End;
            }
        }
        public int? BookingYear { get => Get<int?>("BookingYear"); set => Set("BookingYear", value); }
        public int? CashCommandNo { get => Get<int?>("CashCommandNo"); set => Set("CashCommandNo", value); }
        public string ContractNote { get => Get<string>("ContractNote"); set => Set("ContractNote", value); }
        public string NoteForAccounting { get => Get<string>("NoteForAccounting"); set => Set("NoteForAccounting", value); }
        public string FreeTextAddress { get => Get<string>("FreeTextAddress") ?? string.Empty; set => Set("FreeTextAddress", value); }
        public string Email { get => Get<string>("Email"); set => Set("Email", value); }
        /// <summary>The whole agency fee in percent.</summary>
        public double AgencyFee { get => Get<double>("AgencyFee"); set => Set("AgencyFee", (float)value); }
        /// <summary>The part of the agency fee the guest pays (percent).</summary>
        public double AgencyFeeGuestPart { get => Get<double>("AgencyFeeGuestPart"); set => Set("AgencyFeeGuestPart", (float)value); }
        /// <summary>The part of the agency fee the theatre pays: the whole fee less the guest's part.</summary>
        public double AgencyFeeTheaterPart => AgencyFee - AgencyFeeGuestPart;
        public bool IsCleared { get => Get<bool>("IsCleared"); set => Set("IsCleared", value); }
        /// <summary>A cleared or numbered (printed) order is not changed any more.</summary>
        public bool IsLocked => IsCleared || CashCommandNo.HasValue;

        /// <summary>The positions (read when first asked for); new ones added here are saved with the order.</summary>
        public IList<ICashCommandPosition> Positions
        {
            // A new order has no stored rows and starts with an empty list; otherwise one query by
            // CashCommandId fills it, sorted by Sort. The list is kept until Delete clears it.
            get => m_positions ??= IsNew ? new List<ICashCommandPosition>()
                : Attach(new ts_DataCashCommandPos_C(Connection ?? ts_evt.aktConnection, new[] { CashCommandId }));
            internal set => m_positions = value;
        }

        /// <summary>Makes the loaded positions this order's (in their order) and returns them.</summary>
        internal IList<ICashCommandPosition> Attach(IEnumerable<ts_DataCashCommandPos> positions)
        {
            var list = positions.OrderBy(n => n.Sort).ToList();
            // Sets the back reference, so a position's CashCommand getter does not load this order
            // again.
            foreach (var position in list) position.CashCommand = this;
            return list.Cast<ICashCommandPosition>().ToList();
        }

        public bool HasPositions => Positions.Count > 0;

        /// <summary>
        /// Rounds once, after summing, to two decimals; duty positions add 0 here.
        /// </summary>
        public double GetCashValueSum() => Math.Round(Positions.Sum(n => n.TotalCashValue), 2);
        public double GetDutyValueSum() => Positions.Sum(n => n.DutyValue);
        public double GetSumOfQuantitySum() => Positions.Sum(n => n.SumOfQuantity);
        /// <summary>
        /// Tax is taken per position on its TotalCashValue and rounded only on the total: positions
        /// of 100 at 19 and 50 at 7 percent give 19 + 3.5 = 22.5. A position without a tax adds 0.
        /// </summary>
        public double GetSalesTaxValuesSum() => Math.Round(Positions.Sum(n => n.Tax == null ? 0 : n.TotalCashValue * n.Tax.SalesTaxValue / 100.0), 2);
        /// <summary>
        /// Adds the two already rounded sums, so the result agrees with the net and tax figures
        /// shown separately.
        /// </summary>
        public double GetCashValueWithSalesTaxSum() => Math.Round(GetCashValueSum() + GetSalesTaxValuesSum(), 2);

        /// <summary>Saves the order, then its new or changed positions.</summary>
        public override bool Save(out string message)
        {
            // The order row is saved first so that a new order has its CashCommandId before the
            // positions take it over.
            if (!base.Save(out message)) return false;
            // Saves ordinary positions that changed or still carry another order's id, such as
            // ones just added to the list; the first failure stops the loop and its message is
            // returned.
            foreach (var position in (m_positions ?? new List<ICashCommandPosition>()).OfType<ts_DataCashCommandPos>().Where(n => n.IsDirty || n.CashCommandId != CashCommandId))
            {
                position.CashCommand = this;
                if (!position.Save(out message)) return false;
            }
            // Duty positions are saved only when new, since their table holds just the order and
            // the wage type.
            foreach (var duty in (m_positions ?? new List<ICashCommandPosition>()).OfType<ts_DataDutyCashCommandPos>().Where(n => n.IsNew))
            {
                duty.CashCommand = this;
                if (!duty.Save(out message)) return false;
            }
            return true;
        }

        /// <summary>Deletes the order with its positions.</summary>
        public override bool Delete()
        {
            if (IsNew) return true;
            // Reads the positions from the database rather than the cached list, so positions
            // never read are deleted too; each position deletes its own cast and contract date
            // links.
            foreach (var position in new ts_DataCashCommandPos_C(Connection ?? ts_evt.aktConnection, new[] { CashCommandId })) position.Delete();
            // Drops the cached list so it is not used after the positions are gone.
            m_positions = null;
            return base.Delete();
        }

        public override string ToString() => $"{Person} {CashDate:d}";
    }
}
