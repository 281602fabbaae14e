/*
 * Exposes an ActivityJob to the field-converter framework as named fields and as prefixed
 * sub-converters. Two static tables, one of field extractors and one of sub-converter factories,
 * are built once per type and handed to ConverterBase through the overridden properties. Both
 * tables match keys case-insensitively. The constructors only forward one job, a list or a
 * sequence to the base. Most values prefer the job's ExistingJob and fall back to its Period or
 * JobRole when no existing job is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;

namespace Jalbeno.Core.FieldConverter
{
  public class TechnicalTaskConverter : ConverterBase<ActivityJob>
	{
    private const string ConverterField_Note = "Note";

    private const string ConverterField_Name = "Name";
    private const string ConverterField_EmployeeCount = "EmployeeCount";
    private const string ConverterField_IntendedDuration = "IntededDuration";
    private const string ConverterField_StartTime = "Start";
    private const string ConverterField_EndTime = "End";
    private const string ConverterField_Order = "Sort";

    /// <summary>
    /// Because keys use OrdinalIgnoreCase, "name" and "NAME" find the same field, and ToDictionary
    /// throws on a repeated name, which would fail the type initializer. The "Note" entry yields
    /// the same text as "Name" and is kept only as an obsolete alias. Without an existing job,
    /// IntendedDuration is the period length cut to whole minutes by the int cast, e.g. 90.5
    /// minutes gives 90.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
      {
        new DynamicNumberConverterField<ActivityJob>( ConverterField_EmployeeCount, job => job.PersonCount, "0" ),
        new DynamicStringConverterField<ActivityJob>( ConverterField_Note, tt => tt.GetNameOrWorkAreaName()) { Obsolete = new ObsoleteAttribute( "use " + ConverterField_Name ) },
        new DynamicStringConverterField<ActivityJob>( ConverterField_Name, tt => tt.GetNameOrWorkAreaName()),
        new DynamicNumberConverterField<ActivityJob>( ConverterField_IntendedDuration,ws => ws.ExistingJob != null ? ws.ExistingJob.IntendedDuration : (int) ws.Period.GetTimeSpan().TotalMinutes, "0"),
        new DynamicNumberConverterField<ActivityJob>( ConverterField_Order, ws=> ws.ExistingJob != null ? ws.ExistingJob.Pos : ws.JobRole.Pos, "0"),
        new DynamicDateTimeConverterField<ActivityJob>( ConverterField_StartTime,tt => tt.Period.Start),
        new DynamicDateTimeConverterField<ActivityJob>( ConverterField_EndTime,tt => tt.Period.End)
      }.ToDictionary( converterField => converterField.Name, StringComparer.OrdinalIgnoreCase );

    
    
    
    private const string SubConverter_ExistingJob_WorkArea = "workareaGroup.";
    private const string SubConverter_ExistingJob_RoleType = "roleType.";

    /// <summary>
    /// Both prefixes build a LeadingsteamConverter over a role type, taken from ExistingJob when
    /// present and otherwise from JobRole. A null job yields a converter over a null role type.
    /// Only the non-null "workareaGroup." path carries the obsolete marker that points to
    /// "roleType.".
    /// </summary>
    private static readonly Dictionary<string, Func<ActivityJob, IConverter>> SubConverterDic = new Dictionary<string, Func<ActivityJob, IConverter>>( StringComparer.OrdinalIgnoreCase )
      {
        {
          SubConverter_ExistingJob_WorkArea, ws =>
          {
            if (ws == null)
            {
              return new LeadingsteamConverter( (ts_DataRoleType) null );
            }

            ts_DataRoleType roleType = ws.ExistingJob != null ? ws.ExistingJob.RoleType : ws.JobRole.RoleType;
            return new LeadingsteamConverter( roleType ) { Obsolete = new ObsoleteAttribute( "Use roleType" ) };
          }
        },
        {
          SubConverter_ExistingJob_RoleType, ws =>
          {
            ts_DataRoleType roleType = ws != null ? ws.ExistingJob != null ? ws.ExistingJob.RoleType : ws.JobRole.RoleType : null;
            return new LeadingsteamConverter( roleType );
          }
        }
      };


    public override string FieldNamePrefix => "task.";
    public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    public override Dictionary<string, Func<ActivityJob, IConverter>> SubConverter => SubConverterDic;


    public TechnicalTaskConverter( [CanBeNull] ActivityJob data )

       : base( data )
    {
    }


    public TechnicalTaskConverter( [CanBeNull]IList<ActivityJob> data )
      : base( data )
    {
    }


    public TechnicalTaskConverter( [CanBeNull]IEnumerable<ActivityJob> data )
      : base( data )
    {
    }
  }
}
