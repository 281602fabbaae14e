/*
 * Exposes a shift type's Name, PrintName, Code and PrintCode as fields under the "ShiftType."
 * prefix, matched case-insensitively. The constructor accepts null, which RosterEntryConverter
 * passes when its duty day is null, and the class defines no sub-converter table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class ShiftTypeConverter : ConverterBase<ts_DataAZTypen>
    {        
        /// <summary>
        /// Keyed by each field's Name. ToDictionary throws on duplicate names when this static
        /// table is first built, so every new field needs a unique name.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields= new List<IConverterField>
        {
            new DynamicConverterField<ts_DataAZTypen>("Name", (a,b)=>a.Name),
            new DynamicConverterField<ts_DataAZTypen>("PrintName", (a,b)=>a.PrintName),
            new DynamicConverterField<ts_DataAZTypen>("Code", (a,b)=>a.Code),
            new DynamicConverterField<ts_DataAZTypen>("PrintCode", (a,b)=>a.PrintCode)

        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
        public ShiftTypeConverter([CanBeNull] ts_DataAZTypen shift) : base(shift)
        {

        }

        public override string FieldNamePrefix => "ShiftType.";
        public override Dictionary<string, IConverterField> Fields => m_fields;
    }
}
