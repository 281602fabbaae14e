/*
 * Turns RosterHeaderConverterData into named text fields for a roster header: the department note,
 * production notes with or without a season, and a qualification summary. The static constructor
 * builds the field table and the sub-converter list once, and every instance hands them out
 * through Fields and DirectSubConverter. Each field lambda passes the data item and the field's
 * setting to a private helper, which returns an empty string when a note or task data is missing.
 * The qualification summary has one text line per role-type category of the department.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class RosterHeaderConverter : ConverterBase<RosterHeaderConverterData>
    {
        #region Fields

        /// <summary>
        /// Field names are matched case-insensitively, so "qualifications" and "Qualifications"
        /// find the same field.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldLookup;

        private static readonly List<Func<RosterHeaderConverterData, IConverter>>
            DirectSubConverterLookUp;

        #endregion

        static RosterHeaderConverter()
        {
            FieldLookup = new IConverterField[]
            {
                new DynamicConverterField<RosterHeaderConverterData>("DepartmentNote", (data, sett) => data == null || data.ActivityDepartmentInformation == null ? string.Empty : data.ActivityDepartmentInformation.Note!),
                new DynamicConverterField<RosterHeaderConverterData>("DepartmentProductionNote1", (data, sett) => DepartmentProductionNote(data, sett, false)),
                new DynamicConverterField<RosterHeaderConverterData>("DepartmentProductionNote2", (data, sett) => DepartmentProductionNote(data, sett, true)),
                new DynamicConverterField<RosterHeaderConverterData>("DepartmentProductionSeasonNote1", (data, sett) => DepartmentProductionSeasonNote(data, sett, false)),
                new DynamicConverterField<RosterHeaderConverterData>("DepartmentProductionSeasonNote2", (data, sett) => DepartmentProductionSeasonNote(data, sett, true)),
                new DynamicConverterField<RosterHeaderConverterData>("Qualifications", GetQualifications),
            }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

            // One sub-converter per data item, an ActivityConverter over its Activity, or over a
            // null activity when the item itself is null.
            DirectSubConverterLookUp = new List<Func<RosterHeaderConverterData, IConverter>>
            {
                data => data == null ? new ActivityConverter((ts_DataActivity)null !) : new ActivityConverter(data.Activity),
            };
        }

        /// <summary>
        /// Reads the season-specific production note for this department: the first DepartmenInfos
        /// entry whose DepartmentId and Season both match. With pattern "onlyPerformance"
        /// non-performance activities give an empty string, as does a missing season or a missing
        /// entry; note2 picks Note2 instead of Note.
        /// </summary>
        private static string DepartmentProductionSeasonNote(RosterHeaderConverterData data, IConverterFieldSetting settings, bool note2)
        {
            if ((settings!.Pattern.EqualsIC("onlyPerformance") && !data.Activity!.ActivityType!.IsPerformance) || data.Season == null)
            {
                return string.Empty;
            }

            var dep = data.Activity!.Production.DepartmenInfos.FirstOrDefault(n => n.DepartmentId == data.Department!.DepartmentId && n.Season == data.Season);

            if (note2)
            {
                if (dep != null)
                {
                    return dep.Note2!;
                }
            }
            else
            {
                if (dep != null)
                {
                    return dep.Note!;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same lookup as DepartmentProductionSeasonNote, but only entries with a null Season
        /// match, so this yields the season-independent note, and a missing season does not lead to
        /// an early empty result.
        /// </summary>
        private static string DepartmentProductionNote(RosterHeaderConverterData data, IConverterFieldSetting settings, bool note2)
        {
            if (settings!.Pattern.EqualsIC("onlyPerformance") && !data.Activity!.ActivityType!.IsPerformance)
            {
                return string.Empty;
            }

            var dep = data.Activity!.Production.DepartmenInfos.FirstOrDefault(n => n.DepartmentId == data.Department!.DepartmentId && n.Season == null);
            if (note2)
            {
                if (dep != null)
                {
                    return dep.Note2!;
                }
            }
            else
            {
                if (dep != null)
                {
                    return dep.Note!;
                }
            }

            return string.Empty;
        }

    

        #region ImplQualifikationen

        /// <summary>
        /// Builds one line per RoleTypeCategory of the department's ABGroups; each line lists the
        /// role types of that category, and a role type without tasks shows as "-".
        /// </summary>
        public static string GetQualifications(RosterHeaderConverterData data, IConverterFieldSetting? settings)
        {
            var abGroups = data.Department.ABGroups.GroupBy(g => g.RoleTypeCategory);

            if (!data.TaskInformations.Any())
            {
                return string.Empty;
            }

            var result = string.Empty;

            // Tasks without a RoleType are dropped; role types with no task never become keys, so
            // GetOrDefault returns null for them.
            var rollen =
                data.TaskInformations.Where(task => task.RoleType != null)
                    .GroupBy(task => task.RoleType)
                    .ToDictionary(t => t.Key!, t => t.ToList());

            foreach (var klassifizierung in abGroups)
            {
                var rowString = GetRowText(rollen, klassifizierung);

                result += rowString + Environment.NewLine;
            }

            // Strips every trailing '\r' and '\n', so empty rows at the end vanish as well as the
            // final line break.
            result = result.TrimEnd(Environment.NewLine.ToCharArray());
            return result;
        }

        /// <summary>
        /// Pieces are added with "/" as separator and trailing '/' and '-' are trimmed: counts 2
        /// (special "x"), none, none give "2x/-/-", which becomes "2x"; a row with no counts at all
        /// becomes empty.
        /// </summary>
        private static string GetRowText(IDictionary<ts_DataRoleType, List<ITaskInformation>> data,
            IEnumerable<ts_DataRoleType> groups)
        {
            var result = string.Empty;
            foreach (var klassifizierungsGruppe in groups)
            {
                var value = GetGroupText(data.GetOrDefault(klassifizierungsGruppe));

                result = result.Add(value, "/");
            }

            return result.TrimEnd('/', '-');
        }

        private static string GetGroupText([CanBeNull] List<ITaskInformation> data)
        {
            if(data == null)
            {
                return "-";
            }

            // SpecialName values are concatenated directly after the count, e.g. count 3 with
            // names "a" and "b" gives "3ab".
            var count = data.Sum(t => t.PersonCount);
            var additionals = data.JoinToString(string.Empty, t => t.SpecialName);

            // A total of zero or less also shows as "-", even when tasks exist.
            if (count <= 0)
            {
                return "-";
            }

            return $"{count:N0}{additionals}";
        }

        #endregion

        #region Constructors

        public RosterHeaderConverter(RosterHeaderConverterData data)
            : base(data)
        {
        }

        public RosterHeaderConverter([NotNull] IList<RosterHeaderConverterData> data)
            : base(data)
        {
        }

        public RosterHeaderConverter(IEnumerable<RosterHeaderConverterData> data)
            : base(data)
        {
        }

        #endregion

        #region Properties

        public override string FieldNamePrefix => "rosterHeaderInformation";

        public override Dictionary<string, IConverterField> Fields => FieldLookup;

        protected override List<Func<RosterHeaderConverterData, IConverter>> DirectSubConverter =>
            DirectSubConverterLookUp;

        #endregion
    }

    public partial class RosterHeaderConverterData
    {
        #region Properties

        [NotNull]
        public ts_DataActivity Activity { get; private set; } = null!;

        [NotNull]
        public ts_DataDepartment Department { get; private set; } = null!;

        [NotNull]
        public ts_DataSeason? Season { get; private set; } = null!;

        /// <summary>
        /// May be null; the DepartmentNote field then yields an empty string.
        /// </summary>
        [CanBeNull]
        public ts_DataActivityDepartmentData ActivityDepartmentInformation { get; private set; } = null!;
        /// <summary>
        /// When this holds no items, the Qualifications field returns an empty string without
        /// looking at the role-type categories.
        /// </summary>
        [NotNull]
        public IEnumerable<ITaskInformation> TaskInformations { get; private set; } = null!;

        #endregion
    }
}
