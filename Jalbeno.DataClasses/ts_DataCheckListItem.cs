/*
 * A checklist item of a person, owned by a group and optionally placed under a main item. Person,
 * owner group and main item come from the data cache by key, while child items are read from the
 * database on each access.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses
{
    /// <summary>An item of a person's checklist, possibly under a main item (table CheckListItems).</summary>
    [ts_Table("CheckListItemId", "CheckListItems", "CheckListItem")]
    public class ts_DataCheckListItem : ts_DataBase
    {
        public int CheckListItemId => Get<int>("CheckListItemId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public Personal.ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Personal.ts_DataPerson_C, Personal.ts_DataPerson>(PersonId);
        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);
        /// <summary>
        /// Null marks a top-level item. ChildCheckListItems finds children by this column: it runs
        /// a new query each time it is read, sorts by Sort in memory, and gives an empty list for a
        /// new item, which has no key to match yet.
        /// </summary>
        public int? MainCheckListItemId { get => Get<int?>("MainCheckListItemId"); set => Set("MainCheckListItemId", value); }
        public ts_DataCheckListItem MainCheckListItem => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCheckListItem_C, ts_DataCheckListItem>(MainCheckListItemId);
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>
        /// Stored as an int by the cast before Set, and read back through Enum.ToObject in
        /// ConvertValue.
        /// </summary>
        public CheckListItemStatus Status { get => Get<CheckListItemStatus>("Status"); set => Set("Status", (int)value); }
        public bool Available { get => Get<bool>("Available"); set => Set("Available", value); }

        /// <summary>The items under this one by sort order.</summary>
        public IList<ts_DataCheckListItem> ChildCheckListItems => IsNew ? new List<ts_DataCheckListItem>()
            : new ts_DataCheckListItem_C(Connection ?? ts_evt.aktConnection, new ByColumn("MainCheckListItemId", CheckListItemId)).OrderBy(n => n.Sort).ToList();

        public override string ToString() => Name;
    }
}
