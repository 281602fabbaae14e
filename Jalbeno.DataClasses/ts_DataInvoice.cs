using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses
{
    /// <summary>An invoice to a person with its positions (table Invoices).</summary>
    [ts_Table("InvoiceId", "Invoices", "Invoice")]
    public class ts_DataInvoice : ts_DataBase
    {
        private List<ts_DataInvoicePosition> m_positions;

        public int InvoiceId => Get<int>("InvoiceId");
        public int Invoicenumber { get => Get<int>("InvoiceNumber"); set => Set("InvoiceNumber", value); }
        public DateTime InvoiceDate { get => Get<DateTime>("InvoiceDate"); set => Set("InvoiceDate", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        /// <summary>The person the invoice goes to.</summary>
        public ts_DataPerson Recipient => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);

        /// <summary>The current user's right on the invoice, from the contract rights of its owner group.</summary>
        public Security.SQLRight Permission
        {
            get
            {
                var user = ts_evt.Security?.User;
                if (user == null) return Security.SQLRight.None;
                if (user.IsDbo) return Security.SQLRight.Write;
                var group = user.GetUserGroup(OwnerGroupId, Security.ts_DataPermission.ts_PermissionArea.Contract);
                return group == null ? Security.SQLRight.None : group.HasWritePermission >= Security.GroupRight.Write ? Security.SQLRight.Write : Security.SQLRight.Read;
            }
        }

        /// <summary>The positions in position order, read on first use.</summary>
        public IList<ts_DataInvoicePosition> InvoicePositions
            => m_positions ??= IsNew ? new List<ts_DataInvoicePosition>()
                : new ts_DataInvoicePosition_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.Position).ToList();
    }
}
