/*
 * Maps a performance part, or a list of them, to named text fields under the "Act" prefix: its
 * name, its duration as plain text, and its start and end times. The static field table is shared
 * by every instance. Start and End go through the date-time field with the standard "t" pattern,
 * which is the current culture's short time, for example 19:30 or 7:30 PM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    public class ActConverter : ConverterBase<PerformancePart>
    {
        static readonly Dictionary<string, IConverterField> m_fields;

        /// <summary>
        /// The part may be null; it is passed to the base class unchanged.
        /// </summary>
        public ActConverter([CanBeNull]PerformancePart act) 
            : base(act)
        {
        }

        /// <summary>
        /// List overload, which converts several parts with the same field table.
        /// </summary>
        public ActConverter(IList<PerformancePart> acts)
            : base(acts)
        {
        }

        /// <summary>
        /// Runs once before first use; the lookup ignores case, so "start" and "Start" select the
        /// same field.
        /// </summary>
        static ActConverter()
        {
            // DurationMin uses a bare ToString, so its text follows that value's default
            // formatting.
            m_fields = new List<IConverterField>
                           {
                               new DynamicConverterField<PerformancePart>(
                                   "Name",
                                   (tf, s) => tf.Name),

                               new DynamicConverterField<PerformancePart>(
                                "DurationMin",
                                    Resources.ActConverter_DurationMin_Description,
                                (tf, s) => tf.Duration.ToString()),

                               new DynamicDateTimeConverterField<PerformancePart>(
                                   "Start",
                                   Resources.ActConverter_Start_Description,
                                   tf => tf.Start,
                                   "t"),

                               new DynamicDateTimeConverterField<PerformancePart>(
                                   "End",
                                   Resources.ActConverter_End_Description,
                                   tf => tf.End,
                                   "t"
                                   )

                               
                           }
                .ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        }

        public override string FieldNamePrefix
        {
            get { return "Act"; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return m_fields; }
        }
    }
}
