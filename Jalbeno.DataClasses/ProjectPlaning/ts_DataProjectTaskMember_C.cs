/*
 * Loads task members in four ways: all of them, one by primary key, those of one task, or those of
 * a set of tasks limited to a set of contracts. For the last case the constructor reduces tasks
 * and contracts to id lists and hands them to the base in a private filter, whose Apply adds one
 * IN condition per list.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    public class ts_DataProjectTaskMember_C : ts_DataBase_C<ts_DataProjectTaskMember>
    {
        public ts_DataProjectTaskMember_C(TsDBA connection) : base(connection) { }
        public ts_DataProjectTaskMember_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The members of a task.</summary>
        /// <summary>The members of the tasks that work on one of the contracts.</summary>
        public ts_DataProjectTaskMember_C(TsDBA connection, System.Collections.Generic.IEnumerable<ts_DataProjectTask> tasks, System.Collections.Generic.IEnumerable<Personal.ts_DataContract> contracts)
            : base(connection, new TasksAndContracts(System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(tasks, n => n.ProjectTaskId)),
                System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(contracts, n => n.ContractId))), null) { }

        private sealed class TasksAndContracts : ts_DataFilter
        {
            private readonly System.Collections.Generic.IList<int> m_taskIds;
            private readonly System.Collections.Generic.IList<int> m_contractIds;
            /// <summary>
            /// The lists are stored as given, but the public constructor builds them with ToList,
            /// so later changes to the caller's sequences do not reach the filter.
            /// </summary>
            public TasksAndContracts(System.Collections.Generic.IList<int> taskIds, System.Collections.Generic.IList<int> contractIds) { m_taskIds = taskIds; m_contractIds = contractIds; }
            /// <summary>
            /// Both conditions go into the same query, so a row needs a listed task id and a listed
            /// contract id.
            /// </summary>
            protected internal override void Apply(ts_Query q) { q.In("ProjectTaskId", m_taskIds); q.In("ContractId", m_contractIds); }
        }

        /// <summary>
        /// The task must not be null, because its id is read while the collection is being
        /// constructed.
        /// </summary>
        public ts_DataProjectTaskMember_C(TsDBA connection, ts_DataProjectTask task) : base(connection, new ByColumn("ProjectTaskId", task.ProjectTaskId), null) { }
    }
}
