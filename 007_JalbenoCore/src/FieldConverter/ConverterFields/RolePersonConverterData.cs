/*
 * Holds the role, person, contract and cast entry used when converting role-person fields. A role
 * or person set explicitly wins over the one taken from the cast entry.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Role;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class RolePersonConverterData
    {
        public ts_DataRole Role
        {
            get => m_role != null ? m_role : BasicCast?.Role;
            set => m_role = value;
        }

        [CanBeNull]
        public ts_DataPerson Person
        {
            get => m_person != null ? m_person : BasicCast?.Person;
            set => m_person = value;
        }

        [CanBeNull]
        public ts_DataContract Contract { get; set; }

        [CanBeNull]
        public ts_DataBasicCast BasicCast { get; set; }

        private ts_DataRole m_role;
        private ts_DataPerson m_person;

        /// <summary>
        /// Without a cast entry the position defaults to 1; otherwise the cast entry's group
        /// position is the key into the role's position info.
        /// </summary>
        public int Sort => BasicCast == null ? 1 : BasicCast.GroupPosition;

        /// <summary>
        /// Dereferences Role, so Role must resolve to a non-null value, set directly or through
        /// BasicCast. Returns null when no position info exists for Sort.
        /// </summary>
        [CanBeNull]
        public ts_DataRolePositionInfo RolePositionInfo => Role.PositionInfoDictionary.TryGetValue(Sort, out var result)
                                                                   ? result
                                                                   : null;
    }
}
