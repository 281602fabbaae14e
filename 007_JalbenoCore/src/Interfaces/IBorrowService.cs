/*
 * Declares the borrow-set service. It loads open sets, creates sets and positions (blank, for an
 * owner group, or from a resource object), and saves, deletes, prints and mails sets or opens
 * their detail view. Save methods report through a bool and an out message.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
    public interface IBorrowService
    {
        IList<ts_DataResourceObjectBorrowSet> LoadOpenBorrowSets();

        void OpenBorrowSetDetailView(ts_DataResourceObjectBorrowSet borrowset);

        string PrintBorrowSet(ts_DataResourceObjectBorrowSet borrowSet);

        OperationResult SendMail(ts_DataResourceObjectBorrowSet borrowSet);

        IList<ts_DataOwnerGroup> GetOwnerGroups();

        /// <summary>
        /// message is an out parameter, so it is assigned on every normal return. skipChangeRules
        /// defaults to false.
        /// </summary>
        bool SaveBorrowSet([NotNull] ts_DataResourceObjectBorrowSet borrowSet, out string message, bool skipChangeRules = false);

        bool SaveBorrowSetPosition(ts_DataResourceObjectBorrow borrowPosition, out string message);

        ts_DataResourceObjectBorrow AddNewBorrowSetPosition(ts_DataResourceObjectBorrowSet borrowSet);

        ts_DataResourceObjectBorrow AddNewBorrowSetPositionFromResourceObject(ts_DataResourceObjectBorrowSet borrowSet, ts_DataResourceObject resourceObject);

        void CreateBorrowSetFromResourceObject(ts_DataResourceObject resourceObject);

        /// <summary>
        /// Both GetNewBorrowSet overloads may return null.
        /// </summary>
        [CanBeNull]
        ts_DataResourceObjectBorrowSet GetNewBorrowSet();

        [CanBeNull]
        ts_DataResourceObjectBorrowSet GetNewBorrowSet(ts_DataOwnerGroup ownergroup);

        bool DeleteBorrowSet(ts_DataResourceObjectBorrowSet borrowSet);

        bool DeleteBorrowSetPosition(ts_DataResourceObjectBorrow borrowSetPosition);
    }
}
