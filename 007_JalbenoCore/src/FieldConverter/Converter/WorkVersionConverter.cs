/*
 * Describes a work version under the "workversion." prefix. Text, year, flag and duration fields
 * read the version directly. "Roles" filters the version's roles by name and expands the rest into
 * a WorkVersionRoleConverter. Two sub-converters reach the publisher ("publisher.") and the parent
 * work ("work."). WorkConverter in turn lists its versions through this class, so a work and its
 * versions can be nested in either direction. The tables are static, shared by all instances and
 * keyed ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Work;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class WorkVersionConverter : ConverterBase<ts_DataWorkVersion>
    {
        #region static fields and methods

        /// <summary>
        /// PublicationYear becomes its number as text, so 1998 gives "1998", and a missing year
        /// gives an empty string. Duration maps a missing value to TimeSpan.Zero.
        /// MaterialIsOnlyRentable and RolesNote pass string.Empty where the other fields pass a
        /// resource string. An empty Roles filter keeps every role. Otherwise a role passes only
        /// when its Name is non-empty and equals a filter string exactly: the filter "Tenor" keeps
        /// "Tenor" but drops "tenor" and unnamed roles.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
                {
                        new DynamicConverterField<ts_DataWorkVersion>("Version",
                                                                      Resources.WorkVersionConverter_Version,
                                                                      (version, setting) => version.Version),
                        new DynamicConverterField<ts_DataWorkVersion>("PublicationYear",
                                                                      Resources.WorkVersionConverter_PublicationYear,
                                                                      (version, setting) =>
                                                                                   version.PublicationYear.HasValue
                                                                                           ? version.PublicationYear.Value
                                                                                                    .ToString()
                                                                                           : string.Empty),
                        new DynamicConverterField<ts_DataWorkVersion>("CatalogNumber",
                                                                      Resources.WorkVersionConverter_CatalogNumber,
                                                                      (version, setting) => version.CatalogNumber),
                        new DynamicConverterField<ts_DataWorkVersion>("AdditionalMaterial",
                                                                      Resources.WorkVersionConverter_AdditionalMaterial,
                                                                      (version, setting) =>
                                                                              version.AdditionalMaterial),
                        new DynamicConverterField<ts_DataWorkVersion>("Note",
                                                                      Resources.WorkVersionConverter_Note,
                                                                      (version, setting) => version.Note),
                        new DynamicBoolConverterField<ts_DataWorkVersion>("MaterialIsOnlyRentable", string.Empty,
                                                                          version =>
                                                                                  version.MaterialIsOnlyRentable),
                        new DynamicConverterField<ts_DataWorkVersion>("RolesNote", string.Empty,
                                                                      (version, setting) => version.RolesNote),
                        new DynamicListConverterField<ts_DataWorkVersion, ts_DataWorkVersionRole, WorkVersionRoleConverter>(
                                "Roles", data => data.Roles, (data, roles) => GetRolesConverter(data, roles),
                                (data, filter) => filter.Length == 0
                                                  || !string.IsNullOrEmpty(data.Name) && filter.Contains(data.Name)),
                        new DynamicTimeSpanConverterField<ts_DataWorkVersion>("Duration",
                                                                              Resources.WorkVersionConverter_Duration,
                                                                              version => version.Duration.GetValueOrDefault())
                }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The "work." key leads back to the parent work and has the same text as WorkConverter's
        /// own field prefix.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, Func<ts_DataWorkVersion, IConverter>> SubConverterLookup =
                new Dictionary<string, Func<ts_DataWorkVersion, IConverter>>(StringComparer.OrdinalIgnoreCase) {
                        { "publisher.", GetPublisherConverter },
                        { "work.", GetWorkConverter }
                };

        /// <summary>
        /// The converter reads the roles argument, so any filtering done beforehand is kept.
        /// </summary>
        private static IConverter GetRolesConverter(ts_DataWorkVersion data, IEnumerable<ts_DataWorkVersionRole> roles)
        {
            // A null version gives a role converter over a single null role. Otherwise the
            // filtered roles are wrapped even when none remain, with no EmptyConverter fallback.
            if (data == null) {
                return new WorkVersionRoleConverter(default(ts_DataWorkVersionRole));
            }

            return new WorkVersionRoleConverter(roles);
        }

        private static IConverter GetWorkConverter([CanBeNull] ts_DataWorkVersion workVersion)
        {
            // A null version still yields a WorkConverter, built over a null work.
            if (workVersion == null) {
                return new WorkConverter(default(ts_DataWork));
            }

            return new WorkConverter(workVersion.Work);
        }


        private static IConverter GetPublisherConverter([CanBeNull] ts_DataWorkVersion workVersion)
        {
            // A null version gives a ContactConverter over a null person, while a version without
            // a publisher gives EmptyConverter. The null-version check has to come first, because
            // the next check dereferences workVersion.
            if (workVersion == null) {
                return new ContactConverter(default(ts_DataPerson));
            }

            if (workVersion.Publisher == null) {
                return new EmptyConverter();
            }

            return new ContactConverter(workVersion.Publisher);
        }

        #endregion

        #region overrides of ConverterBase<ts_DataWorkVersion>

        /// <summary>
        /// For list arguments, the IList overload wins over the IEnumerable one. Every overload
        /// passes its data unchanged to ConverterBase.
        /// </summary>
        public WorkVersionConverter([CanBeNull] ts_DataWorkVersion data) : base(data) { }

        public WorkVersionConverter([CanBeNull] IList<ts_DataWorkVersion> data) : base(data) { }

        public WorkVersionConverter(IEnumerable<ts_DataWorkVersion> data) : base(data) { }

        public override string FieldNamePrefix => "workversion.";


        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<ts_DataWorkVersion, IConverter>> SubConverter => SubConverterLookup;

        #endregion
    }
}
