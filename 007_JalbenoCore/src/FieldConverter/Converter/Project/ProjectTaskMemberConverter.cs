/*
 * Turns project task members into their note and in-charge flag, and links each member to its
 * person and contract through "person." and "contract." sub-converters. It also defines the list
 * field that ProjectTaskConverter adds to its Fields. That field walks a task's ProjectTaskPersons
 * and wraps each member in a ProjectTaskMemberConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using static Jalbeno.DataClasses.Global.ts_evt;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Converter.Project;

public class ProjectTaskMemberConverter : ConverterBase<ts_DataProjectTaskMember>
{
    #region Fields

    private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
        {
            new DynamicStringConverterField<ts_DataProjectTaskMember>(
                "note",
                Resources.ProjectTaskMemberConverter_Note,
                c => c.Note
            ),
            new DynamicBoolConverterField<ts_DataProjectTaskMember>(
                "isincharge",
                Resources.ProjectTaskMemberConverter_IsInCharge,
                c => c.IsInCharge
            ),
        }
        .ToDictionary(c => c.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Uses the default comparer, so these keys match case-sensitively. These factories do not set
    /// SuggestKeyOnly, unlike those in ProjectTaskConverter.
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataProjectTaskMember, IConverter>> SubConverterLookup = new()
    {
        { "person.", GetContactConverter },
        { "contract.", GetContractConverter },
    };

    /// <summary>
    /// A null member gives a ContractConverter over null; a member without ContractId gives an
    /// EmptyConverter.
    /// </summary>
    private static IConverter GetContractConverter(ts_DataProjectTaskMember member)
    {
        if (member == null)
        {
            return new ContractConverter((ts_DataContract)null);
        }

        var idContract = member.ContractId;

        if (!idContract.HasValue)
        {
            return new EmptyConverter();
        }

        return new ContractConverter(ts_evt.DataCache.GetDataByPrimaryKey<ts_DataContract_C, ts_DataContract>(idContract.Value));
    }

    /// <summary>
    /// PersonId is looked up directly, with no HasValue check.
    /// </summary>
    private static IConverter GetContactConverter(ts_DataProjectTaskMember member)
    {
        if (member == null)
        {
            return new ContactConverter((ts_DataPerson)null);
        }

        return new ContactConverter(ts_evt.DataCache.GetDataByPrimaryKey<ts_DataPerson_C, ts_DataPerson>(member.PersonId));
    }

    #endregion

    #region Constructors

    public ProjectTaskMemberConverter([CanBeNull] ts_DataProjectTaskMember data) : base(data) { }

    public ProjectTaskMemberConverter([CanBeNull] IList<ts_DataProjectTaskMember> data) : base(data) { }

    public ProjectTaskMemberConverter([CanBeNull] IEnumerable<ts_DataProjectTaskMember> data) : base(data) { }

    #endregion

    #region Overrides of ConverterBase

    public override string FieldNamePrefix
    {
        get { return "member."; }
    }

    /// <summary>
    /// Returns the shared static dictionary itself, so any change made through it affects all
    /// instances.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields
    {
        get { return FieldsLookup; }
    }

    public override Dictionary<string, Func<ts_DataProjectTaskMember, IConverter>> SubConverter
    {
        get { return SubConverterLookup; }
    }

    #endregion
}

public class ProjectTaskMemberListConverterFields : DynamicListConverterField<ts_DataProjectTask, ts_DataProjectTaskMember, ProjectTaskMemberConverter>
{
    #region Static Fields

    /// <summary>
    /// Supplies the members of a task from ProjectTaskPersons.
    /// </summary>
    private static readonly Func<ts_DataProjectTask, IEnumerable<ts_DataProjectTaskMember>> GetListFunction = p => p.ProjectTaskPersons;

    #endregion

    #region Constructors

    /// <summary>
    /// The factory ignores the parent task p and wraps only the member c. The predicate compares
    /// the member's Person.KeyName with the given value via EqualsAnyIC.
    /// </summary>
    public ProjectTaskMemberListConverterFields() : base(
        "member",
        GetListFunction,
        (p, c) => new ProjectTaskMemberConverter(c),
        (b, i) => b.Person.KeyName.EqualsAnyIC(i)) { }

    #endregion
}
