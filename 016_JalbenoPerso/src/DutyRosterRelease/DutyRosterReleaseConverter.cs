/*
 * Exposes a DutyRosterReleaseModel to the field converter framework as named fields and prefixed
 * sub-converters. The static constructor builds both lookup tables once, and every instance
 * returns those same shared dictionaries through the overridden properties. Field names and
 * sub-converter prefixes are matched without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.DutyRosterRelease
{
    public class DutyRosterReleaseConverter : ConverterBase<DutyRosterReleaseModel>
    {
        public DutyRosterReleaseConverter(DutyRosterReleaseModel data) : base(data)
        {
        }

        /// <summary>
        /// Shared by all instances and filled only in the static constructor, so it must not be
        /// changed per instance.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFieldsLookup;       
        private static readonly Dictionary<string, Func<DutyRosterReleaseModel, IConverter>> SubConverterLookup;

        static DutyRosterReleaseConverter()
        {
            var fields = new List<IConverterField>
            {
                new DynamicStringConverterField<DutyRosterReleaseModel>("sourceStatus", Resources.DutyRosterReleaseConverter_SourceStatus_Description, m => m.SourceState.Name),
                new DynamicStringConverterField<DutyRosterReleaseModel>("targetStatus", Resources.DutyRosterReleaseConverter_TargetStatus_Description, m => m.TargetState.Name),
                new DynamicDateTimeConverterField<DutyRosterReleaseModel>("changeDate", Resources.DutyRosterReleaseConverter_ChangeDate_Description, m =>  m.ChangeDateTime, "d"),
                new DynamicStringConverterField<DutyRosterReleaseModel>("comment", Resources.DutyRosterReleaseConverter_WorkflowComment_Description, m => m.Comment),
                new DynamicStringConverterField<DutyRosterReleaseModel>("departmentName", Resources.DutyRosterReleaseConverter_Departmentname_Description, m => m.Department.DutyRosterHeaderName) { Obsolete = new ObsoleteAttribute("Use Department.") },
                new DynamicStringConverterField<DutyRosterReleaseModel>("departmentShortName", Resources.DutyRosterReleaseConverter__DepartmentShortName_Description , m => m.Department.Name) { Obsolete = new ObsoleteAttribute("Use Department.") }
            };
            
            // ToDictionary throws on duplicate keys, so two fields whose names differ only by case
            // would make the static constructor fail.
            ConverterFieldsLookup=fields.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

            // Every entry returns a converter even for a null model: a user converter over null, a
            // department converter over a null department, or a period converter over a new
            // Zeitraum. If the model exists but ChangeUser is null, an EmptyConverter with an
            // empty string is returned instead.
            SubConverterLookup = new Dictionary<string, Func<DutyRosterReleaseModel, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"ChangeUser.", a => a != null? a.ChangeUser != null ? new UserConverter(a.ChangeUser) : new EmptyConverter(string.Empty): new UserConverter(null)},
                {"Department.", a => a != null ? new DepartmentConverter(a.Department) : new DepartmentConverter((Jalbeno.DataClasses.Perso.ts_DataDepartment)null)},
                {"Period.", a => a != null ? new PeriodConverter(a.Period) : new PeriodConverter(new()) },
            };
        }
       
        /// <summary>
        /// Returns the static table itself, not a copy, so callers that modify it affect every
        /// instance.
        /// </summary>
        public override Dictionary<string, Func<DutyRosterReleaseModel, IConverter>> SubConverter => SubConverterLookup;
        
        public override string FieldNamePrefix => "DutyRoosterReleasePeriod.";
        public override Dictionary<string, IConverterField> Fields => ConverterFieldsLookup;
    }
}
