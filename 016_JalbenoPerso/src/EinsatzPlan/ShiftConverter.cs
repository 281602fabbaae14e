/*
 * Supplies named print fields for one shift together with its roster print layout settings. A
 * single static table, built once in the static constructor and shared by every instance, maps
 * each field name to a delegate. Most delegates read the shift directly, and the rest call the
 * helpers here. Those helpers build the work-group text according to the layout's mode and format
 * break corridors and breaks as strings. ShiftWithLayout exists so that each delegate, which
 * receives one object, can read both the shift and its settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso.Print;


namespace Jalbeno.Perso.EinsatzPlan
{
    internal class ShiftConverter : ConverterBase<ShiftWithLayout>
    {
        /// <summary>
        /// Fields returns this same dictionary for every instance, so per-instance changes to it
        /// would affect all converters.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldLookup;

        static ShiftConverter()
        {
            // Names are matched ignoring case, so "shift" finds the "Shift" field; ToDictionary
            // throws on duplicate names, including names that differ only in case.
            FieldLookup = new IConverterField[]
            { 
                new DynamicStringConverterField<ShiftWithLayout>("Shift", n => n.Shift.Text),
                new DynamicStringConverterField<ShiftWithLayout>("Note", n => n.Shift.Note),
                
                new DynamicListConverterField<ShiftWithLayout, ts_DataCostUnit, CostUnitConverter>(
                    "CostUnits",
                    c => c.Shift.ShiftEntry.CostUnitWorkingTime.Where(n => n.CostUnit != null).Select(n => n.CostUnit),
                    (s, c) => new CostUnitConverter(c.ToList()), (s, c) => true),
                    
                new DynamicActivityConverterField<ShiftWithLayout>(
                    "Activities",
                    n => n.Shift.GetShifts()
                          .SelectMany(n1 => n1.ActivityWorkingTimes)
                          .Select(n2 => n2.Activity)),

                new BonusListConverterField<ShiftWithLayout>(
                    "Bonuses",
                    n => n.Shift.ShiftEntry.BonusList,
                    string.Empty),
                    
                new DynamicStringConverterField<ShiftWithLayout>(
                    "BreakCorridors", n => GetPauseCorridors(n, false)),
                    
                new DynamicStringConverterField<ShiftWithLayout>(
                    "BreakCorridorsWithDefault", n => GetPauseCorridors(n, true)),
                    
                new DynamicStringConverterField<ShiftWithLayout>(
                    "Breaks", n => GetBreaks(n, false)),
                    
                new DynamicStringConverterField<ShiftWithLayout>(
                    "BreaksWithDefault", n => GetBreaks(n, true)),

                new DynamicStringConverterField<ShiftWithLayout>(
                    "WorkGroups", GetWorkGroups)
                
            }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every branch passes the shift entry, the layout's work-group set and the included
        /// shifts, and the time-based modes also pass the layout's time format.
        /// </summary>
        private static string GetWorkGroups(ShiftWithLayout n)
        {
            switch (n.Setting.PrintWorkingGroupTask)
            {
                case PrintWorkingGroupTask.WorkingGroup:
                    // Only the WorkingGroup mode reads ShowAlwaysDutyJob, reached through contract
                    // department, work area and department.
                    var showDutyJob = n.Shift.ShiftEntry.ContractDepartment.WorkArea.Department.DutyRosterLayoutSettings.ShowAlwaysDutyJob;
                    return DienstplanManager.GetWorkGroupString(n.Shift.ShiftEntry, n.Setting.WorkgroupHashSet, n.Shift.IncludedShifts, showDutyJob);

                case PrintWorkingGroupTask.Task:
                    return DienstplanManager.GetWorkGroupStringTaskName(n.Shift.ShiftEntry,
                        n.Setting.WorkgroupHashSet, n.Shift.IncludedShifts);

                case PrintWorkingGroupTask.Stage:
                    return DienstplanManager.GetWorkGroupStringTaskStage(n.Shift.ShiftEntry, n.Setting.WorkgroupHashSet,
                        n.Shift.IncludedShifts);

                case PrintWorkingGroupTask.TaskTime:
                    return DienstplanManager.GetWorkGroupStringTimeAndTaskName(n.Shift.ShiftEntry,
                        n.Setting.WorkgroupHashSet,
                        n.Setting.TimeFormat,
                        n.Shift.IncludedShifts);

                case PrintWorkingGroupTask.TaskTimes:
                    return DienstplanManager.GetWorkGroupStringTimesAndTaskName(n.Shift.ShiftEntry,
                        n.Setting.WorkgroupHashSet,
                        n.Setting.TimeFormat,
                        n.Shift.IncludedShifts);

                case PrintWorkingGroupTask.TaskTimeStage:
                    return DienstplanManager.GetWorkGroupStringTaskTimeStage(n.Shift.ShiftEntry, n.Setting.WorkgroupHashSet,
                        n.Setting.TimeFormat, n.Shift.IncludedShifts);

                // Any mode without a case here prints nothing.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The shift's own corridor models are used when it has corridor settings; with
        /// departmentDefault true the department's first matching list is used instead, whether or
        /// not the shift has its own.
        /// </summary>
        private static string GetPauseCorridors(ShiftWithLayout shift, bool departmentDefault)
        {
            IEnumerable<PauseCorridorModel> model = null;
            if (shift.Shift.ShiftEntry.HasPauseCorridorSettings)
            {
                model = shift.Shift.ShiftEntry.GetBreakCorridorModels();
            }

            if (departmentDefault)
            {
                model = shift.Shift.ShiftEntry.GetFirstMatchingPauseCorridorListFromDepartment();
            }

            // Happens when the shift has no corridor settings and departmentDefault is false, or
            // when the department lookup returns null.
            if (model == null)
            {
                return string.Empty;
            }

            // Each model's ToString is joined with " / ", so two corridors print as "A / B".
            return model.JoinToString(" / ", n2 => n2.ToString());
        }

        /// <summary>
        /// HasNoBreak suppresses output only when defaults are not requested; otherwise the breaks
        /// of all work blocks are listed.
        /// </summary>
        private static string GetBreaks(ShiftWithLayout shift, bool withDefaults)
            {
                var tSpanFormat = @"hh\:mm";
                if (shift.Shift.ShiftEntry.HasNoBreak && !withDefaults)
                {
                    return string.Empty;
                }

                // Each break prints as its start time, then its whole minutes in parentheses; a
                // break at 11:30 lasting 30 minutes gives "11:30(30′)", and two breaks are joined
                // with "/".
                var breaks = shift.Shift.ShiftEntry.GetWorkBlocks()
                    .SelectMany(b => b.Breaks)
                    .Select(b => new DutyRosterWorkBreak(b))
                    .JoinToString("/", n => n.StartTime.ToString(tSpanFormat) + "(" + n.Duration.TotalMinutes.ToString("N0") + "′)");

                // The string is empty when no work block has a break, so the "P:" prefix appears
                // only when at least one break is listed.
                if (breaks != string.Empty)
                {
                    return "P:" + breaks;
                }

                return string.Empty;
            }

        public ShiftConverter(ShiftWithLayout data)
            : base(data)
        {
        }

        /// <summary>
        /// Null when the converter has no current item.
        /// </summary>
        public Shift Shift => CurrentItem?.Shift;

        public override string FieldNamePrefix { get; } = "ShiftConverter";
        public override Dictionary<string, IConverterField> Fields => FieldLookup;
    }

    /// <summary>
    /// Holds a shift and the layout settings it is printed with.
    /// </summary>
    internal class ShiftWithLayout
    {
        public ShiftWithLayout(Shift shift, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings setting)
        {
            Shift = shift;
            Setting = setting;
        }

        public Shift Shift { get; set; }
        public ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings Setting { get; set; }
    }
}
