/*
 * Exposes one content part of an activity as start and end times, minute offsets, instruction
 * notes and the content's text. Field names are matched ignoring case under the "contentpart."
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
    public class ActivitySceneConverter : ConverterBase<IActivityContentDescriptor>
    {
        /// <summary>
        /// Typed against the IActivityContentDescriptor interface, so any implementing type can be
        /// converted. Every field here has an empty description or none. The offsets use "N0" for
        /// whole numbers, and the content is rendered through ToString.
        /// </summary>
        private static readonly Dictionary<string,IConverterField> FieldsLookup = new IConverterField[]
        {
            new DynamicDateTimeConverterField<IActivityContentDescriptor>("start", "", n => n.Start, "t"),
            new DynamicDateTimeConverterField<IActivityContentDescriptor>("end", "", n => n.End, "t"),
            new DynamicNumberConverterField<IActivityContentDescriptor>("startOffsetMinutes", "", n => n.StartOffsetMinutes, "N0"),
            new DynamicNumberConverterField<IActivityContentDescriptor>("endOffsetMinutes", "", n => n.EndOffsetMinutes, "N0"),
            new DynamicStringConverterField<IActivityContentDescriptor>("instructions", n => n.InstructionNotes),
            new DynamicStringConverterField<IActivityContentDescriptor>("content", n => n.Content.ToString())
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        public ActivitySceneConverter([CanBeNull] IActivityContentDescriptor data) : base(data)
        {
        }

        public ActivitySceneConverter([CanBeNull] IList<IActivityContentDescriptor> data) : base(data)
        {
        }

        public ActivitySceneConverter([CanBeNull] IEnumerable<IActivityContentDescriptor> data) : base(data)
        {
        }

        /// <summary>
        /// SubConverter is not overridden here, so this class declares no sub-converter prefixes of
        /// its own.
        /// </summary>
        public override string FieldNamePrefix => "contentpart.";
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
