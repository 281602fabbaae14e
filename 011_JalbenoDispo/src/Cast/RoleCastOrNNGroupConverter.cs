/*
 * Turns groups of RoleCastOrNN items, keyed by their role, into mail-merge field values. "persons"
 * renders the group's items through a RoleCastOrNNConverter. "basiccast" lists the role's basic
 * cast, each entry through a BasicCastConverter. Field names with the "role." prefix go to a
 * RoleConverter built from the group key. The child converter "persons" wraps the current group's
 * items, so nested lists see the same items as the "persons" field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Dispo.Cast;

public class RoleCastOrNNGroupConverter : ConverterBase<IGrouping<ts_DataRole, RoleCastOrNN>> {
	/// <summary>
	/// Static and shared by all instances, keyed case-insensitively by field name. For "basiccast",
	/// only basic cast entries with UnderstudyPosition up to 4 are taken, ordered by GroupPosition
	/// and grouped without regard to season, and the filter passed last accepts every entry.
	/// </summary>
	private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[] {
		new RoleCastOrNNListConverterField<IGrouping<ts_DataRole, RoleCastOrNN>>(nns => nns, "persons", string.Empty),
		new DynamicListConverterField<IGrouping<ts_DataRole, RoleCastOrNN>, BasicCastsByRoleGroupPosition, BasicCastConverter> (
			"basiccast",
			g => BasicCastsByRole.CreateBasicCastsByRoleIgnoreSeason (g.Key, g.Key.BasicCast.Where (n => n.UnderstudyPosition <= 4).OrderBy (b => b.GroupPosition)).BasicCastsByRoleGroupPosition,
			(r, c) => new BasicCastConverter (c),
			(soli, strings) => true)
	}.ToDictionary (f => f.Name, StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// Any field starting with "role." is answered by the converter this factory builds from the
	/// current group.
	/// </summary>
	private static readonly Dictionary<string, Func<IGrouping<ts_DataRole, RoleCastOrNN>, IConverter>> SubConverterLookup = new Dictionary<string, Func<IGrouping<ts_DataRole, RoleCastOrNN>, IConverter>> {
		{ "role.", GetRoleConverter }
	};

	/// <summary>
	/// A null group, as when listing fields without data, still gives a RoleConverter so its field
	/// names stay available. A group whose key is null gives an EmptyConverter instead.
	/// </summary>
	private static IConverter GetRoleConverter ([CanBeNull] IGrouping<ts_DataRole, RoleCastOrNN> data) {
		return data == null ? new RoleConverter((ts_DataRole)null) : data.Key == null ? new EmptyConverter() : new RoleConverter(data.Key);
	}

	/// <summary>Without data: for the list of fields (mail merge).</summary>
	public RoleCastOrNNGroupConverter () : base((IList<IGrouping<ts_DataRole, RoleCastOrNN>>)null) { }
	/// <summary>
	/// Converts a single group; the list constructor below steps through several groups.
	/// </summary>
	public RoleCastOrNNGroupConverter (IGrouping<ts_DataRole, RoleCastOrNN> grouping) : base(grouping) { }
	public RoleCastOrNNGroupConverter (IList<IGrouping<ts_DataRole, RoleCastOrNN>> cast) : base(cast) { }

	public override string FieldNamePrefix => "rolecastornngroup.";

	[NotNull]
	public override Dictionary<string, IConverterField> Fields => FieldsLookup;

	[NotNull]
	public override Dictionary<string, Func<IGrouping<ts_DataRole, RoleCastOrNN>, IConverter>> SubConverter => SubConverterLookup;

	[NotNull]
	public override IDictionary<string, Func<IConverter>> GetChildConverter () {
		// With no current item this yields a converter over a null RoleCastOrNN. Otherwise it
		// yields one over the current group's items, copied into a list.
		return new Dictionary<string, Func<IConverter>> (StringComparer.OrdinalIgnoreCase) {
			{ "persons", () => CurrentItem == null ? (IConverter)new RoleCastOrNNConverter((RoleCastOrNN)null) : new RoleCastOrNNConverter(CurrentItem.ToList()) }
		};
	}
}

public partial class RoleCastOrNNListConverterField<T> : Core.FieldConverter.ConverterFields.Base.ConverterFieldBase<T>
{
  private readonly string m_description;
  private readonly string m_name;
  private readonly Func<T, IEnumerable<RoleCastOrNN>> m_dataFunc;
  public override string Name => m_name;

  public override Type SettingsType => null;

  public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
  {
    // For any parameter that is not a FieldConverterParameters, the result is empty and no
    // converter is built.
    if (parameter is not Framework.Aspose.FieldConverterParameters p)
      return string.Empty;

    // m_dataFunc picks the items from the data; for the "persons" field it returns the group
    // itself.
    var converter = new RoleCastOrNNConverter(m_dataFunc.Invoke(data).ToList());

    return Core.FieldConverter.Tools.ConverterTools.GetValueViaFieldConverterParameters(p, converter);
  }
  public override string Description => m_description;
}
