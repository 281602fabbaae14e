using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataBasicCast_C : ts_DataBase_C<ts_DataBasicCast>
    {
        public ts_DataBasicCast_C(TsDBA connection) : base(connection) { }
        public ts_DataBasicCast_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataBasicCast_C(TsDBA connection, BasicCastFilter filter) : base(connection, filter, null) { }
        public ts_DataBasicCast_C(TsDBA connection, BasicCastFilter filter, ts_DataUser userContext) : base(connection, filter, userContext) { }

        /// <summary>Reads the persons of all casts into the data cache in one go (their related data is read on first use); returns this list.</summary>
        public ts_DataBasicCast_C LoadPersons(Global.PersonPreload? preload = null)
        {
            Global.ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<Personal.ts_DataPerson_C, Personal.ts_DataPerson>(System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(this, n => n.PersonId)));
            return this;
        }

        /// <summary>Preload hint for the contracts of the casts' persons (with or without canceled ones); they are read on first use anyway. Returns this list.</summary>
        public ts_DataBasicCast_C LoadContracts(bool withCanceled) => this;

        /// <summary>Preload hint for the role contracts (engagements) of the casts; they are read on first use anyway. Returns this list.</summary>
        public ts_DataBasicCast_C LoadRolleContract(bool withCanceled) => this;

        /// <summary>Reads the roles of all casts into the data cache in one go; returns this list.</summary>
        public ts_DataBasicCast_C LoadRoles()
        {
            Global.ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataRole_C, ts_DataRole>(System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(this, n => n.RoleId)));
            return this;
        }

        /// <summary>Per role of the person's basic casts: (role id, best understudy position).</summary>
        public static System.Collections.Generic.IEnumerable<System.Tuple<int, int?>> GetRoleIdsFromCast(Personal.ts_DataPerson person, bool withInactive, bool filterSeason,
            int minUnderstudyPosition, int maxUnderstudyPosition, System.Collections.Generic.IList<ts_DataSeason> seasons, System.Collections.Generic.IList<ts_DataProduction> productions)
            => CastRepertoireQueries.RolesOfPerson(person, withInactive, filterSeason, minUnderstudyPosition, maxUnderstudyPosition, seasons, productions);
        /// <summary>Per person and role of the persons' basic casts: (person id, role id, best understudy position, notes).</summary>
        public static System.Collections.Generic.IEnumerable<System.Tuple<int, int, int?, string>> GetRoleIdsFromCast(System.Collections.Generic.IList<Personal.ts_DataPerson> persons, bool withInactives,
            bool filterSeasons, int minUnderstudyPosition, int maxUnderstudyPosition, System.Collections.Generic.IList<ts_DataSeason> seasons)
            => CastRepertoireQueries.RolesOfPersons(persons, withInactives, filterSeasons, minUnderstudyPosition, maxUnderstudyPosition, seasons);
        /// <summary>Per person of the role's basic casts: (person id, best understudy position, notes).</summary>
        public static System.Collections.Generic.IEnumerable<System.Tuple<int, int?, string>> GetPersIdsFromCast(ts_DataRole role, bool withInactives, bool filterSeason,
            int minUnderstudyPosition, int maxUnderstudyPosition, System.Collections.Generic.IList<ts_DataSeason> seasons)
            => CastRepertoireQueries.PersonsOfRole(role, withInactives, filterSeason, minUnderstudyPosition, maxUnderstudyPosition, seasons);
    }
}
