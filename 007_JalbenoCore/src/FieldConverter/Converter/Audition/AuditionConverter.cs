/*
 * Exposes an audition's data as named fields for the field converter framework, under the prefix
 * "audition.". The fields are the description, the audition type name, the start and the date
 * (both formatted "d"), a filtered list of work roles, and the audition's own field data. The
 * "person." prefix is routed to a ContactConverter for the audition's person. Both lookup tables
 * are static, built once in the static constructor and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Audition
{
    public class AuditionConverter : ConverterBase<ts_DataAudition>
    {
        /// <summary>
        /// Sub converters keyed by prefix, ignoring case. A null audition still yields a
        /// ContactConverter over a null person, so person field keys stay available without data.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataAudition, IConverter>> m_subConverter;

        /// <summary>
        /// Field definitions keyed by each field's Name, ignoring case. ToDictionary throws if two
        /// names differ only in case.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDictionary;

        static AuditionConverter()
        {
            m_subConverter = new Dictionary<string, Func<ts_DataAudition, IConverter>>(StringComparer.OrdinalIgnoreCase)
                                 {
                                     {
                                         "person.",
                                         audition => audition == null ? new ContactConverter((ts_DataPerson) null) : new ContactConverter(audition.Person)
                                     }
                                 };


            // The roles filter keeps every role when the filter is empty. Otherwise it keeps a
            // role only if its Category is non-null and its string form is one of the filter
            // entries. For example, filter {"A"} keeps a role whose Category prints as "A" and
            // drops a role with no Category.
            FieldsDictionary = new IConverterField[]
                                   {
                                       new DynamicStringConverterField<ts_DataAudition>("description", "", audition => audition.DisplayString),
                                       new DynamicStringConverterField<ts_DataAudition>("auditionType", "", audition => audition.AuditionType.Name),
                                       new DynamicDateTimeConverterField<ts_DataAudition>("start", "", audition => audition.Start, "d"),
                                       new DynamicDateTimeConverterField<ts_DataAudition>("date", Resources.AuditionConverter_Date_Description, audition => audition.Date, "d"),
                                       new DynamicListConverterField<ts_DataAudition, ts_DataAudition_WorkRoles, AuditionWorkRoleConverter>("roles",
                                                                                                                                            Resources.AuditionConverter_Role_Description,
                                                                                                                                            GetListFunction,
                                                                                                                                            GetWorkRoleConverter,
                                                                                                                                            (roles, filter) => filter.Length == 0 || roles.Category != null && filter.Contains(roles.Category.ToString())),
                                       new DynamicFieldDataConverterField<ts_DataAudition>(FieldDataListFunc)
                                   }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Wraps each entry of AuditionFields in a FieldDataAdapter. Because Select is lazy, the
        /// wrapping happens only when the result is enumerated.
        /// </summary>
        private static IEnumerable<IFieldData> FieldDataListFunc(ts_DataAudition arg)
        {
            return arg.AuditionFields.Select(f => new FieldDataAdapter(f));
        }

        private static IEnumerable<ts_DataAudition_WorkRoles> GetListFunction(ts_DataAudition arg)
        {
            // A null audition gives an empty list, so the roles field has nothing to enumerate.
            if (arg == null)
            {
                return new List<ts_DataAudition_WorkRoles>();
            }
            return arg.WorkRoles;
        }

        /// <summary>
        /// Builds the converter for the roles field. A null audition gives a converter over a null
        /// role. Otherwise the passed roles are copied into a list, and the converter is advanced
        /// once with MoveNext before it is returned.
        /// </summary>
        private static IConverter GetWorkRoleConverter(ts_DataAudition arg1, IEnumerable<ts_DataAudition_WorkRoles> arg2)
        {
            if (arg1 == null)
            {
                return new AuditionWorkRoleConverter((ts_DataAudition_WorkRoles) null);
            }
            var res = new AuditionWorkRoleConverter(arg2.ToList());
            res.MoveNext();
            return res;
        }

        /// <summary>A converter without an audition, for its field keys.</summary>
        public AuditionConverter() : this((ts_DataAudition)null)
        {
        }

        /// <summary>
        /// Converter for a single audition, which may be null.
        /// </summary>
        public AuditionConverter([CanBeNull] ts_DataAudition data)
            : base(data)
        {
        }

        /// <summary>
        /// Converter over a list of auditions.
        /// </summary>
        public AuditionConverter([CanBeNull] IList<ts_DataAudition> data)
            : base(data)
        {
        }

        public AuditionConverter([CanBeNull] IEnumerable<ts_DataAudition> data)
            : base(data)
        {
        }

        /// <summary>
        /// Prefix that this converter's field names are placed under.
        /// </summary>
        public override string FieldNamePrefix { get; } = "audition.";

        public override Dictionary<string, IConverterField> Fields => FieldsDictionary;

        public override Dictionary<string, Func<ts_DataAudition, IConverter>> SubConverter => m_subConverter;
    }
}
