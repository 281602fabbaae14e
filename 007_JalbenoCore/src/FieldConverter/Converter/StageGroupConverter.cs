/*
 * Exposes location groups to the field-converter framework through three plain string fields:
 * short name, name and footer text. The lookup is built once and matched case-insensitively. No
 * sub-converters are declared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
// ReSharper disable StaticMemberInitializerReferesToMemberBelow

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// Only a single-item constructor exists, so this converter is always created over one location
    /// group.
    /// </summary>
    public class StageGroupConverter : ConverterBase<ts_DataLocationGroup>
    {
        private static readonly Dictionary<string, IConverterField> FieldsLookUp;

        public override string FieldNamePrefix => "LocationGroup.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookUp;

        public StageGroupConverter(ts_DataLocationGroup data) : base(data)
        {
        }

        static StageGroupConverter()
        {
            // Fields are keyed by their own Name, so "footertext" and "FooterText" resolve alike.
            // A duplicate name would throw while the type initialises.
            FieldsLookUp = new IConverterField[]
                           {
                               new DynamicStringConverterField<ts_DataLocationGroup>("ShortName", sg => sg.ShortName),
                               new DynamicStringConverterField<ts_DataLocationGroup>("Name", sg => sg.Name),
                               new DynamicStringConverterField<ts_DataLocationGroup>("FooterText", sg => sg.FooterText)
                           }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
        }
    }
}
