/*
 * An approval workflow row that reads its steps on first use, sorted by Sort, and compares by id
 * once it is saved.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The approval workflow of the contracts of contract types (table PersContractValidationTypes).</summary>
    [ts_Table("PersContractValidationTypeId", "PersContractValidationTypes", "PersContractValidationType")]
    public class ts_DataPersContractValidationType : ts_DataBase, IValidationType
    {
        /// <summary>
        /// Filled on the first read of PersContractValidationStatus and kept after that; a type
        /// that is still new gets an empty list, which stays cached.
        /// </summary>
        private IList<ts_DataPersContractValidationStatus> m_steps;

        public int PersContractValidationTypeId => Get<int>("PersContractValidationTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }

        /// <summary>The steps of the workflow ordered by Sort (read when first asked for).</summary>
        public IList<ts_DataPersContractValidationStatus> PersContractValidationStatus
            => m_steps ??= IsNew ? new List<ts_DataPersContractValidationStatus>()
                : new ts_DataPersContractValidationStatus_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.Sort).ToList();

        public IEnumerable<IValidationStatus> Status => PersContractValidationStatus;

        /// <summary>
        /// Two saved types are equal when their ids match, and a new type equals only itself.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataPersContractValidationType other && (ReferenceEquals(this, other) || (!IsNew && !other.IsNew && PersContractValidationTypeId == other.PersContractValidationTypeId));
        /// <summary>
        /// A new type uses the base hash and a saved one uses its id, so a type added to a hash set
        /// while new is looked up under another hash once saved.
        /// </summary>
        public override int GetHashCode() => IsNew ? base.GetHashCode() : PersContractValidationTypeId;

        public override string ToString() => Name;
    }
}
