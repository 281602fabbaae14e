/*
 * Describes a single work shift for the converter framework as date, working-time flag, start and
 * end, working minutes, note and display text, activity flag and list, and shift and note colours.
 * It adds sub-converters for the shift's absence status and its appointment period. Start, End and
 * Period are read through the IAppointment interface. Both tables are static and case-insensitive.
 * The sub-converters substitute a converter over null or a default period for a null shift, and
 * EmptyConverter when no absence is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class WorkShiftConverter : ConverterBase<WorkShift>
    {
        /// <summary>
        /// Start and End use the "d" short-date pattern, so they print only the date part of each
        /// timestamp. WorkingMinutes uses "N2", so 90 minutes prints as "90.00" under a culture
        /// with a dot decimal separator. Duplicate names make ToDictionary throw when the table is
        /// first built.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
        {
            new DynamicDateTimeConverterField<WorkShift>("Date", Resources.WorkShiftConverter_Date, shift => shift.Date.ToDateTime(), "d"),
            new DynamicBoolConverterField<WorkShift>("IsWorkingHour", Resources.WorkShiftConverter_IsWorkingHour, s => s.IsWorkingTime),
            new DynamicDateTimeConverterField<WorkShift>("Start", Resources.WorkShiftConverter_Start, s => ((IAppointment)s).Start, "d"),
            new DynamicDateTimeConverterField<WorkShift>("End", Resources.WorkShiftConverter_End, s => ((IAppointment)s).End, "d"),
            new DynamicNumberConverterField<WorkShift>("WorkingMinutes", Resources.WorkShiftConverter_WorkShiftConverter_WorkingMinutes, s => s.WorkingMinutes, "N2"), 
            new DynamicStringConverterField<WorkShift>("Note", Resources.WorkShiftConverter_Note, s => s.Note),
            new DynamicStringConverterField<WorkShift>("DisplayString", Resources.WorkShiftConverter_DisplayString, s => s.DisplayString), 

            new DynamicBoolConverterField<WorkShift>("HasActivities", Resources.WorkShiftConverter_HasActivities,s=>s.ActivityWorkingTimes.Any()),
            new DynamicActivityConverterField<WorkShift>("Activities",s=>s.ActivityWorkingTimes.Select(awt=>awt.Activity)),

            new DynamicColorConverterField<WorkShift>("BackColor",Resources.WorkShiftConverter_BackColor,ws=>ws.Colors.BackColor),
            new DynamicBoolConverterField<WorkShift>("HasBackOrForeColor",Resources.WorkShiftConverter_HasBackOrForeColor,ws=>ws.Colors.IsEmpty==false),
            new DynamicColorConverterField<WorkShift>("ForeColor",Resources.WorkShiftConverter_ForeColor,ws=>ws.Colors.ForeColor),
            
            new DynamicColorConverterField<WorkShift>("NoteForeColor",Resources.WorkShiftConverter_WorkShiftConverter_NoteForeColor_Description,
                s=>s.NoteColors.ForeColor),
            new DynamicColorConverterField<WorkShift>("NoteBackColor",Resources.WorkShiftConverter_WorkShiftConverter_NoteBackColor_Description,
                s=>s.NoteColors.BackColor),
            new DynamicBoolConverterField<WorkShift>("NoteHasBackOrForeColor",Resources.WorkShiftConverter_WorkShiftConverter_NoteHasColor_Description,
                ws=>ws.NoteColors.IsEmpty==false),
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Keys end with a dot, matching the prefix form used by the other sub-converter tables.
        /// </summary>
        private static readonly Dictionary<string, Func<WorkShift, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<WorkShift, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                ["AbsentStatus."] = s => {
                    // For a null shift, null is cast to IAbsentStatus to pick that constructor
                    // overload. A shift without an absence gives EmptyConverter, and otherwise its
                    // AbsentShift is wrapped.
                    if (s == null)
                        return new AbsentStatusConverter((IAbsentStatus)null);
                    if (s.AbsentShift != null)
                        return new AbsentStatusConverter(s.AbsentShift);      
                    return new EmptyConverter();
                },
                ["Period."] = s => (s == null ? new PeriodConverter(new Framework.Tools.Zeitraum()) : new PeriodConverter(((IAppointment)s).Period))
            };

        /// <summary>
        /// The single-shift, IList and IEnumerable overloads all forward unchanged to the base
        /// constructor and are annotated as accepting null.
        /// </summary>
        public WorkShiftConverter([CanBeNull] WorkShift data) : base(data)
        {
        }

        public WorkShiftConverter([CanBeNull] IList<WorkShift> data) : base(data)
        {
        }

        public WorkShiftConverter([CanBeNull] IEnumerable<WorkShift> data) : base(data)
        {
        }

        public override string FieldNamePrefix => "shift.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<WorkShift, IConverter>> SubConverter => SubConverterLookup;
    }
}
