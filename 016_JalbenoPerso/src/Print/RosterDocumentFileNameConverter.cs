/*
 * Turns roster print data into a document file name by exposing named fields to the converter
 * base. RosterDocumentFileNameFormatData carries the department and the start day. The converter
 * offers the start day as a date field and hands names under the department prefix to a
 * DepartmentConverter built from that department. Both lookup tables are static, shared by every
 * instance, and match names ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataTypes;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Perso.Print
{
    public class RosterDocumentFileNameFormatData
    {
        /// <summary>
        /// The department the roster was printed for.
        /// </summary>
        public ts_DataDepartment Department { get; set; }

        /// <summary>
        /// The start day of the printed roster.
        /// </summary>
        public DateTime StartDay { get; set; }
    }

    /// <summary>
    /// Converter for roster file names. Creates file names from the given parameters.
    /// </summary>
    /// <example>"Dienstplan-{department.Name}-{startDay:yyyy-MM-dd}" for e.g. "Dienstplan-Basel-2022-12-01.pdf".</example>
    public class RosterDocumentFileNameConverter : ConverterBase<RosterDocumentFileNameFormatData>
    {
        /// <summary>
        /// Only one field is registered, and its value is read from StartDay of the data item.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDictionary = new IConverterField[]
        {
            new DynamicDateTimeConverterField<RosterDocumentFileNameFormatData>(
                name: "startDay",
                valueFunc: d => d.StartDay)
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A null data item still yields a DepartmentConverter, built with a null department.
        /// </summary>
        private static readonly Dictionary<string, Func<RosterDocumentFileNameFormatData, IConverter>> SubConverterDictionary = new(StringComparer.OrdinalIgnoreCase)
        {
            ["department."] = data => new DepartmentConverter(data?.Department)
        };

        public RosterDocumentFileNameConverter(RosterDocumentFileNameFormatData data) : base(data) { }

        public RosterDocumentFileNameConverter([CanBeNull] IList<RosterDocumentFileNameFormatData> data) : base(data) { }

        public RosterDocumentFileNameConverter([CanBeNull] IEnumerable<RosterDocumentFileNameFormatData> data) : base(data) { }

        /// <summary>
        /// Prefix reported to the base class for this converter's own fields.
        /// </summary>
        public override string FieldNamePrefix { get { return "data."; } }

        public override Dictionary<string, IConverterField> Fields { get { return FieldsDictionary; } }

        public override Dictionary<string, Func<RosterDocumentFileNameFormatData, IConverter>> SubConverter { get { return SubConverterDictionary; } }
    }

}
