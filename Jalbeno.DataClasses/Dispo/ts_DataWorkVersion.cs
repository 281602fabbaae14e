/*
 * Row of the WorkVersions table: a version of a work from a publisher, with its catalogue data,
 * playing time and roles. Scalar columns go through the row's Get/Set accessors. Work and
 * Publisher are looked up in the shared data cache by WorkId and PersonId on each access. Roles
 * builds a ts_DataWorkVersionRole_C for this version each time it is read.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A version (edition) of a work from a publisher, with its roles (table WorkVersions).</summary>
    [ts_Table("WorkVersionId", "WorkVersions", "WorkVersion")]
    public class ts_DataWorkVersion : ts_DataBase
    {
        public int WorkVersionId => Get<int>("WorkVersionId");
        public int WorkId { get => Get<int>("WorkId"); set => Set("WorkId", value); }
        /// <summary>The publisher (a contact).</summary>
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public string Version { get => Get<string>("Version"); set => Set("Version", value); }
        public int? PublicationYear { get => Get<int?>("PublicationYear"); set => Set("PublicationYear", value); }
        public string CatalogNumber { get => Get<string>("CatalogNumber"); set => Set("CatalogNumber", value); }
        public string AdditionalMaterial { get => Get<string>("AdditionalMaterial"); set => Set("AdditionalMaterial", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public bool MaterialIsOnlyRentable { get => Get<bool>("MaterialIsOnlyRentable"); set => Set("MaterialIsOnlyRentable", value); }
        public string RolesNote { get => Get<string>("RolesNote"); set => Set("RolesNote", value); }
        /// <summary>Playing time in minutes.</summary>
        public int? DurationMinutes { get => Get<int?>("Duration"); set => Set("Duration", value); }
        /// <summary>
        /// Derived from DurationMinutes and not stored: 90 minutes gives 01:30:00, and a null
        /// column gives null.
        /// </summary>
        public TimeSpan? Duration => DurationMinutes is int m ? TimeSpan.FromMinutes(m) : null;

        /// <summary>The title of the work.</summary>
        public string WorkTitle => Work?.Title;
        /// <summary>
        /// Evaluated on each access, so WorkTitle and ToString both repeat the cache lookup.
        /// </summary>
        public ts_DataWork Work => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWork_C, ts_DataWork>(WorkId);
        public ts_DataPerson Publisher => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        /// <summary>
        /// A row that is not yet saved gets an empty list, since it has no key to filter by.
        /// Otherwise each access loads a fresh collection through Connection, or through the
        /// current connection when the row has none, so keep the returned list to work with it.
        /// </summary>
        public IList<ts_DataWorkVersionRole> Roles => IsNew ? new List<ts_DataWorkVersionRole>() : new ts_DataWorkVersionRole_C(Connection ?? ts_evt.aktConnection, this);

        /// <summary>
        /// With Version empty this gives the work title alone; with Version "2nd ed." it gives
        /// "Hamlet (2nd ed.)". When no work is found it gives null, or " (2nd ed.)".
        /// </summary>
        public override string ToString() => string.IsNullOrEmpty(Version) ? Work?.Title : $"{Work?.Title} ({Version})";
    }
}
