/*
 * Maps template field names to values of one absence status, reading them from one field table
 * that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// Exposes an absence type's names, codes and colours under the "AbsentStatus." prefix; the print names, codes
    /// and colours come from its shift type, other kinds of absence give their name only.
    /// </summary>
    public class AbsentStatusConverter : ConverterBase<IAbsentStatus>
    {
        /// <summary>
        /// The table is built once when the type is first used. Its keys ignore case, so
        /// "printcode" finds PrintCode. A repeated name would make ToDictionary throw at that
        /// point. For statuses that are not ts_DataAZTypen, Code, PrintCode and both colours give
        /// null.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields = new List<IConverterField>
        {
            new DynamicConverterField<IAbsentStatus>("Name", (a, b) => a.Name),
            new DynamicConverterField<IAbsentStatus>("PrintName", (a, b) => a is ts_DataAZTypen t ? t.PrintName : a.Name),
            new DynamicConverterField<IAbsentStatus>("Code", (a, b) => (a as ts_DataAZTypen)?.Code),
            new DynamicConverterField<IAbsentStatus>("PrintCode", (a, b) => (a as ts_DataAZTypen)?.PrintCode),
            new DynamicColorConverterField<IAbsentStatus>("BackColor", Resources.AbsentStatusConverter_BackColor, a => (a as ts_DataAZTypen)?.BackColor),
            new DynamicColorConverterField<IAbsentStatus>("ForeColor", Resources.AbsentStatusConverter_ForeColor, a => (a as ts_DataAZTypen)?.ForeColor),
        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        public AbsentStatusConverter([CanBeNull] IAbsentStatus data) : base(data)
        {
        }

        /// <summary>
        /// Template fields carry this prefix, as in "AbsentStatus.Code". GetValue passes the name
        /// through FormatFieldName before it searches Fields.
        /// </summary>
        public override string FieldNamePrefix => "AbsentStatus.";
        /// <summary>
        /// Every instance returns the same static dictionary, not a copy of it.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => m_fields;
    }
}
