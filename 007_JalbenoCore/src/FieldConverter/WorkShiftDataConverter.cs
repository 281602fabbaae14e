using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter {
    /// <summary>Represents a wrapper around zero or more WorkShiftData elements for MailMergeDataSource</summary>
    public class WorkShiftDataConverter : ConverterBase<WorkShiftData> {
        /// <summary>
        /// Field names are matched case-insensitively, so template names differing only in case
        /// resolve to the same field. A duplicate name in this array would make ToDictionary throw
        /// during static initialization, and the converter type could then not be loaded at all.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[] {
                new DynamicConverterField<WorkShiftData>(
                    "DepartmentDayNotes", (Data, setting) => Data.DepartmentDayNotes
                ),
                new RepertoireItemListConverterField<WorkShiftData>(
                    "Qualifications", Data =>
                        Data.Qualifications?.Select(q => new RepertoireItem(q) {
                            Role = q.Role, Person = Data.Shift.Contract.Person
                        }) ?? Enumerable.Empty<RepertoireItem>(),
                    (Data, items) => new RepertoireItemConverter(items.ToList()), equalsItemFunction: (item, s)=> false
                )
            }.ToDictionary(f=> f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>Creates a new WorkShiftDataConverter object.</summary>
        /// <param name="data">The WorkShiftData object the new object represents</param>
        public WorkShiftDataConverter(WorkShiftData data) : base(data) { }
        /// <summary>Creates a new WorkShiftDataConverter object.</summary>
        /// <param name="data">A list of WorkShiftData objects the new object represents, leave null or empty list to initialize an empty object</param>
        public WorkShiftDataConverter([CanBeNull] IList<WorkShiftData> data) : base(data) { }
        /// <summary>Creates a new WorkShiftDataConverter object.</summary>
        /// <param name="data">A list of WorkShiftData objects the new object represents, leave null or empty list to initialize an empty object</param>
        public WorkShiftDataConverter([CanBeNull] IEnumerable<WorkShiftData> data) : base(data) { }

        /// <summary>Gets the string that all the fields of the work shift data are prefixed with. So if a class has a field "Document" then the prefix is "Document.".</summary>
        public override string FieldNamePrefix => "shift.";

        /// <summary>Gets a dictionary of all the fields available for this converter.</summary>
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
        /// <summary>
        /// Builds a WorkShiftConverter from the Shift of each element. A null element passes null
        /// on instead of throwing, so field lookups still reach the sub converter when there is no
        /// data.
        /// </summary>
        private static readonly List<Func<WorkShiftData, IConverter>> DirectSubConverterList =
            new List<Func<WorkShiftData, IConverter>> {
                ws => new Converter.WorkShiftConverter(ws?.Shift)
            };

        /// <summary>Gets a list of functions creating sub converters that are supposed to be used when a fields find function is invoked passing the result to its sub dictionary.</summary>
        protected override List<Func<WorkShiftData, IConverter>> DirectSubConverter => DirectSubConverterList;
    }
}
