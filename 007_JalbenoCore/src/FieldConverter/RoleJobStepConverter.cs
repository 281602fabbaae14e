/*
 * Exposes role job steps to name-based field lookup. A fixed table of fields reads the
 * description, scene duration, category name, start scene and an image from a step. Three prefix
 * keys map to factories that build converters for the step's role, its only person and its make-up
 * artist role. Both tables are built once in the static constructor and shared by every instance
 * through the Fields and SubConverter properties, and both match names and prefixes regardless of
 * case.
 */
namespace Jalbeno.Core.FieldConverter;

using System;
using System.Collections.Generic;
using System.Linq;
using DataClasses.Dispo.Role;
using DataClasses.Personal;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

public class RoleJobStepConverter : ConverterBase<ts_DataRoleJobStep>
{
    /// <summary>
    /// Built once in the static constructor and keyed by each field's Name, compared
    /// case-insensitively.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldLookup;

    /// <summary>
    /// Maps a dotted prefix to a factory that builds the converter for that part of a step; the
    /// factory receives the step itself, which may be null.
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataRoleJobStep, IConverter>>
        SubConverterLookup;

    static RoleJobStepConverter()
    {
        // Keys end in a dot and are compared ignoring case, so "Role." finds the same factory as
        // "role.".
        SubConverterLookup = new Dictionary<string, Func<ts_DataRoleJobStep, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"role.", GetRoleConverter},
                {"person.", GetContactConverter},
                {"makeUp.", GetRoleMakeUpArtistConverter}
            };

        FieldLookup = new List<IConverterField>
                      {
                          new DynamicStringConverterField<ts_DataRoleJobStep>(nameof(ts_DataRoleJobStep.Description),
                          n => n.Description),
                          new DynamicNumberConverterField<ts_DataRoleJobStep>(nameof(ts_DataRoleJobStep.SceneDuration), n=>n.SceneDuration, "0"),
                          new DynamicStringConverterField<ts_DataRoleJobStep>("CategoryName",
                          n => n.RoleJobStepCategory.Name),
                          new DynamicStringConverterField<ts_DataRoleJobStep>("StartScene",
                          n => n?.Scene?.NameOrNumber ?? string.Empty),
                          new RoleJobStepAttachmentToolsImageConverterField("Image"),
                      }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A null step still yields a RoleConverter, built with a null role, so callers always get a
    /// converter of the same type.
    /// </summary>
    private static IConverter GetRoleMakeUpArtistConverter(ts_DataRoleJobStep step)
    {
        if (step != null)
        {
            return new RoleConverter(step.MakeUpArtistRole);
        }
        return new RoleConverter((Jalbeno.DataClasses.Dispo.ts_DataRole)null);
    }

    private static IConverter GetRoleConverter(ts_DataRoleJobStep step)
    {
        if (step != null)
        {
            return new RoleConverter(step.Role);
        }
        return new RoleConverter((Jalbeno.DataClasses.Dispo.ts_DataRole)null);
    }

    /// <summary>
    /// Keeps two cases apart: a null step gives a ContactConverter over null, while a step whose
    /// OnlyPerson is null gives an EmptyConverter.
    /// </summary>
    private static IConverter GetContactConverter(ts_DataRoleJobStep jobStep)
    {
        if (jobStep == null)
        {
            return new ContactConverter((ts_DataPerson)null);
        }
        if (jobStep.OnlyPerson == null)
        {
            return new EmptyConverter();
        }
        return new ContactConverter(jobStep.OnlyPerson);
    }

    public RoleJobStepConverter([CanBeNull] ts_DataRoleJobStep data) : base(data)
    {
    }

    public RoleJobStepConverter([CanBeNull] IList<ts_DataRoleJobStep> data) : base(data)
    {
    }

    public RoleJobStepConverter([CanBeNull] IEnumerable<ts_DataRoleJobStep> data) : base(data)
    {
    }

    public override string FieldNamePrefix => "jobstep.";

    /// <summary>
    /// Returns the shared static dictionary, so a change made through one instance is seen by every
    /// RoleJobStepConverter.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields { get; } = FieldLookup;

    public override Dictionary<string, Func<ts_DataRoleJobStep, IConverter>> SubConverter { get; } =
        SubConverterLookup;
}
