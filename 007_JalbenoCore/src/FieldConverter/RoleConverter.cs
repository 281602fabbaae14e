/*
 * Turns theater role records into named text values, each reachable by a case-insensitive key
 * under the "role." prefix. One static field list, shared by every instance, holds lambdas that
 * compute each value from a role. On each read, Fields adds one understudy field built from the
 * current Season and OutputLockedCast values. Dotted prefixes such as "production." hand a key on
 * to a converter for the role's linked type, category or production. GetChildConverter builds
 * job-step converters from CurrentItem only when each entry is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Role;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter
{
	public class RoleConverter : ConverterBase<ts_DataRole>
	{
		#region Constructor
		/// <summary>A converter without a role, for its field keys.</summary>
		public RoleConverter() : this((ts_DataRole)null)
		{
		}

		/// <summary>
		/// The role may be null, which gives a converter that can still list its field keys.
		/// </summary>
		public RoleConverter([CanBeNull] ts_DataRole data)
			: base(data)
		{
		}

		public RoleConverter(IList<ts_DataRole> data)
			: base(data)
		{
		}
		#endregion

		/// <summary>
		/// Keys end with a dot and match case-insensitively. "leadingTeam." and "roleType." both
		/// resolve to a converter over the role's RoleType. A null role still yields a converter
		/// over null data, so nested keys can be listed without a record.
		/// </summary>
		private static readonly Dictionary<string, Func<ts_DataRole, IConverter>> m_subConverter = new Dictionary<string, Func<ts_DataRole, IConverter>>(StringComparer.OrdinalIgnoreCase)
		                                                                                             {
		                                                                                             	{ "leadingTeam.", role => role == null ? new LeadingsteamConverter((ts_DataRoleType)null) : new LeadingsteamConverter(role.RoleType) },
		                                                                                             	{ "roleType.", role => role == null ? new LeadingsteamConverter((ts_DataRoleType)null) : new LeadingsteamConverter(role.RoleType) },
		                                                                                             	{ "roleCategory.", GetRoleCategoryConverter },
		                                                                                              	{ "production.", role => role == null ? new ProductionConverter((ts_DataProduction)null, ts_DateTime.BaseDatePeriod) : new ProductionConverter(role.Production, ts_DateTime.BaseDatePeriod) },
		                                                                                             };

		/// <summary>
		/// Separates a missing role from a role that has no category: only the second case gets an
		/// EmptyConverter.
		/// </summary>
		[NotNull]
		private static IConverter GetRoleCategoryConverter([CanBeNull] ts_DataRole role)
		{
			// With no role at all, a category converter over null keeps the category's field keys
			// available.
			if(role == null)
				return new RoleCategoryConverter(null);
			// The role exists but has no category, so an EmptyConverter is returned instead of a
			// category converter over null.
			if(role.RoleCategory == null)
				return new EmptyConverter();
			return new RoleCategoryConverter(role.RoleCategory);
		}

		/// <summary>
		/// Starts as true until a caller changes it through OutputLockedCast.
		/// </summary>
		private bool m_outputLockedCast = true;
		[CanBeNull]
		public ts_DataSeason Season { get; set; }

		/// <summary>
		/// Passed to the understudy field each time Fields is read, so a change affects later reads
		/// only.
		/// </summary>
		public bool OutputLockedCast
		{
			get => m_outputLockedCast;
			set => m_outputLockedCast = value;
		}

		public override string FieldNamePrefix => "role.";

		/// <summary>
		/// Each read joins the static list with a fresh understudy field and builds a new
		/// dictionary. Names are compared case-insensitively, so two fields whose names differ only
		/// in case make ToDictionary throw an ArgumentException. Set Season and OutputLockedCast
		/// before reading.
		/// </summary>
		public override Dictionary<string, IConverterField> Fields =>
				fields.Concat(new[] {new RoleUnderstudyConverterField(Season, m_outputLockedCast) })
			.ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Returns the shared static map, so every instance resolves sub-converters the same way.
		/// </summary>
		public override Dictionary<string, Func<ts_DataRole, IConverter>> SubConverter => m_subConverter;

		/// <summary>
		/// A new dictionary is built on every call. The lambdas read CurrentItem when they are
		/// invoked, not when the dictionary is built, so they follow the current item at that time.
		/// A null item gives a job-step converter over null.
		/// </summary>
		public override IDictionary<string, Func<IConverter>> GetChildConverter()
		{
			return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
			{
				{ "preparationJobs",() => CurrentItem == null ? new RoleJobStepConverter((ts_DataRoleJobStep)null) : new RoleJobStepConverter(CurrentItem.PreparationJobs) },
				{ "sceneJobs", () => CurrentItem == null ? new RoleJobStepConverter((ts_DataRoleJobStep)null) : new RoleJobStepConverter(CurrentItem.SceneJobs) },
			};
		}

		#region Fields

		/// <summary>
		/// Static and shared by every instance; each lambda gets the role as bc. The
		/// setup-before-start fields negate GetStartOffsetMinutes(1): an offset of -90 becomes "90"
		/// in the minutes field, and a null offset gives an empty string. Clean-up minutes are used
		/// without negation. The three spezialQualification fields are empty unless at least one
		/// qualification is not the main one of its category, and a role with no qualifications
		/// also gives empty strings. The "bonuses" filter matches bonuses by short name, ignoring
		/// case.
		/// </summary>
		private static readonly List<IConverterField> fields =
			new List<IConverterField>
			{
				new DynamicConverterField<ts_DataRole>(
					"name",
					(bc, s) => bc.Name)
				{
					SuggestionImportance = Importance.Low,
				},
				new DynamicConverterField<ts_DataRole>(
					"publicName",
					(bc, s) => bc.RoleExport),
			
				new DynamicConverterField<ts_DataRole>(
					"englishName",
					(bc, s) => bc.EffektiveNameEN),
			
				new DynamicConverterField<ts_DataRole>(
					"shortName",
					(bc, s) => bc.ShortName),
			
				new DynamicConverterField<ts_DataRole>(
					"setupTimeBeforeStartHours",
					Resources.RoleConverter_SetupTime_Description,
					(bc, s) => bc.GetStartOffsetMinutes(1) == null ? string.Empty : (bc.GetStartOffsetMinutes(1).Value * -1).ToHourString()),

				new DynamicConverterField<ts_DataRole>(
					"setupTimeBeforeStartMinutes",
					Resources.RoleConverter_SetupTimeMinutes_Description,
					(bc, s) => bc.GetStartOffsetMinutes(1) == null ? string.Empty : (bc.GetStartOffsetMinutes(1).Value * -1).ToString("N0")),
				
				new DynamicConverterField<ts_DataRole>(
					"setupTimeAfterEndHours",
					Resources.RoleConverter_EndOffsetHours_Description,
					(bc, s) => bc.GetCleanUpMinutes(1) == null?string.Empty:bc.GetCleanUpMinutes(1).Value.ToHourString()),

				new DynamicConverterField<ts_DataRole>(
					"setupTimeAfterEndMinutes",
					Resources.RoleConverter_EndOffsetMinutes_Description,
					(bc, s) => bc.GetCleanUpMinutes(1) == null ? string.Empty : bc.GetCleanUpMinutes(1).Value.ToString("N0")),

				new DynamicConverterField<ts_DataRole>(
					"spezialQualificationName",
					(bc, s) => bc.Qualifications.Any(n => !n.Qualification.IsMainQualificationOfCategory) 
						? bc.Name 
						: string.Empty),

				new DynamicConverterField<ts_DataRole>(
					"spezialQualificationShortName",
					(bc, s) => bc.Qualifications.Any(n => !n.Qualification.IsMainQualificationOfCategory) 
						? bc.ShortName 
						: string.Empty),
				
				new DynamicConverterField<ts_DataRole>(
					"spezialQualificationGroupSize",
					(bc, s) => bc.Qualifications.Any(n => !n.Qualification.IsMainQualificationOfCategory)
						? bc.PersonCount.ToString("N0")
						: string.Empty),

				new DynamicConverterField<ts_DataRole>( "note", (bc, s) => bc.Note),
				new DynamicConverterField<ts_DataRole>( "position", (bc, s) => bc.Pos.ToString("N0")),
				new RoleRepertoireConverterField(),
				new DynamicNumberConverterField<ts_DataRole>("groupSize", role=>role.PersonCount,"0"),
				new DynamicBoolConverterField<ts_DataRole>("isStarRole", bc => bc.IsStarRole),
				new RepertoireConverterField<ts_DataRole>(),
				new DynamicListConverterField<ts_DataRole, ts_DataQualification, QualificationConverter>(
					"qualifications",
					role => role.QualificationSet.ToList(),
					(std, enumerable) => new QualificationConverter(enumerable.ToList()),
					(s, e) => true),
				new DynamicListConverterField<ts_DataRole, ts_DataRoleBonus, RoleBonusRuleConverter>(
					"bonuses",
					role => role.Bonus,
					(role, roleBonus) => new RoleBonusRuleConverter(roleBonus),
					(pq, s) => pq.Bonus.ShortName.EqualsAnyIC(s)),

				new DynamicListConverterField<ts_DataRole, ts_DataRoleJobStep, RoleJobStepConverter>(
					"preparationJobs",
					role => role.PreparationJobs.ToList(),
					(role, steps) => new RoleJobStepConverter(steps.ToList()),
					(step, strings) => true),

				new DynamicListConverterField<ts_DataRole, ts_DataRoleJobStep, RoleJobStepConverter>(
					"sceneJobs",
					role => role.SceneJobs.ToList(),
					(role, steps) => new RoleJobStepConverter(steps.ToList()),
					(step, strings) => true),
				
				new DynamicListConverterField<ts_DataRole, ts_DataRolePositionInfo, RolePositionInfoConverter>(
					"positionInfo",
					role => role.PositionInfos,
					(role, jobs) => new RolePositionInfoConverter(jobs),
					(job, strings) => true),

				#region obsolete

#pragma warning disable 612
				new DynamicConverterField<ts_DataRole>(
					"setupTime",
					Resources.RoleConverter_SetupTime_Description,
					(bc, s) => bc.GetStartOffsetMinutes(1) == null ? string.Empty : (bc.GetStartOffsetMinutes(1).Value * -1).ToHourString())
				{
					// The old key still gives the same value as setupTimeBeforeStartHours. Its
					// ObsoleteAttribute message names that replacement key, and the other obsolete
					// entries below work the same way.
					Obsolete = new ObsoleteAttribute("setupTimeBeforeStartHours"),
				},

				new DynamicConverterField<ts_DataRole>(
					"leadingTeamGroup",
					(bc, s) => bc.RoleType.RoleTypeCategory.Name)
				{
					Obsolete = new ObsoleteAttribute("use roleType.name"),
				},
				
				new DynamicBoolConverterField<ts_DataRole>("isLeadingRole", bc => bc.IsStarRole)
				{
					Obsolete = new ObsoleteAttribute("Use isStarRole"),
				},

				new DynamicConverterField<ts_DataRole>(
					"nameInExport",
					(bc, s) => bc.RoleExport)
				{
					Obsolete = new ObsoleteAttribute("Use publicName"),
				},
#pragma warning restore 612

				#endregion
			};
		#endregion Fields
	}
}
